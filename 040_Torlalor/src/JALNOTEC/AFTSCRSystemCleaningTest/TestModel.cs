using System;
using Torlalor.JALNOTEC.Kernel.ECMServicesAPI;
using System.Threading;
using System.Linq;

namespace Torlalor.JALNOTEC.AFTSCRSystemCleaningTest
{
    #region Test State
    /// <summary>
    /// Status of the Test state
    /// </summary>
    public enum TestState
    {
        /// <summary>
        /// The test is initializing.
        /// </summary>
        Initialize,

        /// <summary>
        /// The test is checking preconditions.
        /// </summary>
        Precondition,

        /// <summary>
        /// The test is running.
        /// </summary>
        Running,

        /// <summary>
        /// The test has stopped.
        /// </summary>
        Stopped,

        /// <summary>
        /// An operation has failed.
        /// </summary>
        OperationFailed,

        /// <summary>
        /// The application has reached an unexpected state.
        /// </summary>
        InvalidAppState
    }
    #endregion

    #region TestError
    /// <summary>
    /// Error codes raised through ErrorOccurred. The values are fixed numeric identifiers and are
    /// not consecutive (48000, 48001, 15047), so they must not be renumbered.
    /// </summary>
    public enum TestError
    {
        /// <summary>
        /// No error.
        /// </summary>
        None = 0,

        /// <summary>
        /// The monitor data failed to read.
        /// </summary>
        FailedToReadParameterData = 48000,

        /// <summary>
        /// The test status enumeration failed to read.
        /// </summary>
        FailedToReadTestStatusEnum = 48001,

        /// <summary>
        /// Reported when a stop request to the device fails. This code falls outside the 48000
        /// range used by the read errors.
        /// </summary>
        StopOperationFailed = 15047

    }
    #endregion

    #region TestStrings

    /// <summary>
    /// Value to index table for all strings supplied by the database
    /// </summary>
    enum TestStrings
    {
        /// <summary>
        /// Index for the Test Title from the database.
        /// </summary>
        Title = 1,

        /// <summary>
        /// Index for the test subtitle from the database.
        /// </summary>
        Subtitle,

        /// <summary>
        /// Index for the instructions from the database.
        /// </summary>
        Instructions,

        /// <summary>
        /// Index for the status area header of the user interface from the database.
        /// </summary>
        StatusHeader,

        /// <summary>
        /// Index for the monitors area header of the user interface from the database.
        /// </summary>
        MonitorsHeader,

        /// <summary>
        /// Index for the instructions area header of the user interface from the database.
        /// </summary>
        InstructionsHeader,

        /// <summary>
        /// Index for the show button text from the database.
        /// </summary>
        ShowButton,

        /// <summary>
        /// Index for the Aftertreatment SCR system text from database
        /// </summary>
        AftertreatmentSCRSystem,

        /// <summary>
        /// Index for the Aftertreatment 1 text from database
        /// </summary>
        Aftertreatment1,

        /// <summary>
        /// Index for the Aftertreatment 2 text from database
        /// </summary>
        Aftertreatment2,

        /// <summary>
        /// Index for the Both text from database
        /// </summary>
        Both,

        /// <summary>
        /// Index Column1 (parameter)  for the Monitor grid
        /// </summary>
        Col1,

        /// <summary>
        /// Index Column2 (value)for the Monitor grid
        /// </summary>
        Col2,

        /// <summary>
        /// Index column3 (units) for the Monitor grid
        /// </summary>
        Col3,

        /// <summary>
        /// Index for the  for  AFT SCR System Test of "STOPPING TEST RUN" from database.
        /// </summary>
        Msg3015,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3016,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3017,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3018,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3019,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3020,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3021,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3022,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3023,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3024,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3025,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3026,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3027,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3028,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3029,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3030,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3031,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3032,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3033,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3034,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3035,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3036,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3037,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3038,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3039,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3040,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3041,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3043,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3044,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3045,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3438 = 48,

        /// <summary>
        /// Index for the  for  AFT SCR System Test from database.
        /// </summary>
        Msg3439,
        /// <summary>
        /// Index for the Time Label  from database.
        /// </summary>
        TimeRemaining = 46,
        /// <summary>
        /// Index for the tile in the Deactivation warning message .
        /// </summary>
        Msg3017title,
        /// <summary>
        /// Index for the Stop Test button  from database.
        /// </summary>
        StopTest = 34,
        /// <summary>
        /// Index for the warning message of Invalid Application.
        /// </summary>
        WarningInvalidApplication,
        /// <summary>
        /// Index for the warning message of Operation Fail.
        /// </summary>
        ReadOperationFailed
    }
    #endregion

