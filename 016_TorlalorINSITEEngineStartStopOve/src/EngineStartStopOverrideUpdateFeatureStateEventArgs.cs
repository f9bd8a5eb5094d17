/*
 * Carries the state the model raises via FeatureStateUpdated; the controller maps it to button and
 * progress bar changes.
 */
using System;

namespace Torlalor.INSITE.EngineStartStopOverride
{
    public sealed class EngineStartStopOverrideUpdateFeatureStateEventArgs : EventArgs
    {
        #region -- Construction --

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EngineStartStopOverrideUpdateFeatureStateEventArgs(FeatureState featureState)
        {
            // The model creates and raises these while it holds its feature state lock.
            FeatureState = featureState;
        }
        #endregion -- Construction --

        #region -- Properties --

        /// <summary>
        /// Feature state.
        /// </summary>
        public FeatureState FeatureState { get; set; }

        #endregion -- Properties --
    }
}
