using System;

namespace Torlalor.INSITE.AftertreatmentSCRSystemTest
{
    /// <summary>
    /// Error occurred event arguments.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        private TestError m_error;

        /// <summary>
        /// Gets or sets the test error.
        /// </summary>
        /// <value>
        /// The error.
        /// </value>
        public TestError Error
        {
            // Error is settable, so a handler can replace it and later handlers of the same event
            // see the new value.
            get { return m_error; }
            set { m_error = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorOccurredEventArgs"/> class.
        /// </summary>
        /// <param name="error">The test error.</param>
        public ErrorOccurredEventArgs(TestError error)
        {
            this.m_error = error;
        }
    }
}
