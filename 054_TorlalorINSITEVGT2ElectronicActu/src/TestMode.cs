namespace Torlalor.INSITE.VGT2ElectronicActuatorInstallAndCalibration
{
    /// <summary>
    /// Updated Enum description.
    /// </summary>
    public enum TestMode
    {
        /// <summary>
        /// Declared out of numeric order: Install 0, Calibrate 1, none 2.
        /// </summary>
        NoTestSelected = 2,
        InstallSelected = 0,
        CalibrateSelected = 1,
        /// <summary>
        /// No procedure chosen yet (the presenter starts at it).
        /// </summary>
        Default = -1,
    }

    /// <summary>
    /// Updated Enum description.
    /// </summary>
    public enum SupportedTestMode
    {
        /// <summary>
        /// AllSupported is 2, not a flag combination of 0 and 1.
        /// </summary>
        NoTestSupported = -1,
        InstallSupported = 0,
        CalibrateSupported = 1,
        AllSupported = 2
    }
}
