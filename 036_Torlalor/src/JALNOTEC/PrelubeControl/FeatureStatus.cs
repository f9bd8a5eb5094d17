using System.ComponentModel;

namespace Torlalor.JALNOTEC.PrelubeControl
{
    /// <summary>
    /// Feature statuses
    /// </summary>
    public enum FeatureStatus
    {
        /// <summary>
        /// Inactive
        /// </summary>
        Inactive = 0,

        /// <summary>
        /// Active
        /// </summary>
        Active = 1,

        /// <summary>
        /// Pre-lube cannot be performed due to ECM faults
        /// </summary>
        [Description("Pre-lube cannot be performed due to ECM faults")]
        ECMFaults = 3,

        /// <summary>
        /// Engine speed detected
        /// </summary>
        [Description("Engine speed detected")]
        EngineSpeedDetected = 11,

        /// <summary>
        /// Prohibited Prelube Active
        /// </summary>
        [Description("Prohibited Prelube Active")]
        ProhibitedPrelubeActive = 2,

        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 255,

        /// <summary>
        /// The model has started the prelube (not an ECM status)
        /// </summary>
        Started = 256,

        /// <summary>
        /// The model is initialized (not an ECM status)
        /// </summary>
        Initialized = 257
    }
}
