using System;

namespace Torlalor.INSITE.InjectorPerformanceTest
{
    /// <summary>
    /// Contains the information needed to handle the error event.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        /// <value>The error.</value>
		public InjectorPerformanceTestError Error { get; set; }

        /// <summary>
        /// Initializes a new instance of the ErrorOccurredEventArgs class with the given error.
        /// </summary>
        /// <param name="error">The error which occurred.</param>
        public ErrorOccurredEventArgs(InjectorPerformanceTestError error)
        {
            // No null check is made here, so handlers may receive a null Error if the caller
            // passes one.
            Error = error;
        }
    }
}
