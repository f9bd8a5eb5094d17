namespace Torlalor.JALNOTEC.ShutOffValveSolenoidActuatorTest
{
    /// <summary>
    /// Whether the test runs on the ECM.
    /// </summary>
    public enum TestState
    {
        Stopped,
        Started
    }

    /// <summary>
    /// The test's errors, shown by the error display. The stop's and the reads' codes are those of
    /// the part's INSITE contract; the start's is the one below the stop's.
    /// </summary>
    public enum TestError
    {
        StartOperationFailed = 15046,
        StopOperationFailed = 15047,
        FailedToReadParameterData = 48000,
        FailedToReadTestStatusEnum = 48001
    }

    /// <summary>
    /// How a run ended: None, its result file written; ReadOperationFailed, the ECM's values for
    /// the file could not be read.
    /// </summary>
    public enum RunOperationEventError
    {
        None = 0,
        ReadOperationFailed = 1
    }

    /// <summary>
    /// The test status the ECM reports (TST_FDSS_TEST_STATUS_S_TESTSTATUS), numbered as in the
    /// part's INSITE contract; Unknown when it could not be read or is none of these.
    /// </summary>
    public enum TestStatusEnum
    {
        Inactive,
        Active,
        TIS_COMPLETE,
        ENGINE_RUNNING,
        ACTIVE_FAULT,
        Unknown = 255
    }
}
