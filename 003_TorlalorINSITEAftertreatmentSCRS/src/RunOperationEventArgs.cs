using System;

namespace Torlalor.INSITE.AftertreatmentSCRSystemTest
{
    /// <summary>
    /// RunOperation event arguments class.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        private RunOperationEventError m_error;
        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        /// <value>
        /// The error.
        /// </value>
        public RunOperationEventError Error
        {
            // Error is settable, so a handler can replace it and later handlers of the same event
            // see the new value.
            get { return m_error; }
            set { m_error = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RunOperationEventArgs"/> class.
        /// </summary>
        /// <param name="error">The error.</param>
        public RunOperationEventArgs(RunOperationEventError error)
        {
            this.m_error = error;
        }
    }
}
