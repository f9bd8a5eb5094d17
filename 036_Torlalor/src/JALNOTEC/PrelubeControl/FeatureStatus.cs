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
        ECMFaults = 3,

        /// <summary>
        /// Engine speed detected
        /// </summary>
        EngineSpeedDetected = 11,

        /// <summary>
        /// Prohibited Prelube Active
        /// </summary>
        ProhibitedPrelubeActive = 2,

        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 255
    }
}
