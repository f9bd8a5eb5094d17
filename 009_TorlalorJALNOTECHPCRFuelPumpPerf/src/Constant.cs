/*
 * Defines the shared enumerations for the fuel pump performance test: numeric message IDs for
 * headers, warnings, report fields and status reasons, the start and stop input arguments,
 * operation error kinds, the test's lifecycle states and its status codes. Members without
 * explicit numbers count up from the member before them, so their order fixes their values.
 */
namespace Torlalor.JALNOTEC.HPCRFuelPumpPerformanceTest
{
    /// <summary>
    /// Some names share a number, such as Active and MsgId3631_Running at 1623 or Inactive and
    /// MsgId3632_NotRunning at 1624, so both names give the same ID and Enum.ToString on that value
    /// may return either name.
    /// </summary>
    internal enum MessageIDs
    {
        Title = 1620,
        Subtitle = 1621,
        Instructions = 1622,

        StatusHeader = 4,
        MonitorsHeader = 6,
        InstructionsHeader = 5,
        ShowButton = 6,

        ParameterText = 9,
        ValueText = 10,
        UnitText = 11,

        Active = 1623,
        Inactive = 1624,

        WarningHeader = 31, // "Warning "

        // Warnings
        StopTest = 34,      // Test must be stopped  prior to exiting
        WarningInvalidApplication = 35, // Ignition Must be On and Engine Off
        ReadOperationFailed = 36, // "Failed to read the monitor parameter from the operation service.

        // CSI Header
        Date = 1068,
        Time = 1059,
        CSSJobID = 1654,
        NA_Text = 1213,

        // Error log event text
        Test_Status = 1652,

        // Pass/Fail reason codes
        MsgId3631_Running = 1623,
        MsgId3691_InvalidArg = 1653, //Invalid Opeation Argument
        MsgId3632_NotRunning = 1624,
        MsgId3634_Coolant_Temp_Low = 1626,
        MsgId3636_Fuel_System_Fault = 1628,
        MsgId3643_Clutch_Switch = 1635,
        MsgId3635_Vehicle_Speed_High = 1627,
        MsgId3637_Aftertreatment = 1629,
        MsgId3638_Engine_Protection = 1630,
        MsgId3642_Brake_Switch = 1634,
        MsgId3639_Acceleration_Pedal = 1631,
        MsgId3649_No_Auto_Leak = 1641,
        MsgId3649_Fail_Pump_Timing = 1642,
        MsgId3654_Fail_Pump_Timing = 1646,
        MsgId3655_Fail_Pumping_Element_1 = 1647,
        MsgId3640_Engine_Speed_Low = 1632,
        MsgId3644_Other_Test_Running = 1636,
        MsgId3641_Engine_Speed_High = 1633,
        MsgId3645_PTO_Connection = 1637,
        MsgId3646_Parking_Brake = 1638,
        MsgId3647_Gear_Engaged = 1639,
        MsgId3648_Engine_Brake = 1640,
        MsgId3651_Test_Pass = 1643,
        MsgId3652_Test_Fail = 1644,
        MsgId3656_Fail_Pumping_Element_2 = 1648,
        MsgId3657_Fail_Pumping_Element_3 = 1649,
        MsgId3658_Fail_Pumping_Element_4 = 1650,
        MsgId3659_Fail_Pumping_Element_5 = 1651,
        MsgId3653_Not_Converged = 1645,
        MsgId3650_Supply_Pressure_Low = 1642,
        MsgId3633_Active_Engage_Starter = 1625,

        //CSV Download
        CSVColumnValue = 1653,
        CSVColumnUnit = 1654,
        CSVHeaderLine1 = 1655,
    }

    /// <summary>
    /// Start is 0 and Stop is 1 from declaration order, so inserting a member above them shifts
    /// their values.
    /// </summary>
    internal enum OperationInputArgument
    {
        Start, // Start button on UI
        Stop, // Stop button on UI
    }

    public enum RunOperationEventError
    {
        StartOperationFailed,
        ReadOperationFailed,
    }

    /// <summary>
    /// Initialize is 0, so it is the default value of any TestState field that is never assigned.
    /// </summary>
    public enum TestState
    {
        Initialize,
        Precondition,
        Running,
        Stopped,
        OperationFailed,
        InvalidAppState,
        InvalidArgs
    }

    public enum TestStatus
    {
        Not_Running,
        Running,
        Coolant_Temp_Low,
        Fuel_System_Fault,
        Clutch_Switch,
        Vehicle_Speed_High,
        Aftertreatment,
        Engine_Protection,
        Brake_Switch,
        Acceleration_Pedal,
        No_Auto_Leak,
        Fail_Pump_Timing,
        Fail_Pumping_Element_1,
        Engine_Speed_Low,
        /// <summary>
        /// The explicit 15 leaves 14 without a name, so a status of 14 casts to an unnamed
        /// TestStatus value; later members count on from here, e.g. Engine_Speed_High is 16,
        /// Test_Pass is 21 and Active_Engage_Starter is 29.
        /// </summary>
        Other_Test_Running = 15,
        Engine_Speed_High,
        PTO_Connection,
        Parking_Brake,
        Gear_Engaged,
        Engine_Brake,
        Test_Pass,
        Test_Fail,
        Fail_Pumping_Element_2,
        Fail_Pumping_Element_3,
        Fail_Pumping_Element_4,
        Fail_Pumping_Element_5,
        Not_Converged,
        Supply_Pressure_Low,
        Active_Engage_Starter,
        /// <summary>
        /// Unknown sits apart at 255, outside the 0 to 29 run of the other statuses.
        /// </summary>
        Unknown = 255
    }
}
