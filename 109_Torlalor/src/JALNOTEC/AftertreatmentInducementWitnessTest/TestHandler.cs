/*
 * Declares the shared contracts for a view, presenter and model trio that runs and monitors a test
 * screen, plus the enums they exchange: error codes, test states, test statuses, message
 * identifiers and operation arguments. The view raises events for start, stop, page load and
 * unload, model assignment and initialization, and offers methods to fill the status area, the
 * monitor grid and the input controls. The model returns a TestState from its precondition, start
 * and stop calls and reports status changes, errors, monitor updates and stopping through its
 * events.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Events;
using Torlalor.JALNOTEC.MessageLogger;
using C1.Win.C1FlexGrid;

namespace Torlalor.JALNOTEC.AftertreatmentInducementWitnessTest
{
    public enum TestError
    {
        None = 0,
        /// <summary>
        /// The leading term is zero, so each code equals its offset alone: this one is 48000 and
        /// the next is 48001.
        /// </summary>
        FailedToReadParameterData = 0 * 1000 + 48000,
        FailedToReadTestStatusEnum = 0 * 1000 + 48001,
        /// <summary>
        /// Only this value carries an ErrorResource attribute, binding it to the message ID
        /// "StopOperationFailed"; its number is 15047.
        /// </summary>
        [ErrorResource(MessageID = "StopOperationFailed")]
        StopOperationFailed = 0 * 1000 + 15047
    };

    /// <summary>
    /// Initialize is 0 and the rest follow in order, so Precondition is 1 and InvalidArg is 6.
    /// </summary>
    public enum TestState
    {
        Initialize = 0,
        Precondition,
        Running,
        Stopped,
        OperationFailed,
        InvalidAppState,
        InvalidArg
    };

    /// <summary>
    /// Inactive through NoEngineSpeed run from 0 to 7, while Unknown is fixed at 255 so it stays
    /// clear of that sequence.
    /// </summary>
    public enum TestStatus
    {
        Inactive = 0,
        MostSevereResponse,
        ModerateSevereResponse,
        LeastSevereResponse,
        CriticalResponse,
        ECMFaults,
        TimerExpired,
        NoEngineSpeed,
        Unknown = 255
    };

    /// <summary>
    /// Numbering starts at 1 and shares names with TestStatus but not values: MostSevereResponse is
    /// 13 here and 1 in TestStatus, so a numeric cast between the two enums would not match names.
    /// </summary>
    enum MessageIDs
    {
        Title = 1,
        Subtitle,
        Instructions,
        StatusHeader,
        MonitorsHeader,
        InstructionsHeader,
        ShowButton,
        Inactive,
        TimerExpired,
        NoEngineSpeed,
        LeastSevereResponse,
        ModerateSevereResponse,
        MostSevereResponse,
        CriticalResponse,
        ECMFaults,
        InvalidApplicationState,
        InvalidArg,
        AITManualMode,
        AITFullMode,
        ReadOperationFailed,
        ToolTip,
        InputsHeader,
        TestMode,
        TestTime,
        InducementType,
        InducementSeverity,
        MonitorsColumnName,
        MonitorsColumnValue,
        MonitorsColumnUnits
    };

    public interface ITestView
    {
        void UpdateStatusArea(string status);

        /// <summary>
        /// Every parameter but one is a string, so callers must keep this exact order; swapping two
        /// labels still compiles.
        /// </summary>
        void InitializeUI( string statusHeader,
                           string monitorsHeader,
                           string cmbBoxTestMode1,
                           string cmbBoxTestMode2,
                           List<string> inducementTypes,
                           string inputsHeader,
                           string inputTestMode,
                           string inputTestTime,
                           string inputInducementType,
                           string inputInducementSeverity,
                           string monitorsColumnName,
                           string monitorsColumnValue,
                           string monitorsColumnUnits );
        void SetTitle( string title );
        void SetSubtitle(string subTitle);
        /// <summary>
        /// Rows are addressed by the same integer index that UpdateMonitorGridParameterValue uses
        /// for later value changes.
        /// </summary>
        void PopulateMonitorGrid(int row, string displayName, string unit);
        void UpdateMonitorGridParameterValue(int row, string value);
        /// <summary>
        /// These events return bool, so with several handlers attached the invocation yields only
        /// the last handler's result.
        /// </summary>
        event System.Func<bool> CanExitRequested;
        event System.Func<bool> TestActiveRequested;
        event System.Action OnStartTest;
        event System.Action OnStopTest;
        event System.Action LoadUIPage;
        event System.Action UnloadUIPage;
        event System.Action<ITestModel> SetModel;
        event System.Action<string, IErrorDisplay, object> Initialize;
        void SetMonitorGridRowCount(int rowCount);
        void EnableTestMode();
        void DisableTestMode();
        void EnableTestTime();
        void DisableTestTime();
        void EnableInducementType();
		void DisableInducementType();
		void EnableInducementSeverity();
		void DisableInducementSeverity();
		void TestModeStartEnableCondition();
		void EnableInputParameteres();
		void DisableInputParameteres();
		void InitializeSeverities(List<string> severities);
		void UpdateToolTip(string toolTipMessage);
	}

    public interface ITestPresenter
    {
        void StartTest();
        void StopTest();
        /// <summary>
        /// The error display arrives here as object, while the view's Initialize event passes it as
        /// IErrorDisplay.
        /// </summary>
        void Init( string regKeyPath, object errorDisplayValue, object kernel );
        void LoadUIPage();
        void SetModel( ITestModel testModel );
        void Unload();
		/// <summary>
		/// These handlers receive the WinForms controls themselves rather than the selected values.
		/// </summary>
		void TestModeSelected(ComboBox cmbBoxTestMode);
		void TestTimeSelected(DateTimePicker dtPickerTestTime);
		void InducementTypeSelected(ComboBox cmbBoxInducementType);
		void InducementSeveritySelected(ComboBox cmbBoxInducementSeverity);
		void EnableStartButton();
		void DisableStartButton();
	}

    public interface ITestModel
    {
        TestState CheckPrecondition();

        TestState StartTest();

        TestState StopTest();

        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        string GetDisplayValue(string tokenId);

        TestStatus CheckTestStatus();

        event System.EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;
        event System.EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        event System.EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
        event System.EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
        event System.EventHandler TestStopped;
        List<string> SupportedMonitorParametersList { get; }
		TestStatus TestStatus
        {
            get; set;
        }

        TestState CurrentTestState { get; set; }

		void SetTestMode(string cmbTestMode);
		void SetTestTime(System.DateTime dtpTestTime);
		void SetInducementType(string cmbInducementType);
		/// <summary>
		/// Severity is passed as an int, unlike the other inputs; SeverityValues turns such an int
		/// into its string form.
		/// </summary>
		void SetInducementSeverity(int cmbInducementSeverity);

        /// <summary>
        /// Maps an integer key to a dictionary of string keys, each holding a list of integers.
        /// </summary>
        Dictionary<int, System.Collections.Generic.Dictionary<string,System.Collections.Generic.List<int>>> ReadParameterLogArray();

        string SeverityValues(int severityEnumValue);

		int ReadMaxTestTime();
	}

    /// <summary>
    /// StartOperationFailed is 0 and ReadOperationFailed is 1.
    /// </summary>
    public enum RunOperationEventError
    {
        StartOperationFailed = 0,
        ReadOperationFailed
    };

    /// <summary>
    /// Start is 0 and Stop is 1.
    /// </summary>
    enum OperationInputArgument
    {
        Start = 0,
        Stop
    };
}
