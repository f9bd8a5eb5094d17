#region Using Directives

using System;

#endregion

namespace Torlalor.INSITE.ThermalManagementSystemManualDeaeration
{
    /// <summary>
    /// The event argument for the status of the test updated
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// The status is carried here, but OnTestStatusUpdated ignores it and updates the display
        /// on its own.
        /// </summary>
        private TestStatusEnum status;

        /// <summary>
        /// Initializes a new instance of the <see cref="TestStatusUpdatedEventArgs"/> class.
        /// </summary>
        /// <param name="status">The status of the test</param>
        public TestStatusUpdatedEventArgs(TestStatusEnum status)
        {
            // The setter lets a handler change the status after construction; the presenter never
            // does.
            this.status = status;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the status of the test
        /// </summary>
        public TestStatusEnum Status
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

        #endregion Properties
    }
}
