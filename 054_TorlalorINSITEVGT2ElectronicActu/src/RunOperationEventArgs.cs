using System;

namespace Torlalor.INSITE.VGT2ElectronicActuatorInstallAndCalibration
{
    /// <summary>
	/// This is the event arguments for the run operation event.
	/// </summary>
	public class RunOperationEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the error value.
        /// </summary>
        private RunOperationEventError error;

        /// <summary>
        /// Initializes a new instance of the <see cref="RunOperationEventArgs"/> class.
        /// Sets the error value.
        /// </summary>
        /// <param name="error">The error value.</param>
        public RunOperationEventArgs(RunOperationEventError error)
        {
            // The value is set through the property, so the constructor and later writes store it
            // the same way.
            this.Error = error;
        }

        /// <summary>
        /// Gets or sets the error value.
        /// </summary>
        /// <value>the error value.</value>
        public RunOperationEventError Error
        {
            get
            {
                return error;
            }

            // The value can be changed after construction, and a handler sharing this instance
            // sees the change.
            set
            {
                error = value;
            }
        }
    }
}
