using System;

namespace Torlalor.INSITE.AftertreatmentSCRPerformanceTest
{
    /// <summary>
    /// Carries the outlet NOx sensor performance status the ECM reports.
    /// </summary>
    public class NOxTestStatusUpdatedEventArgs : EventArgs
    {
        private NOxOutTestStatus _nOxStatus;

        /// <summary>
        /// Status of the outlet NOx sensor performance test
        /// </summary>
        public NOxOutTestStatus NOxStatus
        {
            get
            {
                return this._nOxStatus;
            }

            set
            {
                this._nOxStatus = value;
            }
        }

        /// <summary>
        /// NOxTestStatusUpdatedEventArgs(), Constructor of NOxTestStatusUpdatedEventArgs
        /// </summary>
        /// <param name="nOxStatus">Status of the outlet NOx sensor performance test</param>
        public NOxTestStatusUpdatedEventArgs(NOxOutTestStatus nOxStatus)
        {
            this._nOxStatus = nOxStatus;
        }
    }
}
