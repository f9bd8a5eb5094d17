/*
 * Defines the node type of a formula tree: each node evaluates to a double against a ValueStore,
 * links optional left and right children, and keeps its source text.
 */
namespace Torlalor.INSITE.Kernel.EvaluatorServices.FormulaEngine
{
    /// <summary>
    /// Abstract base class for the formula elements
    /// </summary>
    public abstract class FormulaElement
    {
        public abstract double Evaluate(ValueStore valueStore);

        protected FormulaElement(string symRepresentation)
        {
            SymbolicRepresentation = symRepresentation;
        }

        /// <summary>
        /// Derived operators read these fields directly when they evaluate.
        /// </summary>
        protected FormulaElement _leftOperand;
        protected FormulaElement _rightOperand;

        public FormulaElement LeftOperand
        {
            get { return _leftOperand; }
            set { _leftOperand = value; }
        }

        public FormulaElement RightOperand
        {
            get { return _rightOperand; }
            set { _rightOperand = value; }
        }

        public string SymbolicRepresentation { get; protected set; }
    }
}
