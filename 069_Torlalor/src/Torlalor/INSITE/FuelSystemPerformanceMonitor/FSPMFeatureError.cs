namespace Torlalor.INSITE.FuelSystemPerformanceMonitor
{
    /// <summary>
    /// Error codes of the Fuel System Performance Monitor feature.
    /// </summary>
    public enum FSPMFeatureError : int
    {
        /// <summary>
        /// No error.
        /// </summary>
        None = 0,

        /// <summary>
        /// Reading the parameter data failed.
        /// </summary>
        FailedToReadParameterData = 48000,

        /// <summary>
        /// Saving the file failed.
        /// </summary>
        FailedToSaveFile = 52000,
    }
}
