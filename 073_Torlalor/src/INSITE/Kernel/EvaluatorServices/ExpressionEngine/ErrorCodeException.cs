using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.EvaluatorServices.ExpressionEngine
{
    /// <summary>
    /// An expression failed with an ECM services error; the original exception is inside.
    /// </summary>
    public class ErrorCodeException : Exception
    {
        public ErrorCodeException(ECMServicesErrorCodes errorCode, Exception innerException)
            : base(innerException.Message, innerException)
        {
            ErrorCode = errorCode;
        }

        public ECMServicesErrorCodes ErrorCode { get; private set; }
    }
}
