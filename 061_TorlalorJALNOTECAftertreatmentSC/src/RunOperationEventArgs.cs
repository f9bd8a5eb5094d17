using System;

namespace Torlalor.JALNOTEC.AftertreatmentSCRAirSupplyValveClickTestRightBank
{
    /// <summary>
    /// An ECM operation of the test that failed, with the exception behind it.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        public RunOperationEventArgs(RunOperationEventError error, Exception exception)
        {
            Error = error;
            Exception = exception;
        }

        public RunOperationEventError Error { get; private set; }

        public Exception Exception { get; private set; }
    }
}
