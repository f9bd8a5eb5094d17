using System;

namespace Torlalor.INSITE.FuelLevelOverrideTest
{
    /// <summary>
    /// Arguments for Fuel Level Override test Error Occurred event.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrorOccurredEventArgs(TestError error)
        {
            // The error is stored exactly as passed, and it is not checked for null.
            this.Error = error;
        }

        /// <summary>
        /// Fuel Level Override test error.
        /// </summary>
        public TestError Error { get; set; }
    }
}
