/*
 * Wraps an ErrorException for event subscribers; the error is set once in the constructor and
 * cannot be replaced afterwards.
 */
using System;
using Torlalor.UpdateManager.Errors;

namespace Torlalor.UpdateManager.UpdateProcess
{
    public class ErrorOccurredEventArgs : EventArgs
    {
        private ErrorException _Error;

        public ErrorException Error
        {
            get { return _Error; }
            private set { _Error = value; }
        }

        public ErrorOccurredEventArgs(ErrorException error)
        {
            Error = error;
        }
    }
}
