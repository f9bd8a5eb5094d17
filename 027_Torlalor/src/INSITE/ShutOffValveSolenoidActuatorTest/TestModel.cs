namespace Torlalor.INSITE.ShutOffValveSolenoidActuatorTest
{
    /// <summary>
    /// Command Input for Test Model
    /// </summary>
    internal enum OperationInputArgument
    {
        /// <summary>
        /// The start
        /// </summary>
        Start,
        /// <summary>
        /// The stop
        /// </summary>
        Stop
    }

    /// <summary>
    /// Errors reported while an operation is running
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>
        /// Values carried by ErrorOccurredInOperation. They are a separate range from TestError, so
        /// a value of 1 here is not a TestError code.
        /// </summary>
        StartOperationFailed = 0,
        ReadOperationFailed = 1
    }

    /// <summary>
    /// Test error codes
    /// </summary>
    public enum TestError
    {
        /// <summary>
        /// Codes from different number ranges share this enum, so every value must stay unique.
        /// None (0) means there is no error.
        /// </summary>
        None = 0,
        FailedToReadParameterData = 48000,
        FailedToReadTestStatusEnum = 48001,
        StopOperationFailed = 15047
    }

    /// <summary>
    /// States of the test
    /// </summary>
    public enum TestState
    {
        /// <summary>
        /// Values returned by StartTest and StopTest and stored in CurrentTestState.
        /// OperationFailed, InvalidAppState and InvalidArg are end states, each paired with its own
        /// message.
        /// </summary>
        Initialize = 0,
        Precondition = 1,
        Running = 2,
        Stopped = 3,
        OperationFailed = 4,
        InvalidAppState = 5,
        InvalidArg = 6
    }

    /// <summary>
    /// Test Model Startup and Shutdown Initialization Enum
    /// </summary>
    public enum TestStatusEnum
    {
        /// <summary>
        /// Status read from the ECM, kept in TestStatus. Members without a value number themselves
        /// 0 to 4 in order, so inserting a member shifts every value after it. Unknown is pinned at
        /// 255, apart from that sequence.
        /// </summary>
        Inactive,        
        Active,  
        TIS_COMPLETE,
        ENGINE_RUNNING,
        ACTIVE_FAULT,
        Unknown = 255
    }
}
