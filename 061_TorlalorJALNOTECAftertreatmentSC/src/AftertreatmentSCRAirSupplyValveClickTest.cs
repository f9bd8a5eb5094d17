// using Torlalor.ECM.Service; (declared nowhere, unused; declared, it would hide the ECM classes that add-ins name)
using Torlalor.JALNOTEC.CNL.Common;
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Events;
using Torlalor.JALNOTEC.CNL.General;
using Torlalor.JALNOTEC.CNL.Help;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;
using Torlalor.JALNOTEC.ECM.Services;
using Torlalor.JALNOTEC.Kernel.IteUI;
// using Torlalor.Utility.CCL.DiagStatusDescription.Model.ECM; (declared nowhere, unused; declared, it would hide 094's class Utility)
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using static Torlalor.JALNOTEC.AftertreatmentSCRAirSupplyValveClickTestRightBank.TestModel;

namespace Torlalor.JALNOTEC.AftertreatmentSCRAirSupplyValveClickTestRightBank
{
    /// <summary>
    /// Component interface definition.
    /// </summary>
    public interface ITestModel
    {
        /// <summary>
        /// Sets monitor parameters.
        /// </summary>
        void SetMonitorParameters();

        /// <summary>
        /// Loads model.
        /// </summary>
        void Load();

        /// <summary>
        /// Starts test 
        /// </summary>
        /// <returns>TestState</returns>
        TestState StartTest();

        /// <summary>
        /// Stops Test
        /// </summary>
        /// <returns>TestState</returns>
        TestState StopTest();

        #region Events

        /// <summary>
        /// Supported monitor parameters list
        /// </summary>
        List<string> SupportedMonitorParametersList { get; }

        /// <summary>
        /// Gets test status.
        /// </summary>
        TestStatus TestStatus { get; set; }

        /// <summary>
        /// Get Parameter Display Informatoin.
        /// </summary>
        /// <param name="parameterId">Parameter name.</param>
        /// <returns>ParameterDisplayInfo.</returns>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>
        /// Gets the display value of a token.
        /// </summary>
        /// <returns>Returns string value of the token.</returns>
        string GetDisplayValue(string tokenId);


        /// <summary>
        /// Check Test Status.
        /// </summary>
        /// <returns></returns>
        TestStatus CheckTestStatus();

        /// <summary>
        /// Update status labels for test and gets called on timer click.
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// Called when error has occurred.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Called when error has occurred while executing ECM operation.
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// Called Monitor parameter values are updated with the latest value.
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Called when test stopped.
        /// </summary>
        event EventHandler TestStopped;

        #endregion
        /// <summary>
        /// current nav state of test. 
        /// </summary>
        TestState CurrentTestState { get; set; }
        /// <summary>
        /// Takes the click time as a DateTime, not as a duration or a count. Callers pass the
        /// picker's value, and the model decides which part of that value is the click length.
        /// Changing the type also changes ClickTimeSelected and GetInputParameterValue in the
        /// presenter, which work on the same picker.
        /// </summary>
        void SetClickTime(DateTime dtpClicktTime);
    }

    /// <summary>
    /// Presenter interface definition. 
    /// </summary>
    public interface ITestPresenter
    {
        /// <summary>
        /// Start Test.
        /// </summary>
        void StartTest();

        /// <summary>
        /// Stop Test.
        /// </summary>
        void StopTest();

        /// <summary>
        /// Initialize.
        /// </summary>
        /// <param name="regKeyPath">Registry path.</param>
        /// <param name="errorDisplayValue">Error display value.</param>
        /// <param name="kernel">Kernel.</param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// Loads UI Page and updates UI elements.
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Set models.
        /// </summary>
        /// <param name="testModel">Test Model.</param>
        void SetModel(ITestModel testModel);

        /// <summary>
        /// Unload.
        /// </summary>
        void Unload();
        /// <summary>
        /// Takes the Windows Forms DateTimePicker control itself, not its value, so this presenter
        /// contract depends on System.Windows.Forms. Read the value from the control when the call
        /// is made, because the user can change the picker again later.
        /// </summary>
        void ClickTimeSelected(DateTimePicker dtPickerTime);
        /// <summary>
        /// Returns nothing despite its name. Whatever it reads from the picker has to reach the
        /// model, for example through SetClickTime, or be kept in presenter state. Callers get no
        /// value back.
        /// </summary>
        void GetInputParameterValue(DateTimePicker dtPickerTime);
    }

