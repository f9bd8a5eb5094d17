using System;
using Torlalor.INSITE.AFTCBPMatterSensorRegenerationTest;

namespace Torlalor.JALNOTEC.AFTCBPMatterSensorRegenerationTest
{
    /// <summary>
    /// Wraps a TestStatus value; OnTestStatusUpdated keeps it and shows its text.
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
