#region Using Directives

using System;

#endregion Using Directives

namespace Torlalor.INSITE.ThermalManagementSystemManualDeaeration
{
    /// <summary>
    /// The event argument for the run operation
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        /// <summary>
        /// Handed straight to the model's HandleRunOperationError, which decides how to react to
        /// it.
        /// </summary>
        private RunOperationEventError error;

        /// <summary>
        /// Initializes a new instance of the <see cref="RunOperationEventArgs"/> class.
        /// </summary>
        /// <param name="error">The error occurred while executing the operation</param>
        public RunOperationEventArgs(RunOperationEventError error)
        {
            // Stored as given, with no check for null.
            this.error = error;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the error occurred while executing the operation 
        /// </summary>
        public RunOperationEventError Error
        {
            get
            {
                return this.error;
            }
            set
            {
                this.error = value;
            }
        }
        #endregion Properties
    }
}
