using Torlalor.INSITE.Kernel.EvaluatorServices.FormulaEngine;

namespace Torlalor.INSITE.Kernel.EvaluatorServices.ExpressionEngine
{
    /// <summary>
    /// A simple class to group a formula and its condition.
    /// </summary>
    public class FormulaConditionPair
    {
        private string _formula = "";
        /// <summary>
        /// Default condition used by the single-argument constructor, so a formula given alone is
        /// paired with a condition that always holds.
        /// </summary>
        private string _condition = "true";

        private ExpressionFormula m_formula;
        private ExpressionCondition m_condition;
        private FormulaElement m_mathEvaluator;

        /// <summary>
        /// Constructs a new instance of <see cref="FormulaConditionPair"/>.
        /// </summary>
        /// <param name="formula">The formula.</param>
        /// <param name="condition">The condition.</param>
        public FormulaConditionPair(string formula, string condition)
        {
            _formula = formula;
            // A null condition is stored as given and is not replaced by the "true" default.
            _condition = condition;

            m_formula = new ExpressionFormula(_formula);
            // The formula is parsed now, so bad text fails at construction. Callers must attach
            // ValueNeeded on each returned object before evaluating.
            m_condition = new ExpressionCondition(_condition);
            m_mathEvaluator = new FormulaParser().ParseFormula(_formula);
        }

        /// <summary>
        /// Constructs a new instance of <see cref="FormulaConditionPair"/>.
        /// </summary>
        /// <param name="formula">The formula.</param>
        public FormulaConditionPair(string formula)
        {
            _formula = formula;

            m_formula = new ExpressionFormula(_formula);
            m_condition = new ExpressionCondition(_condition);
            m_mathEvaluator = new FormulaParser().ParseFormula(_formula);
        }

        /// <summary>
        /// The formula.
        /// </summary>
        public ExpressionFormula Formula
        {
            get { return m_formula; }
        }

        /// <summary>
        /// The condition.
        /// </summary>
        public ExpressionCondition Condition
        {
            get { return m_condition; }
        }

        /// <summary>
        /// The condition's formula; the formula applies when it evaluates to nonzero.
        /// </summary>
        public Formula AssociatedCondition
        {
            get { return m_condition.Formula; }
        }

        /// <summary>
        /// The element tree of the formula.
        /// </summary>
        public FormulaElement MathEvaluator
        {
            get { return m_mathEvaluator; }
        }
    }
}
