using System;

namespace Torlalor.INSITE.AftertreatmentSCRPerformanceTest
{
    /// <summary>
    /// Carries the intake NOx sensor performance status the ECM reports.
    /// </summary>
    public class NOxInTestStatusUpdatedEventArgs : EventArgs
    {
        private NOxInTestStatus _nOxInStatus;

        /// <summary>
        /// Status of the intake NOx sensor performance test
        /// </summary>
        public NOxInTestStatus NOxInStatus
        {
            get
            {
                return this._nOxInStatus;
            }

            set
            {
                this._nOxInStatus = value;
            }
        }

        /// <summary>
        /// NOxInTestStatusUpdatedEventArgs(), Constructor of NOxInTestStatusUpdatedEventArgs
        /// </summary>
        /// <param name="nOxInStatus">Status of the intake NOx sensor performance test</param>
        public NOxInTestStatusUpdatedEventArgs(NOxInTestStatus nOxInStatus)
        {
            this._nOxInStatus = nOxInStatus;
        }
    }
}
