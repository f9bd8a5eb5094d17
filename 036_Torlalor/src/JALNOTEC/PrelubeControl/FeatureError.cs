namespace Torlalor.JALNOTEC.PrelubeControl
{
    /// <summary>
    /// Errors related to Prelube feature.
    /// </summary>
    public enum FeatureError
    {
        /// <summary>
        /// No Error.
        /// </summary>
        None = 0,

        /// <summary>
        /// Failed to get parameter data.
        /// </summary>
        FailedToReadParameterData = 48000,

        /// <summary>
        /// Failed to get Feature status.
        /// </summary>
        FailedToReadFeatureStatusEnum = 48001
    }
}
