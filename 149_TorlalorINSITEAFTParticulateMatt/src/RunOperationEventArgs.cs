using System;

namespace Torlalor.INSITE.AFTParticulateMatterSensorRegenII
{
    /// <summary>
    /// Event arguments that contains the error occurred in the feature.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        /// <summary>
        /// The error that occurred in the feature.
        /// </summary>
        private RunOperationEventError error;

        /// <summary>
        /// Gets the error that occurred in the feature.
        /// </summary>
        public RunOperationEventError Error
        {
            get { return error; }
            private set
            {
                if (error != value)
                {
                    error = value;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the RunOperationEventArgs class.
        /// </summary>
        /// <param name="error">The error that occurred in the feature.</param>
        public RunOperationEventArgs(RunOperationEventError error)
        {
            // A null error is not assigned, so Error keeps its default of null; handlers must
            // still check Error for null.
            if (error != null)
                Error = error;
        }

    }
}
