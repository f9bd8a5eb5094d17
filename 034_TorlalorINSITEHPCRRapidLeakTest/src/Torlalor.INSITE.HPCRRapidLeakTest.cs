using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Torlalor.INSITE.HPCRRapidLeakTest
{
    /// <summary>
    /// Interface for Test Model
    /// </summary>
    public interface ITestModel
    {
        #region User Methods
        /// <summary>
        /// Checks for pre-condition to start test
        /// </summary>
        /// <returns><see cref="TestState"/></returns> 
        TestState CheckPrecondition();

        /// <summary>
        /// Starts a test.
        /// </summary>
        /// <returns><see cref="TestState"/></returns>
        TestState StartTest();

        /// <summary>
        /// Stops the current test in progress.
        /// </summary>
        /// <returns><see cref="TestState"/></returns>
        TestState StopTest();
        #endregion

        #region Events
        /// <summary>
        /// Occurs when [test status updated].
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// Occurs when [error occurred].
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Occurs when [error occurred in operation].
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// Occurs when [monitor updated].
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Occurs when [test stopped].
        /// </summary>
        event EventHandler TestStopped;
        #endregion

        /// <summary>
        /// Gets the supported monitor parameters list.
        /// </summary>
        /// <value>
        /// The supported monitor parameters list.
        /// </value>
        List<String> SupportedMonitorParametersList { get; }

        /// <summary>
        /// Gets or sets the test status.
        /// </summary>
        /// <value>
        /// The test status.
        /// </value>
        TestStatus TestStatus { get; set; }

        /// <summary>
        /// Gets or sets the state of the current test.
        /// </summary>
        /// <value>
        /// The state of the current test.
        /// </value>
        TestState CurrentTestState { get; set; }

        /// <summary>
        /// Checks the test status.
        /// </summary>
        /// <returns></returns>
        TestStatus CheckTestStatus();

        /// <summary>
        /// Gets the parameter display information.
        /// </summary>
        /// <param name="parameterId">The parameter identifier.</param>
        /// <returns></returns>
        ParameterDisplayInfo GetParameterDisplayInfo(String parameterId);

        /// <summary>
        /// Gets the raw log data.
        /// </summary>
        /// <param name="logParameterToken">The log parameter token.</param>
        /// <returns></returns>
        List<String> GetRawLogData(Int32 logParameterToken);

        /// <summary>
        /// Gets the display value.
        /// </summary>
        /// <param name="tokenId">The token identifier.</param>
        /// <returns></returns>
        String GetDisplayValue(String tokenId);

        /// <summary>
        /// Gets the parameter display unit.
        /// </summary>
        /// <param name="parameterId">The parameter identifier.</param>
        /// <returns></returns>
        String GetParameterDisplayUnit(String parameterId);

        /// <summary>
        /// Determines whether this instance is simulator connection.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance is simulator connection; otherwise, <c>false</c>.
        /// </returns>
        Boolean IsSimulatorConnection();
    }

    /// <summary>
    /// Interface for Test Presenter
    /// </summary>
    public interface ITestPresenter
    {
        #region Methods
        /// <summary>
        /// Starts a test.
        /// </summary>
        void StartTest();

        /// <summary>
        /// Stops the current test in progress.
        /// </summary>
        void StopTest();
        #endregion

        /// <summary>
        /// Must run before SetModel and LoadUIPage so the presenter has its registry path, error
        /// display value and kernel. The kernel and error value are typed as Object, so a wrong
        /// type only shows up when the implementation casts them at run time.
        /// </summary>
        void Init(String regKeyPath, Object errorDisplayValue, Object kernel);

        /// <summary>
        /// Builds the on-screen page. The view's InitializeUI, SetTitle and SetSubtitle take
        /// already-resolved text, so the strings are looked up before these calls.
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Attaches the model whose events (TestStatusUpdated, MonitorUpdated, ErrorOccurred,
        /// ErrorOccurredInOperation, TestStopped) drive the view. StartTest and StopTest depend on
        /// a model being set first.
        /// </summary>
        void SetModel(ITestModel testModel);

        /// <summary>
        /// Counterpart to LoadUIPage. If the presenter subscribed to model or view events, it
        /// should detach them here so the page can be released.
        /// </summary>
        void Unload();
    }

    /// <summary>
    /// Interface for Test View
    /// </summary>
    public interface ITestView
    {
        #region Methods

        #region User Methods
        /// <summary>
        /// Replaces the status area with the given text. Callers pass display text already looked
        /// up from the message table, not a raw TestStatus value.
        /// </summary>
        void UpdateStatusArea(String status);
        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// Raised when the host asks whether the page may close. The answer comes back through
        /// FuncArgs rather than a return value, so a handler must fill it in or the default
        /// applies.
        /// </summary>
        event EventHandler<FuncArgs> CanExitRequested;
        /// <summary>
        /// Like CanExitRequested, the host queries whether a test is active and reads the answer
        /// from FuncArgs. This lets a running test block navigation.
        /// </summary>
        event EventHandler<FuncArgs> TestActiveRequested;
        /// <summary>
        /// Raised from the UI; the presenter handles it by calling its own StartTest.
        /// </summary>
        event EventHandler OnStartTest;
        /// <summary>
        /// Raised from the UI; the presenter handles it by calling its own StopTest.
        /// </summary>
        event EventHandler OnStopTest;
        /// <summary>
        /// The view forwards page life-cycle, model and initialization requests as events. This way
        /// the view never calls the presenter directly, and the presenter's matching methods run
        /// from these handlers.
        /// </summary>
        event EventHandler LoadUIPage;
        /// <summary>
        /// Paired with LoadUIPage; leads to ITestPresenter.Unload.
        /// </summary>
        event EventHandler UnloadUIPage;
        /// <summary>
        /// Carries the model in SetModelArgs; leads to ITestPresenter.SetModel.
        /// </summary>
        event EventHandler<SetModelArgs> SetModel;
        /// <summary>
        /// Carries the Init parameters in InitArgs; leads to ITestPresenter.Init. It should fire
        /// before LoadUIPage.
        /// </summary>
        event EventHandler<InitArgs> Initialize;
        #endregion

        /// <summary>
        /// Takes the section header texts, normally resolved from MessageIDs.StatusHeader and
        /// MessageIDs.MonitorsHeader.
        /// </summary>
        void InitializeUI(string statusHeader, string monitorsHeader);

        /// <summary>
        /// Text resolved from MessageIDs.Title.
        /// </summary>
        void SetTitle(string title);

        /// <summary>
        /// Text resolved from MessageIDs.Subtitle.
        /// </summary>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// The monitor grid (its columns TestConstants.NameColumnIndex, ValueColumnIndex and
        /// UnitsColumnIndex, its first monitor row TestConstants.RoWOfMonitorParamater1): the
        /// headers of its columns, normally MessageIDs.ParameterText, ValueText and UnitText.
        /// </summary>
        void UpdateGridHeader(string parameter, string value, string unit);

        /// <summary>
        /// Makes room for the given number of monitors below the header row.
        /// </summary>
        void SetMonitorGridRowCount(int rowCount);

        /// <summary>
        /// Names a monitor's row (a grid row, from TestConstants.RoWOfMonitorParamater1 on).
        /// </summary>
        void PopulateMonitorGrid(int row, string displayName, string unit);

        /// <summary>
        /// Shows a monitor's value in its row; may be called from any thread.
        /// </summary>
        void UpdateMonitorGridParameterValue(int row, string value);
    }

    /// <summary>
    /// Error codes carried by RunOperationEventArgs when ITestModel raises
    /// ErrorOccurredInOperation. Start is explicitly 0x00, so a default-initialized value reads as
    /// StartOperationFailed, not as "no error". Keep the values fixed if they are stored or
    /// compared numerically.
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>Start operation failed</summary>
        StartOperationFailed = 0x00,
        /// <summary>Read operation failed</summary>
        ReadOperationFailed = 0x01,
    }

    /// <summary>
    /// Operation Input Arguments
    /// </summary>
    enum OperationInputArgument
    {
        /// <summary>
        /// Argument values for a test operation. Start is 0 and Stop is 1. Keep the explicit
        /// values, because the number itself may be what gets sent. Reordering the members must not
        /// change them.
        /// </summary>
        Start = 0,
        Stop = 1
    }

    /// <summary>
    /// Specifies the state of Test.
    /// </summary>  
    public enum TestState
    {
        /// <summary>Tests is in initialization phase</summary>
        Initialize,

        /// <summary>Tests is in pre condition phase</summary>
        Precondition,

        /// <summary>Tests is  running</summary>
        Running,

        /// <summary>Tests is stopped</summary>
        Stopped,

        /// <summary>Operation failed</summary>
        OperationFailed,

        /// <summary>Invalid Application State</summary>
        InvalidAppState,
        /// <summary>
        /// Has no explicit value, so it takes the next ordinal after InvalidAppState. Inserting a
        /// member above it shifts its number and every number after it.
        /// </summary>
        InvalidArgs
    }

    /// <summary>
    /// Specifies the status of Test.
    /// </summary>  
    public enum TestStatus
    {
        /// <summary>
        /// The Not Running
        /// </summary>
        Not_Running = 0x00,
        /// <summary>
        /// The Running
        /// </summary>
        Running = 0x01,
        /// <summary>
        /// The Coolant Temperature Low
        /// </summary>
        Coolant_Temp_Low = 0x02,
        /// <summary>
        /// The Fuel System Fault
        /// </summary>
        Fuel_System_Fault = 0x03,
        /// <summary>
        /// The Clutch Switch
        /// </summary>
        Clutch_Switch = 0x04,
        /// <summary>
        /// The Vehicle Speed High
        /// </summary>
        Vehicle_Speed_High = 0x05,
        /// <summary>
        /// The Aftertreatment
        /// </summary>
        Aftertreatment = 0x06,
        /// <summary>
        /// The Engine Protection
        /// </summary>
        Engine_Protection = 0x07,
        /// <summary>
        /// The Brake_Switch
        /// </summary>
        Brake_Switch = 0x08,
        /// <summary>
        /// The Acceleration Pedal
        /// </summary>
        Acceleration_Pedal = 0x09,
        /// <summary>
        /// The Other Test Running
        /// </summary>
        Other_Test_Running = 0x0F,
        /// <summary>
        /// The PTO Connection
        /// </summary>
        PTO_Connection = 0x11,
        /// <summary>
        /// The Parking Brake
        /// </summary>
        Parking_Brake = 0x12,
        /// <summary>
        /// The Gear Engaged
        /// </summary>
        Gear_Engaged = 0x13,
        /// <summary>
        /// The Engine Brake
        /// </summary>
        Engine_Brake = 0x14,
        /// <summary>
        /// The Test Pass
        /// </summary>
        Test_Pass = 0x15,
        /// <summary>
        /// The Test Fail
        /// </summary>
        Test_Fail = 0x16,
        /// <summary>
        /// The Not_Converged
        /// </summary>
        Not_Converged = 0x1B,
        /// <summary>
        /// The Active_Engage_Starter
        /// </summary>
        Active_Engage_Starter = 0x1D,
        /// <summary>
        /// The Start_Engine_Speed_High
        /// </summary>
        Start_Engine_Speed_High = 0x1E,
        /// <summary>
        /// The Start_Engine_Speed_Low
        /// </summary>
        Start_Engine_Speed_Low = 0x1F,
        /// <summary>
        /// The Active_Engine_Speed_High
        /// </summary>
        Active_Engine_Speed_High = 0x20,
        /// <summary>
        /// The Target_Pressure_Not_Reached
        /// </summary>
        Target_Pressure_Not_Reached = 0x25,
        /// <summary>
        /// The Unknown
        /// </summary>
        Unknown = 0xFF,
    }

    /// <summary>
    /// This enum represents the possible errors encountered during First time start 
    /// and if command is not suppported by ECM
    /// </summary>
    public enum TestError
    {
        /// <summary>
        /// The none
        /// </summary>
        None = 0x00,
        /// <summary>
        /// The failed to read parameter data
        /// </summary>
        FailedToReadParameterData = 48000,
        /// <summary>
        /// The failed to read test status enum
        /// </summary>
        FailedToReadTestStatusEnum = 48001,
        /// <summary>
        /// The stop operation failed
        /// </summary>
        StopOperationFailed = 15047
    }

    /// <summary>
    /// Enum that contains the string table StringId values.
    /// </summary>
    internal enum MessageIDs
    {
        /// <summary>
        /// Test Title
        /// </summary>
        Title = 1675,
        /// <summary>
        /// Test Sub-Title
        /// </summary>
        Subtitle = 1676,
        /// <summary>
        /// Test Instructions
        /// </summary>
        Instructions = 1677,

        /// <summary>
        /// Test Is Not Supported Message
        /// </summary>
        TestNotSupported = 4,

        /// <summary>
        /// Status Header
        /// </summary>
        StatusHeader = 4,

        /// <summary>
        /// Monitors Header
        /// </summary>
        MonitorsHeader = 6,

        /// <summary>
        /// Instructions Header
        /// </summary>
        InstructionsHeader = 5,

        /// <summary>
        /// Show Button Caption
        /// </summary>
        ShowButton = 6,

        /// <summary>
        /// Parameter Label
        /// </summary>
        ParameterText = 9,

        /// <summary>
        /// Value Label
        /// </summary>
        ValueText = 10,

        /// <summary>
        /// Unit Label
        /// </summary>
        UnitText = 11,

        /// <summary>
        /// Active Label
        /// </summary>
        Active = 1679,

        /// <summary>
        /// Inactive Label
        /// </summary>
        Inactive = 1680,

        /// <summary>
        /// Test Status Label
        /// </summary>
        TestStatus3 = 14,

        /// <summary>
        /// Test Status Label
        /// </summary>    
        TestStatus4 = 15,

        /// <summary>
        /// Test Status Label
        /// </summary>
        TestStatus5 = 16,

        /// <summary>
        /// Warning Header
        /// </summary>
        WarningHeader = 31,

        /// <summary>
        /// Stop Test Message
        /// </summary>
        StopTest = 34,

        /// <summary>
        /// Warning Invalid Application State
        /// </summary>
        WarningInvalidApplication = 35,

        /// <summary>
        /// Read Operation Failed
        /// </summary>
        ReadOperationFailed = 36,
        /// <summary>
        /// Date Text
        /// </summary>
        Date = 1068,
        /// <summary>
        /// Time Text
        /// </summary>
        Time = 1059,
        /// <summary>
        /// CSSJobID Text
        /// </summary>
        CSSJobID = 1212,
        /// <summary>
        /// NA_Text
        /// </summary>
        NA_Text = 1213,
        /// <summary>
        /// Test_Status
        /// </summary>
        Test_Status = 1652,
        /// <summary>
        /// Status
        /// </summary>
        MsgId3607_NotRunning = 1680,
        /// <summary>
        /// Status
        /// </summary>
        MsgId3608_Running = 1679,
        /// <summary>
        /// Monitor Text
        /// </summary>
        MsgId3609_Coolant_Temp_Low = 1681,
        /// <summary>
        /// Monitor Text
        /// </summary>
        MsgId3611_Vehicle_Speed_High = 1682,
        /// <summary>
        /// Monitor Text
        /// </summary>
        MsgId3616_Fuel_System_Fault = 1683,
        /// <summary>
        /// Monitor Text
        /// </summary>
        MsgId3610_Aftertreatment = 1684,
        /// <summary>
        /// Monitor Text
        /// </summary>
        MsgId3612_Engine_Protection = 1685,
        /// <summary>
        /// Monitor Text
        /// </summary>
        MsgId3613_Acceleration_Pedal = 1686,
        /// <summary>
        /// Monitor Text
        /// </summary>
        MsgId3615_Brake_Switch = 1687,
        /// <summary>
        /// Monitor Text
        /// </summary>
        MsgId3614_Clutch_Switch = 1688,
        /// <summary>
        /// Monitor Text
        /// </summary>
        MsgId3617_Other_Test_Running = 1689,
        /// <summary>
        /// Monitor Text
        /// </summary>
        MsgId3618_PTO_Connection = 1690,
        /// <summary>
        /// Monitor Text
        /// </summary>
        MsgId3619_Parking_Brake = 1691,
        /// <summary>
        /// Monitor Text
        /// </summary>
        MsgId3620_Gear_Engaged = 1692,
        /// <summary>
        /// Monitor Text
        /// </summary>
        MsgId3621_Engine_Brake = 1693,
        /// <summary>
        /// Monitor Text
        /// </summary>
        MsgId3622_Test_Pass = 1694,
        /// <summary>
        /// Monitor Text
        /// </summary>
        MsgId3623_Test_Fail = 1695,
        /// <summary>
        /// Monitor Text
        /// </summary>
        MsgId3624_Not_Converged = 1696,
        /// <summary>
        /// Monitor Text
        /// </summary>
        MsgId3625_Active_Engage_Starter = 1697,
        /// <summary>
        /// Monitor Text
        /// </summary>
        MsgId3626_Start_Engine_Speed_High = 1698,
        /// <summary>
        /// Monitor Text
        /// </summary>
        MsgId3627_Start_Engine_Speed_Low = 1699,
        /// <summary>
        /// Monitor Text
        /// </summary>
        MsgId3628_Active_Engine_Speed_High = 1700,
        /// <summary>
        /// Monitor Text
        /// </summary>
        MsgId3629_Target_Pressure_Not_Reached = 1701,
        /// <summary>
        /// CSV Header
        /// </summary>
        CSVHeaderLine1 = 1702,
        /// <summary>
        /// CSV Header
        /// </summary>
        CSVHeaderLine2 = 1703,
        /// <summary>
        /// CSV Data
        /// </summary>
        Data1Column1 = 1704,
        /// <summary>
        /// CSV Data
        /// </summary>
        Data2Column2 = 1705,
        /// <summary>
        /// Error message
        /// </summary>
        Invalid_Args = 1706
    }
}
