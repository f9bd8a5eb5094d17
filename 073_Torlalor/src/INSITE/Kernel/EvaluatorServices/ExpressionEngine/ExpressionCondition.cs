using System;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.EvaluatorServices.ExpressionEngine
{
	/// <summary>
	/// From an expression, get an object of type ExpressionCondition, then call .Evaluate() to get back a boolean
    /// Do not forget to attach to ValueNeeded event the method that will return the values needed by the condition
	/// </summary>
	public class ExpressionCondition : IExpressionElement
	{
        private FormulaEngine.Formula _evaluationMethod = null;
        private string _conditionString = null;

		/// <summary>
		/// The Formula object associated with this condition.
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
		/// The condition text associated with this condition.
		/// </summary>
		public string ConditionString
		{
            get
            {
                return _conditionString;
            }
			private set
            {
                _conditionString = value;
            }
		}

		/// <summary>
		/// This event will be fired whenever the expression needs a variable value.
		/// </summary>
		public event Func<string, double> ValueNeeded;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="condition"></param>
		public ExpressionCondition(string condition)
		{
            // The raw text is kept next to the parsed Formula so it can still be read after
            // parsing.
            ConditionString = condition;
            Formula = new FormulaEngine.Formula(condition);
        }

        /// <summary>
        /// Evaluates this condition and returns the result.
        /// </summary>
        /// <returns>An object of type bool.</returns>
        public object Evaluate()
        {
            if (Formula == null)
                MessageLog.Instance.WriteMessage(string.Format("Condition Evaluation can't proceed in {0} because a valid condition was not provided to create the Evaluation Method.", this), MessageType.Error);

            // Logging does not stop evaluation, so a null Formula still throws here. The numeric
            // result is turned into a bool by NumericToBool.
            return Formula.GetValue(VariableQuery).NumericToBool();
        }

        /// <summary>
        /// Resolves each token the formula asks for. A numeric literal with a type code is parsed,
        /// then a hex literal, and only other tokens go to ValueNeeded.
        /// </summary>
        private double VariableQuery(string valueName)
        {
            string token = valueName.ToString();
            // ValueNeeded is invoked without a null check, so a token that is neither numeric nor
            // hex fails when no handler is attached. A multicast handler returns the last
            // subscriber's value.
            return token.IsDoubleWithTypeCode() ? token.ToDouble() : token.IsHex() ? Convert.ToInt32(token, 16) : ValueNeeded(token);
        }
	}
}
