using System.Runtime.ExceptionServices;
using System;
 
using Torlalor.INSITE.CNL.Common;
 
namespace Torlalor.Insite.AftDEFDoserPumpManualOverrideTest
{

    /// <summary>
    /// RunOperationEventArgs class - this method is referenced by the Test events handlers
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        /// <summary>
        /// Error information from the test
        /// </summary>
        private RunOperationEventError error = new RunOperationEventError();

        #region Properties
        /// <summary>
        /// Error event handler for operation event.
        /// </summary>
        public RunOperationEventError Error
        {
            // The setter accepts null, replacing the default error object created at the field.
            get { return error; }
            set { error = value; }
        }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="error"></param>
        public RunOperationEventArgs(RunOperationEventError error)
        {
            // Passing null here replaces the default instance, so Error can be null.
            this.error = error;
        }
    }
}
