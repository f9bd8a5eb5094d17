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
        FailedToReadFeatureStatusEnum = 48001,

        /// <summary>
        /// The vehicle does not support the prelube.
        /// </summary>
        FeatureVehicleNotSupported = 48002,

        /// <summary>
        /// The units of the feature are not supported.
        /// </summary>
        FeatureUnits = 48003,

        /// <summary>
        /// The prelube has not run for its minimum default active time.
        /// </summary>
        FeatureMinimumDefaultActiveTime = 48004,

        /// <summary>
        /// An oil change is required before the prelube.
        /// </summary>
        PrelubeOilChangeRequired = 48005,

        /// <summary>
        /// The ECM reports a condition that ends or prohibits the prelube.
        /// </summary>
        FeatureFault = 48006
    }
}
