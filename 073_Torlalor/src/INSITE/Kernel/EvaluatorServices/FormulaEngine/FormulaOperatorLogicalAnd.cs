/*
 * Logical and over doubles, where any non-zero value, NaN included, is true; yields 1.0 or 0.0.
 */
namespace Torlalor.INSITE.Kernel.EvaluatorServices.FormulaEngine
{
    class FormulaOperatorLogicalAnd : FormulaOperator
    {
        public override double Evaluate(ValueStore valueStore)
        {
            // Both sides are always evaluated, so a missing right-hand name throws even when the
            // left is 0.
            double leftOperandValue = _leftOperand.Evaluate(valueStore);
            double rightOperandValue = _rightOperand.Evaluate(valueStore);
            return EvaluateSelf(leftOperandValue, rightOperandValue);
        }

        protected override double EvaluateSelf(double leftOperand, double rightOperand)
        {
            return ((0.0 != leftOperand) && (0.0 != rightOperand)) ? 1.0 : 0.0;
        }
    }
}
