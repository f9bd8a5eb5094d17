using System;

namespace Torlalor.INSITE.AftertreatmentDPFRestrictionTest
{
    /// <summary>
    /// Defines an event which reports whether a Cyclic or One-shot operation has started, aborted or completed.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the enum representing the error that resulted from Cyclic or One-shot operation.
        /// </summary>
        private RunOperationEventError _error;

        /// <summary>
        /// Initializes a new instance of the <see cref="RunOperationEventArgs" /> class.
        /// </summary>
        /// <param name="error">The status of the Cyclic Update or OneShot monitor.</param>
        public RunOperationEventArgs(RunOperationEventError error)
        {
            // Any enum value, including one outside the defined members, is stored as given,
            // because the setter does no check.
            Error = error;
        }
        /// <summary>
        /// Gets or sets the error that occurred during the operation.
        /// </summary>
        public RunOperationEventError Error
        {
            // Handlers of one raised event share this instance, so every subscriber reads the same
            // value.
            get { return _error; }
            // The setter is public, so a handler that changes Error alters what every later
            // subscriber of the same event sees.
            set { _error = value; }
        }
    }
}
