/*
 * Carries an integer error code with an event; the code is set once in the constructor and can
 * only be read afterward.
 */
using System;

namespace Torlalor.INSITE.NOxControlDiagnosticHistory
{
    public class ErrorOccurredEventArgs : EventArgs
    {
        private readonly int _errorCode;
        public int ErrorCode
        {
            get { return _errorCode; }
        }
        public ErrorOccurredEventArgs(int errorCode)
        {
            _errorCode = errorCode;
        }
    }
}
