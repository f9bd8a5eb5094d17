using System;
using Torlalor.JALNOTEC.PrelubeControl;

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
        /// Constructs the arguments of an error with the text to show and whether its details are
        /// shown
        /// </summary>
        /// <param name="error">the error</param>
        /// <param name="errorMessage">the text shown for it</param>
        /// <param name="showDetails">whether the details are shown</param>
        public ErrorOccurredEventArgs(FeatureError error, string errorMessage, bool showDetails)
            : this(error)
        {
            this.ErrorMessage = errorMessage;
            this.ShowDetails = showDetails;
        }

        /// <summary>
        /// Gets the text shown for the error
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Gets whether the details of the error are shown
        /// </summary>
        public bool ShowDetails { get; private set; }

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
