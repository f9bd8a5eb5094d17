namespace Torlalor.INSITE.DEFDoserSystemHeaterTest
{
    #region Enumerations

    /// <summary>
    /// The enum specifies the string constants used in the Command Line Test.
    /// </summary>
    internal enum TestString
    {
        /// <summary>
        /// No Value
        /// </summary>
        None = 0,

        /// <summary>
        /// title string
        /// </summary>

        Title = 1,

        /// <summary>
        /// subtitle string
        /// </summary>
        Subtitle = 2,

        /// <summary>
        /// instructions string
        /// </summary>
        Instructions = 3,

        /// <summary>
        /// status header string.
        /// </summary>
        StatusHeader = 4,

        /// <summary>
        /// monitors header string.
        /// </summary>
        MonitorsHeader = 5,

        /// <summary>
        /// instructions header string.
        /// </summary>
        InstructionsHeader = 6,

     
        /// <summary>
        /// show button string
        /// </summary>
        ShowButton = 7,

        /// <summary>
        /// popup message box
        /// </summary>
        PopupMessage = 8,

        /// <summary>
        /// Relay Header
        /// </summary>
        Relay_Header = 9,


        /// <summary>
        /// Selection Header
        /// </summary>
        Selection_Header = 10,


        /// <summary>
        ///  Timer Header
        /// </summary>
        Timer_Header = 11,



        /// <summary>
        /// NumberofAttempts Header
        /// </summary>
        NumberofAttempts_Header = 12,


        /// <summary>
        /// MaximumRetries Header
        /// </summary>
        MaximumRetries_Header = 13,


        /// <summary>
        /// Status Header
        /// </summary>
        Status_Header = 14,


        /// <summary>
        /// The status ids start at 16 and run one apart, with no id 15, so each new id here must
        /// stay distinct from every other member.
        /// </summary>
        LineRelay1_TestRunning = 16,
        LineRelay1_TestStopped = 17,
        LineRelay1_ActiveFaults = 18,
        LineRelay1_EngineSpeedDetected = 19,
        LineRelay1_RetryLimitReached = 20,
        LineRelay1_TimerExpired = 21,
        LineRelay1_HighTemperatureDetected = 22,
        /// <summary>
        /// The member names are used as they stand, misspellings included; renaming one breaks any
        /// code that refers to it by name.
        /// </summary>
        LineRelay1_HeaternotSupoerted = 23,
        LineRelay1_Intializing = 24,
        LineRelay1_ConnectionLost = 25,


        /// <summary>
        /// The members after Aftertreatment take no explicit value and count up from 60, so
        /// inserting a member here shifts the ids of all that follow it.
        /// </summary>
        Aftertreatment = 60,
        LineHeaterRelay,
        PumpHeaterRelay,
        AllTISDisabledMsg,
        TestFailConditionMsg
    }

    /// <summary>
    /// The enum specifies the Command Line Test error codes.
    /// </summary>
    public enum DEFDoserSystemHeaterTestError
    {
        /// <summary>
        /// No Error
        /// </summary>
        None = 0x0000000,

        /// <summary>
        /// Error while trying to read Parameter Data from TA 
        /// </summary>
        FailedToReadParameterData = 0x0000BB80,// 48000


        /// <summary>
        /// Error while trying to read Test Status Enum from myriad
        /// </summary>
        FailedToReadTestStatusEnum = 0x0000BB81, //48001
    }

    /// <summary>
    /// The enum specifies the test status values.
    /// </summary>
    public enum DEFDoserSystemHeaterTestStatus
    {
        /// <summary>
        /// The test is inactive
        /// </summary>
        INACTIVE = 0x00,

        /// <summary>
        /// The test is active
        /// </summary>
        ACTIVE = 0x01,

        /// <summary>
        /// The test operation for TIS has initiated
        /// </summary>
        TIS_OPERATION_INITIATED = 0x02,

        ///<summary>
        /// The engine is running.
        /// </summary>
        ENGINE_RUNNING = 0x03,
        /// <summary>
        /// The test is stopped due to an active fault.
        /// </summary>
        ACTIVE_FAULT = 0x04,

        /// <summary>
        /// The test is stopped because the retry limit has been reached.
        /// </summary>
        RETRY_LIMIT_REACHED = 0x05,

        /// <summary>
        /// The test is stopped because the High temperature is detected.
        /// </summary>
        HIGH_TEMPERATURE = 0x13,

        /// <summary>
        /// The test is stopped because the time expired.
        /// </summary>
        TIME_EXPIRED = 0x06,

        ///<summary>
        /// The test data link is lost while running.
        /// </summary>
        DATALINK_LOST = 0x2C,

        /// <summary>
        /// Unknown status
        /// </summary>
        Unknown = 0xff,


        /// <summary>
        /// Invalid application state is found.
        /// </summary>
        INVALID_APPLICATION_STATE = 0x0D,

        /// <summary>
        /// UREA heater is not supported.
        /// </summary>
        UREA_HEATER_TYPE_NOT_FITTED = 0x14
    }

    /// <summary>
    /// The enum specifies the Command Line Test support values.
    /// </summary>
    public enum DEFDoserSystemHeaterTestSupport
    {
        /// <summary>
        /// Not Supported
        /// </summary>
        NotSupported = 0x00,

        /// <summary>
        /// Component Supported
        /// </summary>
        Supported = 0x01
    }

    #endregion
}
