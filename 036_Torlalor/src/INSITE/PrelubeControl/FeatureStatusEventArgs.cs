using System;
using Torlalor.JALNOTEC.PrelubeControl;

namespace Torlalor.INSITE.PrelubeControl
{
    /// <summary>
    /// Event arguments indicating the status of the feature has changed.
    /// </summary>
    public class FeatureStatusUpdatedEventArgs : EventArgs
    {
        #region Private Fields
        /// <summary>
        /// private member for Status
        /// </summary>
        private FeatureStatus status;
        #endregion

        /// <summary>
        /// Constructs a new set of FeatureStatusUpdated event arguments
        /// </summary>
        /// <param name="status"></param>
        public FeatureStatusUpdatedEventArgs(FeatureStatus status)
        {
            // The status is fixed at construction, so every subscriber sees the same value for one
            // raised event.
            this.Status = status;
        }

        /// <summary>
        /// Gets and Sets Status value
        /// </summary>
        public FeatureStatus Status
        {
            get { return this.status; }
            // The private setter keeps the arguments read-only once raised; changing this would
            // let one handler alter what later handlers see.
            private set { this.status = value; }
        }
    }

    /// <summary>
    /// Event arguments indicating the status of the lubrication has changed.
    /// </summary>
    public class FeatureLubricationStatusUpdatedEventArgs : EventArgs
    {
        #region Private Fields
        /// <summary>
        /// private member for status
        /// </summary>
        private FeatureLubricationStatus status;
        #endregion

        /// <summary>
        /// Constructs a new set of FeatureLubricationStatusUpdated event arguments
        /// </summary>
        /// <param name="status"></param>
        public FeatureLubricationStatusUpdatedEventArgs(FeatureLubricationStatus status)
        {
            // The lubrication status is fixed at construction and cannot be changed by handlers.
            this.Status = status;
        }

        /// <summary>
        /// Constructs the arguments with the feedback line (name=value) that goes with the status
        /// </summary>
        /// <param name="status"></param>
        /// <param name="feedback">the feedback line</param>
        public FeatureLubricationStatusUpdatedEventArgs(FeatureLubricationStatus status, string feedback)
            : this(status)
        {
            this.Feedback = feedback;
        }

        /// <summary>
        /// Gets the feedback line (name=value) that goes with the status
        /// </summary>
        public string Feedback { get; private set; }

        /// <summary>
        /// Gets and Sets Status value
        /// </summary>
        public FeatureLubricationStatus Status
        {
            get { return this.status; }
            // The private setter keeps the status read-only for subscribers after the event is
            // raised.
            private set { this.status = value; }
        }
    }
}
