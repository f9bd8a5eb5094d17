using System;

namespace Torlalor.INSITE.AftertreatmentSCRPerformanceTest
{
    /// <summary>
    /// Carries a test error for the view to display as a message.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        private SCRPerformanceTestError _error;

        /// <summary>
        /// Error of SCR performance test
        /// </summary>
        public SCRPerformanceTestError Error
        {
            get
            {
                return this._error;
            }

            set
            {
                this._error = value;
            }
        }

        /// <summary>
        /// ErrorOccurredEventArgs(), Constructor of ErrorOccurredEventArgs
        /// </summary>
        /// <param name="error">Error of SCR performance test</param>
        public ErrorOccurredEventArgs(SCRPerformanceTestError error)
        {
            this._error = error;
        }
    }
}
