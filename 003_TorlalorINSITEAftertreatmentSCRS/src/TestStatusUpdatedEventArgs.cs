using System;

namespace Torlalor.INSITE.AftertreatmentSCRSystemTest
{
    /// <summary>
    /// Test status updated event arguments.
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        private TestStatus m_status;

        /// <summary>
        /// Gets or sets the test status.
        /// </summary>
        /// <value>
        /// The test status.
        /// </value>
        public TestStatus Status
        {
            // Status is settable, so a handler can replace it and later handlers of the same event
            // see the new value.
            get { return m_status; }
            set { m_status = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TestStatusUpdatedEventArgs"/> class.
        /// </summary>
        /// <param name="status">The test status.</param>
        public TestStatusUpdatedEventArgs(TestStatus status)
        {
            m_status = status;
        }
    }
}
