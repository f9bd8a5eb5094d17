namespace Torlalor.INSITE.VGT2ElectronicActuatorInstallAndCalibration
{
    /// <summary>
    /// Errors raised while running an operation
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>
        /// The values are explicit, so reordering members leaves their numbers unchanged.
        /// </summary>
        StartOperationFailed = 0,
        ReadOperationFailed = 1,
        /// <summary>
        /// The operation ran (the presenter names it).
        /// </summary>
        Success = 2
    }
}
