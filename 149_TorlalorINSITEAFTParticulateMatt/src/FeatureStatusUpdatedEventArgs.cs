using System;
using CNL = Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AFTParticulateMatterSensorRegenII
{
    /// <summary>
    /// Event arguments that contains the status of the feature.
    /// </summary>
    public class FeatureStatusUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// The status of the feature.
        /// </summary>
        public FeatureStatus Status { get; private set; }

        /// <summary>
        /// Initializes a new instance of the FeatureStatusUpdatedEventArgs class.
        /// </summary>
        /// <param name="status"></param>
        public FeatureStatusUpdatedEventArgs(FeatureStatus status)
        {
            // Status is set only here and has a private setter, so a handler receives the value
            // captured when the event was raised.
            Status = status;
        }
    }
}
