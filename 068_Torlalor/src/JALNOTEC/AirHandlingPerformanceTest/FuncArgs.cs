/*
 * Event data that carries one boolean request status between the raiser of an event and its
 * handlers.
 */
namespace Torlalor.JALNOTEC.AirHandlingPerformanceTest
{
    using System;

    public class FuncArgs : EventArgs
    {
        #region Constructors

        public FuncArgs()
        {
        }

        #endregion Constructors

        #region Properties

        public bool RequestStatus
        {
            get { return requestStatus; }
            set { requestStatus = value; }
        }

        #endregion Properties

        #region Fields

        /// <summary>
        /// Defaults to false, since the constructor sets nothing.
        /// </summary>
        private bool requestStatus;

        #endregion Fields
    }
}
