using System;

namespace Torlalor.INSITE.AftSCRSystemCleaningTest
{
    /// <summary>
    /// Carries the status the controller reports in its Test Status Enum.
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        public TestStatusUpdatedEventArgs(TestStatus status)
        {
            this.Status = status;
        }

        public TestStatus Status { get; private set; }
    }
}
