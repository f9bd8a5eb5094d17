using System;
using Torlalor.JALNOTEC.PrelubeControl;

namespace Torlalor.INSITE.PrelubeControl
{
    /// <summary>
    /// Event arguments indicating that an error has occurred and further processing has stopped.
    /// </summary>
    /// <remarks>
    /// What to do with the error information is up to the implementing class.
    /// </remarks>
    public class RunOperationEventArgs : EventArgs
    {
        #region Private Fields

        /// <summary>
        /// private member for Error
        /// </summary>
        private RunOperationEventError error;

        #endregion

        /// <summary>
        /// Constructs a new set of RunOperation event arguments
        /// </summary>
        /// <param name="error">This is a reference to the error</param>
        public RunOperationEventArgs(RunOperationEventError error)
        {
            // The error is fixed at construction; the class leaves its handling to the subscriber.
            this.Error = error;
        }

        /// <summary>
        /// Gets and Sets Error value
        /// </summary>
        public RunOperationEventError Error
        {
            get { return this.error; }
            private set { this.error = value; }
        }
    }
}
