namespace Torlalor.INSITE.AutomaticEngineStopInhibitHistory
{
    #region Enum Feature Error
    /// <summary>
    /// Errors reported by the Automatic Engine Stop Inhibit History feature.
    /// </summary>
    public enum FeatureError
    {
        /// <summary>
        /// Zero means no error, so a default-initialized FeatureError reads as success.
        /// </summary>
        None = 0,
        FailedToReadParameterData = 48000,
        FailedToReadFeatureStatusEnum = 48001,
    }
    #endregion
}
