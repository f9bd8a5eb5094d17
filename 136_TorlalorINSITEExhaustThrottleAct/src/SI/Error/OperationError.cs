using Torlalor.CNL.Events;

namespace Torlalor.SI.Error
{
    /// <summary>
    /// The error of an operation: the ECM's answer other than success, or NotRun when the
    /// operation did not reach the ECM.
    /// </summary>
    public class OperationError : IError
    {
        public const int NotRun = -1;

        public OperationError(int code, string message)
        {
            Code = code;
            Message = message;
        }

        public int Code { get; }

        public string Message { get; }
    }
}
