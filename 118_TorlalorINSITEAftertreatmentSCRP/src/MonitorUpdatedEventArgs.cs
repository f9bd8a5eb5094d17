using System;

namespace Torlalor.INSITE.AftertreatmentSCRPerformanceTest
{
    /// <summary>
    /// Carries a new reading of a monitored token for the view's monitor grid.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        private string _tokenId;

        private string _status;

        /// <summary>
        /// The monitored token (the parameter id as text)
        /// </summary>
        public string TokenId
        {
            get
            {
                return this._tokenId;
            }

            set
            {
                this._tokenId = value;
            }
        }

        /// <summary>
        /// The token's reading as it is displayed
        /// </summary>
        public string Status
        {
            get
            {
                return this._status;
            }

            set
            {
                this._status = value;
            }
        }

        /// <summary>
        /// MonitorUpdatedEventArgs(), Constructor of MonitorUpdatedEventArgs
        /// </summary>
        /// <param name="tokenId">The monitored token</param>
        /// <param name="status">The token's reading as it is displayed</param>
        public MonitorUpdatedEventArgs(string tokenId, string status)
        {
            this._tokenId = tokenId;
            this._status = status;
        }
    }
}
