using System;
using Torlalor.INSITE.AFTDieselOxidationCatalystEfficiency;

namespace Torlalor.JALNOTEC.AFTDieselOxidationCatalystEfficiency
{
    /// <summary>
    /// Contains event data associated with the error occurred event.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        #region Constuctors

        /// <summary>
        /// Initializes a new instance of the ErrorOccurredEventArgs class.
        /// </summary>
        /// <param name="error">The error that occurred.</param>
        public ErrorOccurredEventArgs(FeatureError error)
        {
            // The error is set once here and only read afterwards, because the property's setter
            // is private, so every handler receiving these arguments sees the same error object.
            Error = error;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Error that may have occurred during a method invocation.
        /// </summary>
        public FeatureError Error { get; private set; }

        #endregion
    }
}
