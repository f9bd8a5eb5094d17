using System;

namespace Torlalor.INSITE.Kernel.EvaluatorServices.ExpressionEngine
{
    /// <summary>
    /// An expression could not be evaluated: malformed text, or a value it needs is missing.
    /// </summary>
    public class FunctionInvokationFormatException : FormatException
    {
        public FunctionInvokationFormatException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
