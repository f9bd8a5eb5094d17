namespace Torlalor.INSITE.VGT2ElectronicActuatorInstallAndCalibration
{
    /// <summary>
    /// Error object for Test Model
    /// </summary>
    public enum TestError
    {
        /// <summary>
        /// The no error
        /// </summary>
        None = 0,
        /// <summary>
        /// Explicit, non-contiguous codes; StopOperationFailed, at 15047, lies outside the 48000
        /// range.
        /// </summary>
        FailedToReadParameterData = 48000,
        FailedToReadTestStatusEnum = 48001,
        StopOperationFailed = 15047,
        /// <summary>
        /// The kinds of an error the presenter hands to the error display.
        /// </summary>
        Critical = 48002,
        Warning = 48003
    }
}
