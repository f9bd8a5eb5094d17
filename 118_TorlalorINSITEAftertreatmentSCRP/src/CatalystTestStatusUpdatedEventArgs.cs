using System;

namespace Torlalor.INSITE.AftertreatmentSCRPerformanceTest
{
    /// <summary>
    /// Carries the SCR catalyst performance status the ECM reports.
    /// </summary>
    public class CatalystTestStatusUpdatedEventArgs : EventArgs
    {
        private SCRCatalystPerforamnceStatus _catalystStatus;

        /// <summary>
        /// Status of the SCR catalyst performance test
        /// </summary>
        public SCRCatalystPerforamnceStatus CatalystStatus
        {
            get
            {
                return this._catalystStatus;
            }

            set
            {
                this._catalystStatus = value;
            }
        }

        /// <summary>
        /// CatalystTestStatusUpdatedEventArgs(), Constructor of CatalystTestStatusUpdatedEventArgs
        /// </summary>
        /// <param name="catalystStatus">Status of the SCR catalyst performance test</param>
        public CatalystTestStatusUpdatedEventArgs(SCRCatalystPerforamnceStatus catalystStatus)
        {
            this._catalystStatus = catalystStatus;
        }
    }
}
