/*
 * Concrete binary operators for the formula engine. Each class overrides
 * FormulaOperator.EvaluateSelf to combine two operands that are already doubles. The arithmetic
 * operators return the plain double result. The comparisons return 1.0 for true and 0.0 for false,
 * so their result is still a number that can be tested against zero or used in more arithmetic.
 */
namespace Torlalor.INSITE.Kernel.EvaluatorServices.FormulaEngine
{
    internal class FormulaOperatorAdd : FormulaOperator
    {
        protected override double EvaluateSelf(double leftOperand, double rightOperand)
        {
            return leftOperand + rightOperand;
        }
    }

    internal class FormulaOperatorMinus : FormulaOperator
    {
        protected override double EvaluateSelf(double leftOperand, double rightOperand)
        {
            return leftOperand - rightOperand;
        }
    }

    internal class FormulaOperatorMultiply : FormulaOperator
    {
        protected override double EvaluateSelf(double leftOperand, double rightOperand)
        {
            return leftOperand * rightOperand;
        }
    }

    internal class FormulaOperatorDivide : FormulaOperator
    {
        protected override double EvaluateSelf(double leftOperand, double rightOperand)
        {
            // Division follows double rules and does not throw: 1/0 gives positive infinity and
            // 0/0 gives NaN.
            return leftOperand / rightOperand;
        }
    }

    internal class FormulaOperatorEquals : FormulaOperator
    {
        protected override double EvaluateSelf(double leftOperand, double rightOperand)
        {
            // Equality here is exact. For example 0.1+0.2 = 0.3 gives 0.0, and NaN = NaN also
            // gives 0.0.
            return leftOperand == rightOperand ? 1.0 : 0.0;
        }
    }

    internal class FormulaOperatorNotEqual : FormulaOperator
    {
        protected override double EvaluateSelf(double leftOperand, double rightOperand)
        {
            return leftOperand != rightOperand ? 1.0 : 0.0;
        }
    }

    internal class FormulaOperatorLessThan : FormulaOperator
    {
        protected override double EvaluateSelf(double leftOperand, double rightOperand)
        {
            return leftOperand < rightOperand ? 1.0 : 0.0;
        }
    }

    internal class FormulaOperatorLessThanOrEqual : FormulaOperator
    {
        protected override double EvaluateSelf(double leftOperand, double rightOperand)
        {
            return leftOperand <= rightOperand ? 1.0 : 0.0;
        }
    }
}
