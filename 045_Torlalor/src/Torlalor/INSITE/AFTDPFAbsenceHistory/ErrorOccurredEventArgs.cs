using System;

namespace Torlalor.INSITE.AFTDPFAbsenceHistory
{
    //
    // Event arguments for events raised when an error occurs.
    //
    public class ErrorOccurredEventArgs : EventArgs
    {
        /// <summary>
        /// Assigned only by the constructor, so one instance carries the same error for its whole
        /// lifetime.
        /// </summary>
        private FeatureError m_error;

        /// <summary>
        /// DPF absence error that occurred.
        /// </summary>
        public FeatureError Error
        {
            get
            {
                return this.m_error;
            }
            private set
            {
            }
        }

        /// <summary>
        /// The error as the error display takes it.
        /// </summary>
        public object FeatureErrorObject
        {
            get
            {
                return this.m_error;
            }
        }

        /// <summary>
        /// Sets up the arg passed with the event with the error that occurred.
        /// </summary>
        public ErrorOccurredEventArgs(FeatureError error)
        {
            // Null is not rejected, so handlers should allow for a null Error.
            this.m_error = error;
        }
    }
}
