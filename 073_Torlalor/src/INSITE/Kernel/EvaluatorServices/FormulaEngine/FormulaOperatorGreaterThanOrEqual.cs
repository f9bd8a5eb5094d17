/*
 * Yields 1.0 when the left operand is at least the right, else 0.0; NaN gives 0.0.
 */
namespace Torlalor.INSITE.Kernel.EvaluatorServices.FormulaEngine
{
    class FormulaOperatorGreaterThanOrEqual : FormulaOperator
    {
        protected override double EvaluateSelf(double leftOperand, double rightOperand)
        {
            return ((leftOperand >= rightOperand) ? 1.0 : 0.0);
        }
    }
}
