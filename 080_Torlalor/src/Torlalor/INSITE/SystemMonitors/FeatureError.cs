namespace Torlalor.INSITE.SystemMonitors
{
    /// <summary>Error codes raised by the Features display.</summary>
    public enum FeatureError
    {
        /// <summary>
        /// Zero means no error; the failure codes start at 48000 and stay consecutive, so a new
        /// failure takes the next free value after 48001.
        /// </summary>
        None = 0,
        FailedToReadParameterData = 48000,
        FailedToReadFeatureStatusEnum = 48001,
    }
}
