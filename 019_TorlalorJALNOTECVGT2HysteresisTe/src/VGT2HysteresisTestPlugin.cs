namespace Torlalor.JALNOTEC.VGT2HysteresisTest
{
    /// <summary>
    /// Keys for user-facing message texts; the values are looked up by number, so changing one
    /// changes which text is shown.
    /// </summary>
    enum MessageIDs
    {
        Title = 1300,
        Subtitle = 1301,
        Instructions = 1304,
        /// <summary>
        /// Sits apart from the 13xx block of this test's texts, so it is not part of the contiguous
        /// range.
        /// </summary>
        TestNotSupported = 4,
        StatusHeader = 1302,
        InstructionsHeader = 1303,
        Active = 1305,
        Inactive = 1309,
        ECMProhibited = 1306,
        TestFailed = 1307,
        TestPassed = 1308,
        Error = 1310,
        BatteryVoltageProhibited = 1311,
        EngineSpeedDetected = 1312,
        ActiveDatalinkFaults = 1313,
        CoolantTemperatureProhibited = 1314,
        ShowButton = 1316
    }

    /// <summary>
    /// Error codes for Test operations
    /// </summary>
    public enum TestError
    {
        /// <summary>
        /// Error free operation
        /// </summary>
        None = 0,

        /// <summary>
        /// Nonzero codes report a failed operation; None = 0 is the only error-free value.
        /// </summary>
        StopOperationFailed = 15047,

        FailedToReadParameterData = 48000,

        FailedToReadTestStatusEnum = 48001
    }

    /// <summary>
    /// Test State
    /// </summary>
    public enum TestState
    {
        /// <summary>
        /// States of the test run in the model; StartTest and StopTest each return one of these.
        /// </summary>
        Initialize,
        Precondition,
        Running,
        Stopped,
        OperationFailed,
        InvalidAppState

    }

    /// <summary>
    /// Test status
    /// </summary>
    public enum TestStatus
    {
        /// <summary>
        /// Numeric values matter: the status read from the controller is matched against them, and
        /// Unknown = 255 lies outside the 0 to 9 range.
        /// </summary>
        Inactive = 0,
        Active = 1,
        TestPassed = 2,
        TestFailed = 3,
        Error = 4,
        /// <summary>
        /// Values 5 to 9 are blocking conditions that keep the test from running, each with its own
        /// message text.
        /// </summary>
        ECMProhibited = 5,
        CoolantTemperatureProhibited = 6,
        EngineSpeedDetected = 7,
        BatteryVoltageProhibited = 8,
        ActiveDatalinkFaults = 9,
        Unknown = 255
    }

    /// <summary>
    /// Arguments for StartTest and StopTest operations
    /// </summary>
    enum OperationInputArgument
    {
        /// <summary>
        /// Argument for StartTest operation
        /// </summary>
        Start,
        /// <summary>
        /// Argument for StopTest operation
        /// </summary>
        Stop
    }

    /// <summary>
    /// Reported when starting the test or reading its status fails.
    /// </summary>
    public enum RunOperationEventError
    {
        StartOperationFailed,
        ReadOperationFailed,
    }
}
