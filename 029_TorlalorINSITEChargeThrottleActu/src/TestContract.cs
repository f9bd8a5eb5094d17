/*
 * Defines the shared contract for a test screen split into a model, a presenter and a view, plus
 * the enums that carry test status, state, errors and message identifiers between them. The view
 * raises events whose shapes mirror the presenter's methods: OnStartTest and StartTest,
 * LoadUIPage, SetModel and Initialize. The presenter receives an ITestModel through SetModel. That
 * model reports progress both through return values and through its events.
 */
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.MessageLogger;
using System;
using System.Collections.Generic;


namespace Torlalor.INSITE.ChargeThrottleActuatorTest
{
    /// <summary>
    /// The values are explicit and not contiguous, so casting a raw number that matches none of
    /// them yields an unnamed enum value rather than Unknown.
    /// </summary>
    public enum TestStatus
    {
        Inactive = 0x00,
        /// <summary>
        /// Test is running. 
        /// </summary>
        Active = 0x01,
        Passed = 0x15,
        Failed = 0x16,        
        EngineSpeedDetected = 0x6,
        FaultConditionsDetected = 0xA,        
        Unknown = 0xFF,
    }

    public enum TestError
    {
        None= 0x00,
        /// <summary>
        /// This shares 0xbb80 with MessageIDs.ReadOperationFailed, so a cast between the two enums
        /// maps this error onto that message.
        /// </summary>
        FailedToReadParameterData = 0xbb80,
        FailedToReadTestStatusEnum = 0xbb81,
        StopOperationFailed = 0x3AC7,
    }

    /// <summary>
    /// StartTest and StopTest both return this type, so a single value reports either the phase
    /// reached or the kind of failure.
    /// </summary>
    public enum TestState
    {
        Initialize = 0x00,
        Precondition = 0x01,
        Running = 0x02,
        Stopped = 0x03,
        OperationFailed = 04,
        InvalidAppState = 0x5,
        InvalidArgument = 0x6,
    }
    
    public interface ITestModel
    {
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
        event EventHandler TestStopped;
        /// <summary>
        /// The status is settable here and is also readable through GetTestStatus.
        /// </summary>
        TestStatus TestStatus { get; set; }
        List<string> SupportedMonitorParametersList { get; }
        TestState CurrentTestState { get; set; }
        void Load();
        TestState StartTest();
        TestState StopTest();
        string GetTestStatusDisplayValue();
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);
        bool IsBatteryConservationEnabled();
        TestStatus GetTestStatus();
    }

    public interface ITestPresenter
    {        
        void StartTest();
        void StopTest();
        void Init(string regKeyPath, object errorDisplayValue, object kernel);
        void LoadUIPage();
        void SetModel(ITestModel testModel);
        void Unload();
    }

    public interface ITestView
    {
        /// <summary>
        /// Invoking a Func&lt;bool&gt; event with several subscribers returns only the last
        /// handler's result.
        /// </summary>
        event Func<bool> CanExitRequested;
        event Func<bool> TestActiveRequested;
        event Action OnStartTest;
        event Action OnStopTest;
        event Action LoadUIPage;
        event Action UnloadUIPage;
        event Action<ITestModel> SetModel;
        /// <summary>
        /// This event carries an IErrorDisplay, while ITestPresenter.Init takes its second argument
        /// as a plain object.
        /// </summary>
        event Action<string, IErrorDisplay, object> Initialize;

        void SetMonitorGridRowCount(int rowCount);
        void UpdateStatusArea(string status);
        void UpdateGridHeader(string parameter, string value, string unit);
        void DisplayPopup(string message, string title);
        void InitializeUI(string statusHeader, string monitorsHeader);
        void SetTitle(string title);
        void SetSubtitle(string subTitle);
        void PopulateMonitorGrid(int row, string displayName, string unit);
        void UpdateMonitorGridParameterValue(int row, string value);
    }

    /// <summary>
    /// Start is 0 and Stop is 1.
    /// </summary>
    internal enum OperationInputArgument
    {
        Start = 0,
        Stop = 1
    }
    /// <summary>
    /// The values are backed by int and are not in numeric order.
    /// </summary>
    internal enum MessageIDs : int
    {
        Title = 410,
        Subtitle = 411,
        Instructions = 412,
        StatusHeader = 4,
        MonitorsHeader = 421,
        InstructionsHeader = 397,
        ShowButton = 6,
        ParameterText = 422,
        ValueText=423,
        UnitText=424,
        Active=413,
        Inactive=414,
        EngineSpeedDetected=415,
        FaultConditionsDetected=418,
        InvalidArgument=420,
        WarningInvalidApplication=417,
        ReadOperationFailed=0xbb80,
        TestPassed=416,
        TestFailed=419,
        BatteryConservationEnable=427,
        BatteryConservationDisable=428
    }
    public enum RunOperationEventError
    {
        StartOperationFailed = 0,
        ReadOperationFailed=1
    }
}
