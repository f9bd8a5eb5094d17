namespace Torlalor.INSITE.VGT2ElectronicActuatorInstallAndCalibration
{
    /// <summary>
    /// TestStatus Enum
    /// ECM User diagnostic Monitor 1522 - Test Status
    /// </summary>
    public enum TestStatus
    {
        /// <summary>
        /// Values 0–6 are positional; inserting a member shifts later ones. Unknown stays 255.
        /// </summary>
        Inactive,
        Active,
        InstallComplete,
        Fail,
        ECMProhibited,
        CalibrationComplete,
        InstallRequired,
        Unknown = 255,
        /// <summary>
        /// The page's own states of a step, which the presenter names: the step starts at Default,
        /// Completed or Aborted ends it, Pause holds it. They follow Unknown so that the ECM's
        /// numbers stay as they are.
        /// </summary>
        Pause,
        Completed,
        Aborted,
        Default
    }
}
