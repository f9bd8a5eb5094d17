using System;

namespace Torlalor.INSITE.AFTParticulateMatterSensorRegenII
{
    /// <summary>
    /// Event arguments that contains the error occurred in the feature.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        /// <summary>
        /// The error that occurred in the feature.
        /// </summary>
        private FeatureError error;

        /// <summary>
        /// Gets the error that occurred in the feature.
        /// </summary>
        public FeatureError Error
        {
            get { return error; }
            private set
            {
                // Equality compares references unless FeatureError overloads the operator; this
                // guard only skips a redundant assignment.
                if (error != value)
                {
                    error = value;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the ErrorOccurredEventArgs class.
        /// </summary>
        /// <param name="error">The error that occurred in the feature.</param>
        public ErrorOccurredEventArgs(FeatureError error)
        {
            // A null error is skipped, so Error stays at its default of null; handlers must still
            // check Error for null.
            if (error != null)
                Error = error;
        }

    }
}
