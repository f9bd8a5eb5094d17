using System;

namespace Torlalor.JALNOTEC.AftertreatmentSCRAirSupplyValveClickTestRightBank
{
    /// <summary>
    /// An error of the test, with the exception behind it when there was one.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(TestError error, Exception exception)
        {
            Error = error;
            Exception = exception;
        }

        public TestError Error { get; private set; }

        public Exception Exception { get; private set; }
    }
}
