using System;

namespace Torlalor.JALNOTEC.ShutOffValveSolenoidActuatorTest
{
    /// <summary>
    /// Event argument for test status updates
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Status
        /// </summary>
        private TestStatusEnum _Status;

        /// <summary>
        /// Status Property
        /// </summary>
        public TestStatusEnum Status
        {
            // Carries the new test status; the presenter's handler currently ignores it.
            get { return _Status; }
            set { _Status = value; }
        }

        /// <summary>
        /// The constructor for TestStatusUpdatedEventArgs
        /// </summary>
        public TestStatusUpdatedEventArgs(TestStatusEnum status)
        {
            // Initialise fields
            this.Status = status;
        }
    }
}
