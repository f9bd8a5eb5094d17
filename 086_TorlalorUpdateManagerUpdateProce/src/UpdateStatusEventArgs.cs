/*
 * Reports one update's outcome as a success flag plus an integer error code, both fixed at
 * construction beside the base class's update.
 */
using Torlalor.UpdateManager.UpdateModel;

namespace Torlalor.UpdateManager.UpdateProcess
{
    public sealed class UpdateStatusEventArgs : UpdateEventArgs
    {
        public bool Success { get; private set; }

        public int ErrorCode { get; private set; }

        public UpdateStatusEventArgs(Update update, bool success, int errorCode) : base(update)
        {
            Success = success;

            ErrorCode = errorCode;
        }
    }
}
