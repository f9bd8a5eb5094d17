namespace Torlalor.INSITE.CompressorBypassValveOverrideTest
{
    /// <summary>
    /// Enum for the Test State.
    /// </summary>
    public enum TestState
    {
        /// <summary>
        /// Initialize state.
        /// </summary>
        Initialize,

        /// <summary>
        /// Precondition state.
        /// </summary>
        Precondition,

        /// <summary>
        /// Running state.
        /// </summary>
        Running,

        /// <summary>
        /// Stopped state.
        /// </summary>
        Stopped,

        /// <summary>
        /// Operation failed state.
        /// </summary>
        OperationFailed,

        /// <summary>
        /// Invalid App State.
        /// </summary>
        InvalidAppState,

        /// <summary>
        /// Unknown State.
        /// </summary>
        Unknown = 255
    }

    /// <summary>
    /// Enum for the valve position selected.
    /// </summary>
    public enum ValvePosition
    {
        /// <summary>
        /// Moves the valve to close position.
        /// </summary>
        Closed,

        /// <summary>
        /// Moves the valve to open position.
        /// </summary>
        Open,

        /// <summary>
        /// No option is selected.
        /// </summary>
        NoValvePositionIsSelected = 3,

        /// <summary>
        /// The closed position, as the presenter names it.
        /// </summary>
        Close = Closed,

        /// <summary>
        /// The request is reset: no position is requested.
        /// </summary>
        Reset = NoValvePositionIsSelected,

        /// <summary>
        /// The ECM commands the valve (closed by the ECM).
        /// </summary>
        Command = 4,

        /// <summary>
        /// The ECM opened the valve for the compression brake.
        /// </summary>
        OpenForCompressionBrake = 5,

        /// <summary>
        /// The ECM opened the valve for a regeneration.
        /// </summary>
        OpenForECMRegen = 6,

        /// <summary>
        /// The ECM opened the valve for the engine's shutdown.
        /// </summary>
        OpenForShutdown = 7,

        /// <summary>
        /// The ECM opened the valve for the vehicle's launch.
        /// </summary>
        OpenForLaunch = 8
    }

    /// <summary>
    /// Enum for the Test Status.
    /// </summary>
    public enum TestStatus
    {
        /// <summary>
        /// Test is Not Running.
        /// </summary>
        NotRunning = 0,

        /// <summary>
        /// Test is idle (not running), as the presenter names it.
        /// </summary>
        Idle = NotRunning,

        /// <summary>
        /// Test is Running.
        /// </summary>
        Running = 1,

        /// <summary>
        /// Test has completed.
        /// </summary>
        Completed = 2,

        /// <summary>
        /// Test has completed with an error.
        /// </summary>
        Failed = 4,

        /// <summary>
        /// When Vehicle speed is detected.
        /// </summary>
        VehicleSpeedDetected = 3,

        /// <summary>
        /// Engine is Not Idle.
        /// </summary>
        EngineNotIdle = 8,

        /// <summary>
        /// Battery Voltage Low.
        /// </summary>
        BatteryVoltageLow = 13,

        /// <summary>
        /// Unknown State.
        /// </summary>
        Unknown = 0xFF
    }

    /// <summary>
    /// Enum for the Test Errors.
    /// </summary>
    public enum TestError
    {
        /// <summary>
        /// Indicates no error has occurred.
        /// </summary>
        None = 0,

        /// <summary>
        /// Indicates failed to read the parameter data.
        /// </summary>
        FailedToReadParameterData = 48000,

        /// <summary>
        /// Indicates failed to read the test status.
        /// </summary>
        FailedToReadTestStatusEnum = 48001,

        /// <summary>
        /// Indicates that Stop operation has failed while running the test.
        /// </summary>
        StopOperationFailed = 15047
    }

    /// <summary>
    /// Arguments to Run Operation.
    /// </summary>
    internal enum OperationInputArgument
    {
        /// <summary>
        /// Input argument to perform Start operation.
        /// </summary>
        Start,

        /// <summary>
        /// Input argument to perform Stop operation.
        /// </summary>
        Stop
    }

    /// <summary>
    /// Errors for performing operation.
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>
        /// Start operation failed.
        /// </summary>
        StartOperationFailed,

        /// <summary>
        /// Read operation failed.
        /// </summary>
        ReadOperationFailed
    }
}
