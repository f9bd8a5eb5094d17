using System;

namespace Torlalor.INSITE.EtherInjectionTest
{
    /// <summary>
    /// Standard test event handler for tests which programmatically update the HMI's test status when they complete.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        /// Error enumeration for run operation
        /// </summary>
        private RunOperationEventError error;

        #endregion Fields

        #region Constructor

        public RunOperationEventArgs(RunOperationEventError error)
        {
            // Defaults to nothing; the presenter treats any value other than NoError as an aborted
            // run.
            this.error = error;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Error message when read operation had error.
        /// </summary>
        public RunOperationEventError Error
        {
            // Settable, so a handler can overwrite the error that later handlers see.
            get { return error; }
            set { error = value; }
        }

        #endregion Properties
    }
}
