using System;

namespace Torlalor.INSITE.AftSCRSystemCleaningTest
{
    /// <summary>
    /// Carries what went wrong while the test ran: its start operation or its continual reads.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        public RunOperationEventArgs(RunOperationEventError error)
        {
            this.Error = error;
        }

        public RunOperationEventError Error { get; private set; }
    }
}