    /// <summary>
    /// Operation Input Argument Type.
    /// </summary>
    internal enum OperationInputArgument
    {
        /// <summary>
        /// Start.
        /// </summary>
        Start,

        /// <summary>
        /// Stop.
        /// </summary>
        Stop
    }

    /// <summary>
    /// Test Error
    /// </summary>
    public enum TestError
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// FailedToReadParameterData
        /// </summary>
        FailedToReadParameterData = 48000,

        /// <summary>
        /// FailedToReadTestStatusEnum
        /// </summary>
        FailedToReadTestStatusEnum = 48001,

        /// <summary>
        /// StopOperationFailed
        /// </summary>
        StopOperationFailed = 15047
    }

    /// <summary>
    /// Test State.
    /// </summary>
    public enum TestState
    {
        /// <summary>
        /// Initialize.
        /// </summary>
        Initialize,

        /// <summary>
        /// Precondition.
        /// </summary>
        Precondition,

        /// <summary>
        /// Running.
        /// </summary>
        Running,

        /// <summary>
        /// Stopped.
        /// </summary>
        Stopped,

        /// <summary>
        /// Failed.
        /// </summary>
        OperationFailed,

        /// <summary>
        /// Invalid App State
        /// </summary>
        InvalidAppState,

        /// <summary>
        /// Invalid Arg
        /// </summary>
        InvalidArg
    }

    /// <summary>
    /// Test Status
    /// </summary>
    public enum TestStatus
    {
        /// <summary>
        /// NotRunning
        /// </summary>
        NotRunning = 0,

        /// <summary>
        /// Running
        /// </summary>
        Running = 1,

        /// <summary>
        /// Initiated
        /// </summary>
        Initiated = 2,

        /// <summary>
        /// EngineRunning
        /// </summary>
        EngineRunning = 3,

        /// <summary>
        /// ActiveFault
        /// </summary>
        ActiveFault = 4,

        /// <summary>
        /// PrimingState
        /// </summary>
        PrimingState = 13,

        /// <summary>
        /// DosingState
        /// </summary>
        DosingState = 14,

        /// <summary>
        /// PurgingState
        /// </summary>
        PurgingState = 15,

        /// <summary>
        /// Unkown
        /// </summary>
        Unknown = 0xff
    }

    /// <summary>
    /// Operation ErrorType.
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
        ReadOperationFailed,
    }

    /// <summary>
    /// Component interface definition.
    /// </summary>
    public interface ITestView
    {
        /// <summary>
        /// Update status label.
        /// </summary>
        /// <param name="status">string value.</param>
        void UpdateStatusArea(string status);

        /// <summary>
        /// Initializes UI.
        /// </summary>
        /// <param name="statusHeader">Status header label.</param>
        /// <param name="monitorsHeader">Monitors header label.</param>
        /// <param name="inputGroupBoxHeader">Input Parameter header label.</param>
        void InitializeUI(string statusHeader, string monitorsHeader,string inputGroupBoxHeader);

        /// <summary>
        /// Set title.
        /// </summary>
        /// <param name="title">string value.</param>
        void SetTitle(string title);

        /// <summary>
        /// Set subtitle.
        /// </summary>
        /// <param name="subTitle">string value.</param>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// Update Start DataSpy Button ToolTip.
        /// </summary>
        /// <param name="toolTipMessage">string value.</param>
        void UpdateToolTip(string toolTipMessage);

        #region Events

        /// <summary>
        /// Raised when user wish to exit the module.
        /// </summary>
        event EventHandler<FuncArgs> CanExitRequested;

        /// <summary>
        /// Raised when user wishes to whether test is active or not.
        /// </summary>
        event EventHandler<FuncArgs> TestActiveRequested;

        /// <summary>
        /// Raised when user click on Start Test button.
        /// </summary>
        event EventHandler OnStartTest;

        /// <summary>
        /// Raised when user click on Stop Test button.
        /// </summary>
        event EventHandler OnStopTest;

        /// <summary>
        /// Called when the user wants to load UI pages.
        /// </summary>
        event EventHandler LoadUIPage;

        /// <summary>
        /// Called when the user wants to unload UI pages.
        /// </summary>
        event EventHandler UnloadUIPage;

        /// <summary>
        /// Called when the user wants to validate user input values.
        /// </summary>
        event EventHandler<SetModelArgs> SetModel;


        /// <summary>
        /// Called when the user wants to initialize.
        /// </summary>
        event EventHandler<InitArgs> Initialize;
        #endregion
        /// <summary>
        /// Set Input Parameter.
        /// </summary>
        void SetInputParameterName(string name);
        /// <summary>
        /// Takes no argument, so the value shown must come from state the view already holds.
        /// SetInputParameterName sets only the label and does not supply the value.
        /// </summary>
        void SetInputParameterValue();

        /// <summary>
        /// Enable or disable input Parameter.
        /// </summary>
        void EnableInputParameter(bool isEnable);
        /// <summary>
        /// Set monitor grid details and row count.
        /// </summary>
        void SetMonitorGridRowCount(int rowCount);
        /// <summary>
        /// Update Grid Header Labels.
        /// </summary>        
        void UpdateGridHeader(string parameter, string value,string unit);
        /// <summary>
        /// Grids all Device events parameters.
        /// </summary>
        void PopulateMonitorGrid(int row, string displayName, string unit);
        /// <summary>
        /// Update parameter values 
        /// </summary>
        void UpdateMonitorGridParameterValue(int row, string value);
        /// <summary>
        /// Takes an int, while the model is given a DateTime through SetClickTime. The unit of this
        /// number is not fixed by the contract, so the presenter and the view must agree on it.
        /// </summary>
        void UpdateClickTime(int clicktTime);
        /// <summary>
        /// Pair each call with a later DisposeToolTip, for example on load and on unload, so a
        /// tooltip is not created twice or left alive after the page is gone. UpdateToolTip relies
        /// on the tooltip created here.
        /// </summary>
        void InitToolTip();
        /// <summary>
        /// Call this only after InitToolTip. Once it has run, UpdateToolTip needs a fresh
        /// InitToolTip before it can show anything.
        /// </summary>
        void DisposeToolTip();
    }

    /// <summary>
    /// Resource string enumeration.
    /// </summary>
    enum MessageIDs
    {
        /// <summary>
        /// Resource ID for test title.
        /// </summary>
        Title = 977,

        /// <summary>
        /// Test subtitle.
        /// </summary>
        Subtitle = 978,

        /// <summary>
        /// Instructions.
        /// </summary>
        Instructions = 979,

        /// <summary>
        /// Running text.
        /// </summary>
        Running = 980,

        /// <summary>
        /// Not running text.
        /// </summary>
        NotRunning = 981,

        /// <summary>
        /// Active Fault Text.
        /// </summary>
        ActiveFault = 982,

        /// <summary>
        /// Engine Running Text.
        /// </summary>
        EngineRunning = 983,

        /// <summary>
        /// Priming State Text.
        /// </summary>
        PrimingState = 984,

        /// <summary>
        /// Dosing State Text.
        /// </summary>
        DosingState = 985,

        /// <summary>
        /// Purging State
        /// </summary>
        PurgingState = 986,

        /// <summary>
        /// Invalid argument.
        /// </summary>
        INVALID_ARG = 987,

        /// <summary>
        /// Initiated State Text.
        /// </summary>
        Initiated = 988,

        /// <summary>
        /// Status Header State Text.
        /// </summary>
        StatusHeader = 989,

        /// <summary>
        /// Instructions Header Text.
        /// </summary>
        InstructionsHeader = 990,

        /// <summary>
        /// Show Button on Instructions text.
        /// </summary>
        ShowButtonOnInstructions = 991,

        /// <summary>
        /// Monitors header Text.
        /// </summary>
        MonitorsHeader = 992,

        /// <summary>
        /// Input Parameter Header
        /// </summary>
        InputHeader = 993,

        /// <summary>
        /// Input Parameter Name
        /// </summary>
        ParameterText = 994,

        /// <summary>
        /// Input Paramater Value
        /// </summary>
        ValueText = 995,

        /// <summary>
        /// Input Parameter Unit
        /// </summary>
        UnitText = 996,

        /// <summary>
        /// tool Tip
        /// </summary>
        ToolTip = 998,

        /// <summary>
        /// Process Fail
        /// </summary>
        ReadOperationFailed = 999
        

    }
}
