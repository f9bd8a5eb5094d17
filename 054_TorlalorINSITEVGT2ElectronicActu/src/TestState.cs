namespace Torlalor.INSITE.VGT2ElectronicActuatorInstallAndCalibration
{
    /// <summary>
    /// State enumeration for test 
    /// </summary>
    public enum TestState
    {
        /// <summary>
        /// Values are implicit, so inserting a member renumbers those after it.
        /// </summary>
        Initialize,
        Precondition,
        Running,
        Stopped,
        OperationFailed,
        InvalidAppState,
        /// <summary>
        /// The step ended with a status the ECM reported (the presenter names it).
        /// </summary>
        Complete
    }
}
