namespace Torlalor.INSITE.StopStartActiveInhibitsMonitor
{
    /// <summary>
    /// List of errors in the feature
    /// </summary>
    public enum FeatureError
    {
        None = 0,
        /// <summary>
        /// Feature error codes start at 48000 so they stay apart from None, which is zero.
        /// </summary>
        FailedToReadParameterData = 48000,
        FailedToReadFeatureStatusEnum = 48001,
        UpdateFailed = 48002
    }

    /// <summary>
    /// Column index in the grid view
    /// </summary>
    public enum GridColumnIndex
    {
        /// <summary>
        /// Parameter and Device share index 0, and Value and EngineCurrStatus share index 1,
        /// because they address columns of different grids.
        /// </summary>
        ParameterColumnIndex = 0,
        ValueColumnIndex = 1,
        DeviceColumnIndex = 0,
        EngineCurrStatusColumnIndex = 1
    }

    /// <summary>
    /// List of run operation event errors
    /// </summary>
    public enum RunOperationEventError
    {
        StartOperationFailed,
        StopOperationFailed
    }
}
