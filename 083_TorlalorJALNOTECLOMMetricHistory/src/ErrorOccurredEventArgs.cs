using System;

namespace Torlalor.JALNOTEC.LOMMetricHistory
{
    /// <summary>
    /// Contains event data associated with the error occurred event.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the ErrorOccurredEventArgs class.
        /// </summary>
        /// <param name="error">The error that occurred.</param>
        public ErrorOccurredEventArgs(FeatureError error)
        {
            Error = error;
        }

        /// <summary>
        /// Error that occurred during a method invocation.
        /// </summary>
        public FeatureError Error { get; private set; }
    }
}
