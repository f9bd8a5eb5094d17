using System;

namespace Torlalor.INSITE.ThermalManagementSystemManualDeaeration
{
    /// <summary>
    /// The event argument for the function
    /// </summary>
    public class FuncArgs : EventArgs
    {
        /// <summary>
        /// Defaults to false, so a handler that never assigns RequestStatus reports the request as
        /// not granted.
        /// </summary>
        private bool requestStatus;

        #region Properties

        /// <summary>
        /// Gets or sets the status of the request
        /// </summary>
        public bool RequestStatus
        {
            get
            {
                return this.requestStatus;
            }
            set
            {
                this.requestStatus = value;
            }
        }
        

        #endregion Properties
    }
}
