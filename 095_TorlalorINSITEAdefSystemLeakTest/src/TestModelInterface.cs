namespace Torlalor.INSITE.AdefSystemLeakTestVer2
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Values are set explicitly, so a new state must take an unused number instead of being
    /// inserted between existing ones.
    /// </summary>
    public enum TestState
    {
        Start = 0,

        Stopped = 1,

        Running = 2,

        Precondition = 3,

        OperationFailed = 4,

        InvalidAppState = 5,

        UserAndPretestValidation = 6
    }

    /// <summary>
    /// The 48000 range holds this test's own codes, while StopOperationFailed uses a number outside
    /// it; keep each code unique.
    /// </summary>
    public enum TestError
    {
        None = 0,
        FailedToReadParameterData = 48000,
        FailedToReadTestStatusEnum = 48001,
        StartTestFailed = 48002,
        StopTestFailed = 48003,

        StopOperationFailed = 15047,
    }

    /// <summary>
    /// Values are not contiguous (2, 8 and 16 to 20 are unused), so a status cannot be found by
    /// counting members; Unknown is 0xFF. Fail and Queued are the tool's own statuses of a start
    /// it refused or accepted.
    /// </summary>
    public enum TestStatus
    {
        INACTIVE = 0,
        ACTIVE = 1,
        ENGINE_RUNNING = 3,
        ACTIVE_FAULT = 4,
        RETRY_LIMIT_REACHED = 5,
        DOSER_PURGING = 6,
        LOW_TANK_TMPTR = 7,
        LOW_TANK_LEVEL = 9,
        DOSER_PRIME_TIMEOUT = 10,
        DOSER_PRIMED = 11,
        DOSER_LOST_PRESSURE = 12,

        PUMP_VOLTAGE_LOW = 21,

        /// <summary>
        /// OperationFailed sits at 13 although it is listed after PUMP_VOLTAGE_LOW at 21, so the
        /// numbers, not the order, define each status.
        /// </summary>
        OperationFailed = 13,
        Fail = 14,
        Queued = 15,
        Unknown = 0xFF
    }

    /// <summary>
    /// Member names mix two styles; Priming is 2 and the datalink error is 0xF, leaving 7 to 14
    /// unused. Idle is the tool's own state of a doser it no longer follows.
    /// </summary>
    public enum DoserState
    {
        SCR_DOSER_INIT = 0,  //SCR_DOSER_INIT
        SCR_DOSER_OFF = 1,   //SCR_DOSER_OFF
        Priming = 2,   //Priming
        SCR_DOSER_DOSING = 3,    //SCR_DOSER_DOSING
        SCR_DOSER_PURGING = 4,   //SCR_DOSER_PURGING
        SCR_DOSER_WAITING_TO_PURGE = 5,  //SCR_DOSER_WAITING_TO_PURGE
        Idle = 6,
        SCR_DOSER_DATALINK_ERROR = 0xF  //SCR_DOSER_DATALINK_ERROR
    }

    /// <summary>
    /// Contract for the test logic; status, doser state and test state are exposed both as settable
    /// properties and through events.
    /// </summary>
    public interface ITestModel
    {
        // API to be called to check if the test is supported or not.
        bool IsTestSupported();

        // API to start the test.
        TestStatus StartTest();

        //API to stop the test.
        TestState StopTest(bool ExecuteOperation);

        // API to return Parameter Display Info.
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        // API to return the display value.
        string GetDisplayValue(string tokenId);

        //To check the preconditions of the Test.
        TestStatus CheckPreconditionStatus();

        // API to check the preconditions before a start: sets the status (Fail when the test may
        // not start) and returns what it found, for the log.
        string TestValidation(ref TestStatus testStatus);

        //API to check for Simulator Connection. 
        bool IsSimulatorConnection();

        TestExternalFileData GetExternalFileData();

        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        event EventHandler<TestDoserStateUpdatedEventArgs> TestDoserStateUpdated;

        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        // Event to raise when error is found
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        //Event to raise when any monitoring parameter value changes.
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Raised with plain EventArgs, so handlers get no status detail.
        /// </summary>
        event EventHandler TestStopped;

        //List of monitored parameters.
        Dictionary<string, int> SupportedMonitorParametersList { get; }

        /// <summary>
        /// The property name matches its enum type, so inside implementations TestStatus can mean
        /// either.
        /// </summary>
        TestStatus TestStatus { get; set; }

        DoserState CurrentDoserState { get; set; }

        TestState CurrentTestState { get; set; }
    }
}
