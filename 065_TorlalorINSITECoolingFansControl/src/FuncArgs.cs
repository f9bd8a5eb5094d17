using System;

namespace Torlalor.INSITE.CoolingFansControlTest
{
    /// <summary>
    /// Object class to carry information about Function Events between objects.
    /// </summary>
    public class FuncArgs : EventArgs
    {
        private bool _funcRequest;

        /// <summary>
        /// Constructor
        /// </summary>
        public FuncArgs()
        {

        }

        /// <summary>
        /// Request Status
        /// </summary>
        public bool RequestStatus
        {
            set { _funcRequest = value; }
            get
            {
                return _funcRequest;
            }
        }
    }
}
