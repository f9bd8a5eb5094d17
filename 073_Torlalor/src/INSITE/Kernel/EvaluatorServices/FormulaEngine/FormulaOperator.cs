namespace Torlalor.INSITE.Kernel.EvaluatorServices.FormulaEngine
{
    abstract class FormulaOperator : FormulaElement
    {
        /// <summary>
        /// Operators carry no symbol text, so SymbolicRepresentation stays null for them.
        /// </summary>
        protected FormulaOperator()
            : base(null)
        {
        }

        public override double Evaluate(ValueStore valueStore)
        {
            // Left is evaluated before right, and both operands must be set beforehand.
            double leftOperandValue = _leftOperand.Evaluate(valueStore);
            double rightOperandValue = _rightOperand.Evaluate(valueStore);
            return EvaluateSelf(leftOperandValue, rightOperandValue);
        }

        protected virtual double EvaluateSelf(double leftOperand, double rightOperand)
        {
            return 0;
        }
    }
}
