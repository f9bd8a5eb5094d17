using System;

namespace Torlalor.INSITE.CoolingFansControlTest
{
    /// <summary>
    /// Object class to carry information about the start button status between objects.
    /// </summary>
    public class StartStatusArgs : EventArgs
    {
        private bool _startRequest;
        /// <summary>
        /// Constructor
        /// </summary>
        public StartStatusArgs()
        {

        }

        /// <summary>
        /// Start button Status
        /// </summary>
        public bool StartButtonStatus 
        {
            set { }
            get
            {
                return true;
            }
        }
    }
}
