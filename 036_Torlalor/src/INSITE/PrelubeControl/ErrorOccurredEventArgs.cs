using System;

namespace Torlalor.INSITE.PrelubeControl
{
    /// <summary>
    /// Event arguments indicating that an error has occurred and further processing has ceased.
    /// Error processing should begin.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        #region Private Fields
        /// <summary>
        /// private member for FeatureError
        /// </summary>
        private FeatureError error;
        #endregion

        /// <summary>
        /// Constructs a new set of FeatureError event arguments
        /// </summary>
        /// <param name="error"></param>
        public ErrorOccurredEventArgs(FeatureError error)
        {
            // The error is set once here and cannot be replaced by a handler, so all subscribers
            // read the same error.
            this.Error = error;
        }

        /// <summary>
        /// Gets and Sets Error value
        /// </summary>
        public FeatureError Error
        {
            get { return this.error; }
            private set { this.error = value; }
        }
    }
}
