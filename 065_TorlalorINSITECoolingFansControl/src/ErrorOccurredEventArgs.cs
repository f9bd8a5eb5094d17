using System;

namespace Torlalor.INSITE.CoolingFansControlTest
{
    /// <summary>
    /// Event argument class that carries an error that has occurred in the test.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        /// <summary>
        /// Error being reported. It stays writable, so handlers that share one args instance see
        /// each other's changes.
        /// </summary>
        private TestError _error;

        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        public TestError Error
        {
            get { return _error; }
            set { _error = value; }
        }

        /// <summary>
        /// Initializes a new instance of the ErrorOccurredEventArgs class with the specified error.
        /// </summary>
        /// <param name="error">The error</param>
        public ErrorOccurredEventArgs(TestError error)
        {
            // Stored as given; null is accepted.
            _error = error;
            return;
        }
    }
}