    #region TestStatus
    /// <summary>
    /// Status codes read from the device while the test runs. The numbers come from the device, so
    /// they have gaps (20, 23-25 and others are missing) and must not be renumbered. Any value not
    /// listed here cannot be mapped to a named member.
    /// </summary>
    public enum TestStatus
    {
        /// <summary>
        /// No test is in progress on the device.
        /// </summary>
        INACTIVE = 0,
        /// <summary>
        /// The test is running on the device.
        /// </summary>
        ACTIVE = 1,
        _TIS_OPERATION_INITIATED = 2,
        PROHIBITED_LOAD_LIMIT_EXCEEDED = 3,
        CLUTCH_BRAKE_PRESSED_PROHIBITED = 4,
        VEHICLE_SPEED_NOT_MET_PROHIBITED = 5,
        DESORB_DENY_TRUE_PROHIBITED = 6,
        _NO_ENGINE_SPEED = 7,
        ENGINE_NON_IDLE = 8,
        ACCELERATION_PEDAL_PROHIBITED = 9,
        WARMUP_ACTIVE = 10,
        SCR_INEFFECTIVE_REGEN = 11,
        MACHINE_INTERLOCK_FALSE_PROHIBITED = 12,
        ENGINE_SPEED_LOW_ABORTED = 13,
        SCR_SYSTEM_ERR_PROHIBITED = 14,
        SCR_TMPTR_SNSR_ERR_PROHIBITED = 15,
        ENGINE_SPEED_HIGH_ABORTED = 16,
        PTO_CONNECTION_PROHIBITED = 17,
        UREA_DOSER_EPD_ACTIVE_PROHIBITED = 18,
        GEAR_ENGAGED_PROHIBITED = 19,
        /// <summary>
        /// The two terminal results. Any code other than INACTIVE, ACTIVE and these two explains
        /// why the test was prohibited or aborted.
        /// </summary>
        TEST_PASS = 21,
        TEST_FAIL = 22,
        _ENGINEPROTECTION_PROHIBITED = 26,
        EXHAUST_FLOW_NOT_VALID = 29,
        OEM_INPUT_STATUS_PROHIBITED = 30,
        AIR_HANDLING_SYSTEM_FAILURE = 31,
        PARKING_BRAKE_NOT_ENGAGED = 37,
        RETARDER_REQUEST_ACTIVE = 41,
        ENGINE_CONTROL_STATE_PROHIBITED = 42,
        /// <summary>
        /// This member is named after the message it shows instead of a condition, unlike its
        /// neighbours; its value is still a device status code.
        /// </summary>
        Msg3047 = 45,
        /// <summary>
        /// Fallback for a status that could not be read or mapped. At 255 it sits outside the range
        /// of the real device codes.
        /// </summary>
        Unknown = 255
    }
    #endregion

    /// <summary>
    /// Aftertreatment configuration supported by the device. The value both (3) equals Aft1 | Aft2
    /// (1 | 2), but the enum has no [Flags] attribute, so compare exact values rather than testing
    /// bits.
    /// </summary>
    public enum SupportedAft
    {
        /// <summary>
        /// No aftertreatment unit supports the test.
        /// </summary>
        none = 0,
        Aft1 = 1,
        Aft2 = 2,
        both = 3,
        /// <summary>
        /// Marks that the configuration has not yet been set. At 4 it lies outside the bit
        /// combinations of the real values, so it never matches Aft1, Aft2 or both.
        /// </summary>
        defaultvalue = 4
    }


    #region Operation Key
    /// <summary>
    /// Operation key for the test
    /// </summary>

    enum OperationInputArgument
    {
        /// <summary>
        /// Arguments for the device operation. Start is 0 and Stop is 1 because the values are
        /// implicit, so adding a member before them would change what is sent.
        /// </summary>
        Start,
        Stop
    }
    #endregion

    #region Operation Runtime Events
    /// <summary>
    /// Type of Exceptions recorded while execution of the test 
    /// </summary>

    public enum RunOperationEventError
    {
        /// <summary>
        /// Start operation failed to execute.
        /// </summary>
        StartOperationFailed,

        /// <summary>
        /// Read operation failed to execute.
        /// </summary>
        ReadOperationFailed

    }
    #endregion

}
