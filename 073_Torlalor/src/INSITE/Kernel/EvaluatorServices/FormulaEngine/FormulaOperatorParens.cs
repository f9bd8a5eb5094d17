namespace Torlalor.INSITE.Kernel.EvaluatorServices.FormulaEngine
{
    /// <summary>
    /// A parenthesised part of a formula: evaluates to its one operand, the left one, and keeps
    /// the text it was parsed from.
    /// </summary>
    internal class FormulaOperatorParens : FormulaOperator
    {
        public FormulaOperatorParens()
        {
        }

        public FormulaOperatorParens(string symRepresentation)
        {
            SymbolicRepresentation = symRepresentation;
        }

        public override double Evaluate(ValueStore valueStore)
        {
            return LeftOperand.Evaluate(valueStore);
        }
    }
}
