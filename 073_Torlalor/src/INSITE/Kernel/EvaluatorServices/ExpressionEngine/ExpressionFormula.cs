using System;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.EvaluatorServices.ExpressionEngine
{
	/// <summary>
	/// From an expression, get an object of type ExpressionFormula, then call .Evaluate() to get back a double
    /// Do not forget to attach to ValueNeeded event the method that will return the values needed by the formula
    /// </summary>
	public class ExpressionFormula : IExpressionElement
	{
		private FormulaEngine.Formula _evaluationMethod = null;
        private string _formulaOrCondition = null;

		/// <summary>
		/// The Formula object associated with this formula. 
		/// </summary>
		public FormulaEngine.Formula Formula
		{
            get
            {
                return _evaluationMethod;
            }
            private set
            {
                _evaluationMethod = value;
            }
        }

		/// <summary>
		/// The formula text associated with this formula. Setting it creates the Formula object;
        /// when no Formula object exists, the stored text is returned instead.
		/// </summary>
		public string FormulaString
		{
			get 
			{ 
				// Once a Formula exists, its text is returned rather than the stored text, which the
				// setter clears.
				return _evaluationMethod == null ? _formulaOrCondition : _evaluationMethod.FormulaString;
			}
            private set
            {
                    // Parsing happens here, so the constructor's later assignment parses the same
                    // text a second time.
                    _evaluationMethod = new FormulaEngine.Formula(value);
                    _formulaOrCondition = null;
            }
		}

		/// <summary>
		/// This event will be fired whenever the expression needs a variable value.
		/// </summary>
		public event Func<string, double> ValueNeeded;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="formula"></param>
		public ExpressionFormula(string formula)
		{
            FormulaString = formula;
            // This replaces the Formula the FormulaString setter just built. Both objects are
            // built from the same text.
            Formula = new FormulaEngine.Formula(formula);
        }

        /// <summary>
        /// Evaluates this formula and returns the result.
        /// </summary>
        /// <returns>An object of type double.</returns>
        public object Evaluate()
        {
            if (Formula == null)
                MessageLog.Instance.WriteMessage(string.Format("Formula Evaluation can't proceed because no valid expression was given to create the evaluation method: {0} ", this), MessageType.Error);

            // Evaluation still runs after the log line, so a null Formula throws here. The double
            // result is returned boxed as object.
            return Formula.GetValue(VariableQuery);
        }

        private double VariableQuery(string valueName)
        {
            string token = valueName.ToString();
            // Numeric literals come first, then hex via Convert.ToInt32 base 16, so "10" yields
            // 10, not 16. ValueNeeded has no null check and fails without a handler.
            return token.IsDoubleWithTypeCode() ? token.ToDouble() : token.IsHex() ? Convert.ToInt32(token, 16) : ValueNeeded(token);
        }
	}
}
