using System;

namespace Torlalor.INSITE.EtherInjectionTest
{
    /// <summary>
    /// Event arguments for a info or operation
    /// </summary>
    public class FuncArgs : EventArgs
    {
        #region Fields

        /// <summary>
        /// Defaults to false, so a handler sees a failed request unless the sender sets it to true.
        /// </summary>
        private bool requestStatus;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Status of the function request
        /// </summary>
        public bool RequestStatus
        {
            get { return requestStatus; }
            set { requestStatus = value; }
        }

        #endregion Properties
    }
}
