namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    using System;

    /// <summary>
    /// Event data for test status updated events.
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        // Holds the test status
        private TestStatus status;

        /// <summary>
        /// Initializes a new instance of the <see cref="TestStatusUpdatedEventArgs"/> class.
        /// </summary>
        /// <param name="status">holds test status.</param>
        public TestStatusUpdatedEventArgs(TestStatus status)
        {
            // Goes through the setter, which has the same effect as assigning the field. The
            // presenter reads IsTestCompleted first, so a null status throws there.
            this.Status = status;
        }

        /// <summary>
        /// Gets or sets Status.
        /// </summary>
        public TestStatus Status
        {
            get
            {
                return this.status;
            }

            set
            {
                this.status = value;
            }
        }
    }
}
