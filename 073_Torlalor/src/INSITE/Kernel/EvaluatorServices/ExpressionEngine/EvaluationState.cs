namespace Torlalor.INSITE.Kernel.EvaluatorServices.ExpressionEngine
{
    /// <summary>
    /// The outcome of one evaluation of an expression: the text as it was processed, and the
    /// error when it failed.
    /// </summary>
    public class EvaluationState
    {
        public EvaluationState(int readAddress, string expression)
        {
            ReadAddress = readAddress;
            Expression = expression;
            ErrorString = "";
        }

        /// <summary>
        /// The address the expression was read from.
        /// </summary>
        public int ReadAddress { get; private set; }

        /// <summary>
        /// The raw expression text.
        /// </summary>
        public string Expression { get; private set; }

        public string ProcessedExpression { get; set; }

        /// <summary>
        /// Empty while no error occurred.
        /// </summary>
        public string ErrorString { get; set; }

        public bool IsFailed { get; set; }
    }
}
