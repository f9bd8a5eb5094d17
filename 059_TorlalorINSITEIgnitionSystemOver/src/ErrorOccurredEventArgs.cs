using System;

namespace Torlalor.INSITE.IgnitionSystemOverrideTest
{
    /// <summary>
    /// ErrorOccurredEventArgs class.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        private TestError _error;

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorOccurredEventArgs"/> class.
        /// </summary>
        /// <param name="error">The error.</param>
        public ErrorOccurredEventArgs(TestError error)
        {
            _error = error;
        }

        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        public TestError Error
        {
            get
            {
                return _error;
            }
            set
            {
                _error = value;
            }
        }
    }
}
