using System;

namespace Torlalor.INSITE.Kernel.EvaluatorServices.FormulaEngine
{
    #region FormulaOperatorGreaterThanOrEqual

    /// <summary>
    /// Compares two operands: leftOperand >= rightOperand.
    /// </summary>
    internal partial class FormulaOperatorGreaterThanOrEqual : FormulaOperator
    {
        /// <summary>
        /// Results use 1.0 for true and 0.0 for false, so a comparison can feed straight into the
        /// logical operators or arithmetic.
        /// </summary>
        protected override double EvaluateSelf(double leftOperand, double rightOperand)
        {
            return leftOperand >= rightOperand ? 1.0 : 0.0;
        }
    }
    #endregion

    #region FormulaLiteral

    /// <summary>
    /// Represents literal element that stores a constant value.
    /// Does not encapsulate staff logic. It's just a container for a value.
    /// </summary>
    internal partial class FormulaLiteral : FormulaElement
    {
        private object data;
        private bool isValid;
    }
    #endregion

    #region FormulaOperatorLogicalAnd

    /// <summary>
    /// Logical conjunction of two operands.
    /// </summary>
    internal partial class FormulaOperatorLogicalAnd : FormulaOperator
    {
        private static FormulaOperatorLogicalAnd single;

        public override double Evaluate(ValueStore valueStore)
        {
            // Short-circuits: the right operand is never evaluated when the left is not exactly
            // 1.0, so its variables are not requested. Only exactly 1.0 counts as true here, while
            // EvaluateSelf treats any nonzero value as true; 2.0 AND 1.0 gives 0 here.
            if (LeftOperand.Evaluate(valueStore) != 1.0)
            {
                return 0.0;
            }
            return RightOperand.Evaluate(valueStore) != 1.0 ? 0.0 : 1.0;
        }

        /// <summary>
        /// Any nonzero operand counts as true, e.g. 2.0 and -1.0 give 1.0.
        /// </summary>
        protected override double EvaluateSelf(double leftOperand, double rightOperand)
        {
            return leftOperand != 0.0 && rightOperand != 0.0 ? 1.0 : 0.0;
        }
    }
    #endregion

    #region FormulaOperatorLogicalOr

    /// <summary>
    /// Logical disjunction of two operands.
    /// </summary>
    internal partial class FormulaOperatorLogicalOr : FormulaOperator
    {
        private static FormulaOperatorLogicalOr single;

        public override double Evaluate(ValueStore valueStore)
        {
            // Short-circuits: the right operand is skipped once the left is exactly 1.0. Only
            // exactly 1.0 counts as true, so 0.5 OR 0 gives 0 here but 1 from EvaluateSelf.
            if (LeftOperand.Evaluate(valueStore) == 1.0)
            {
                return 1.0;
            }
            return RightOperand.Evaluate(valueStore) == 1.0 ? 1.0 : 0.0;
        }

        /// <summary>
        /// Any nonzero operand counts as true; NaN is nonzero too, so it also yields 1.0.
        /// </summary>
        protected override double EvaluateSelf(double leftOperand, double rightOperand)
        {
            return leftOperand != 0.0 || rightOperand != 0.0 ? 1.0 : 0.0;
        }
    }
    #endregion

    /// <summary>
    ///Base class for all mathematical instructions (operations) in the formula.
    /// Derived classes should implement the EvaluateSelf method, that will return the operations' result on passed operands.
    /// Common public interface is implemented here, so derived classes implement just specific logic.
    /// For one binary operatoin such as a + b in this format when 'a + b' evaluate returns result of a + b
    /// FormulaOperatorPlus : FormulaOperator
    ///{
    ///protected override double EvaluateSelf(double a , double b)
    ///{    
    ///   return leftOperand + rightOperand
    /// }
    /// }
    /// </summary>
    internal abstract partial class FormulaOperator : FormulaElement
    {
        /// <summary>
        /// Evaluates binary operation: LeftOperand operation RightOperand
        /// </summary>
        /// <param name="valueStore"></param>
        /// <returns></returns>
        public override double Evaluate(ValueStore valueStore)
        {
            // Each operand is evaluated twice, once for the NaN check and once for EvaluateSelf,
            // so variable callbacks run twice per operand. If either operand is NaN the result is
            // 0, not NaN, so the failure does not propagate upward as NaN.
            bool leftIsNumber = !double.IsNaN(LeftOperand.Evaluate(valueStore));
            return !double.IsNaN(RightOperand.Evaluate(valueStore)) && leftIsNumber
                ? EvaluateSelf(LeftOperand.Evaluate(valueStore), RightOperand.Evaluate(valueStore))
                : default(double);
        }

        /// <summary>
        /// Evaluates appropriate operator realization for the case of two operand operation: leftOperand operation rightOperand
        /// Based on passed operator.
        /// </summary>
        /// <param name="leftOperand"></param>
        /// <param name="rightOperand"></param>
        /// <returns></returns>
        protected virtual double EvaluateSelf(double leftOperand, double rightOperand)
        {
            // Operators that do not override this return NaN, which an enclosing operator then
            // turns into 0.
            return double.NaN;
        }
    }
}
