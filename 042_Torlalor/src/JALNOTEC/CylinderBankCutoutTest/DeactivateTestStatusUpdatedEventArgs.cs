namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    using System;

    /// <summary>
    /// Event data for deactivate test status updated events.
    /// </summary>
    public class DeactivateTestStatusUpdatedEventArgs : EventArgs
    {
        // Holds the deactivate test status
        private CylinderCutoutDeactivateTestStatus status;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeactivateTestStatusUpdatedEventArgs"/> class.
        /// </summary>
        /// <param name="deactivateTestStatus">holds cutout deactivate status.</param>
        public DeactivateTestStatusUpdatedEventArgs(CylinderCutoutDeactivateTestStatus deactivateTestStatus)
        {
            // Stored without a null check. The presenter reads DeactivateTestResult from it and
            // hands that to the view unchanged.
            this.DeactivateTestStatus = deactivateTestStatus;
        }

        /// <summary>
        /// Gets or sets DeactivateTestStatus.
        /// </summary>
        public CylinderCutoutDeactivateTestStatus DeactivateTestStatus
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
