using System;

namespace Torlalor.JALNOTEC.AFTCBPMatterSensorRegenerationTest
{
    /// <summary>
    /// Wraps a TestStatus value; OnTestStatusUpdated receives it but does nothing with it.
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        private TestStatus status;
        public TestStatus Status
        {
            get { return this.status; }
            set { this.status = value; }
        }
        public TestStatusUpdatedEventArgs(TestStatus status)
            : base()
        {
            this.status = status;
        }
    }
}
