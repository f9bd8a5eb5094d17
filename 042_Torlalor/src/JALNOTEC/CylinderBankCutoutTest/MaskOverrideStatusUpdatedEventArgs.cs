namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    using System;

    /// <summary>
    /// Event data for mask override status updated events.
    /// </summary>
    public class MaskOverrideStatusUpdatedEventArgs : EventArgs
    {
        // Holds the mask override test status
        private CylinderCutoutMaskOverrideTestStatus status;

        /// <summary>
        /// Initializes a new instance of the <see cref="MaskOverrideStatusUpdatedEventArgs"/> class.
        /// </summary>
        /// <param name="maskOverrideStatus">holds cutout mask override status.</param>
        public MaskOverrideStatusUpdatedEventArgs(CylinderCutoutMaskOverrideTestStatus maskOverrideStatus)
        {
            // Stored without a null check. The presenter reads MaskOverrideTestResult from it and
            // hands that to the view unchanged.
            this.MaskOverrideStatus = maskOverrideStatus;
        }

        /// <summary>
        /// Gets or sets MaskOverrideStatus.
        /// </summary>
        public CylinderCutoutMaskOverrideTestStatus MaskOverrideStatus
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
