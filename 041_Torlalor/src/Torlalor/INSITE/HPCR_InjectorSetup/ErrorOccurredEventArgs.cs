using System;

namespace Torlalor.INSITE.HPCR_InjectorSetup
{
    /// <summary>
    /// Event arguments that carry the error that occurred in the feature.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(FeatureError error)
        {
            Error = error;
        }

        /// <summary>
        /// Gets the error that occurred in the feature.
        /// </summary>
        public FeatureError Error { get; private set; }
    }
}
