/*
 * Declares the shared vocabulary and contracts for a diesel particulate filter restriction test:
 * error codes, filter conditions, test lifecycle states, numeric test status codes, and keys for
 * localized strings. It also defines model, presenter and view interfaces. The view exposes user
 * actions as events, the presenter exposes matching methods, and the model returns states from
 * StartTest and StopTest and reports status, monitor and error changes through events.
 */
#pragma warning disable 
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.Help;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.Localization;
namespace Torlalor.INSITE.AftertreatmentDPFRestrictionTest
{
    /// <summary>
    /// None is zero, so an uninitialized value of this type reads as no error. The real codes run
    /// consecutively from 51000.
    /// </summary>
    public enum AftertreatmentDPFRestrictionTestError
    {
        None = 0,
        FailedToReadParameterData = 51000,
        NotEnoughSpace = 51001,
        InsufficientPriviledge = 51002,
        FailedToSaveTestData = 51003
    }
    public enum AftertreatmentDPFRestrictionTestFilterCondition
    {
        BeforeCleaning,
        AfterCleaning
    }
    public enum AftertreatmentDPFRestrictionTestState
    {
        Initialize,
        Running,
        Stopped,
        OperationFailed
    }
    /// <summary>
    /// Values are explicit and not contiguous, with gaps such as 3, 6 and 7. Casting an integer
    /// with no listed member, for example 3, yields an unnamed value rather than Unknown, so
    /// callers must handle that case themselves.
    /// </summary>
    public enum AftertreatmentDPFRestrictionTestStatus
    {
        INACTIVE = 0,
        ACTIVE = 1,
        COOLANT_TEMP_LOW_PROHIBITED = 2,
        CLUTCH_SWITCH_PROHIBITED = 4,
        VEHICLE_SPEED_HIGH_PROHIBITED = 5,
        BRAKE_SWITCH_PROHIBITED = 8,
        ACCELERATION_PEDAL_PROHIBITED = 9,
        ENGINE_SPEED_LOW_ABORTED = 13,
        OTHER_TEST_RUNNING_PROHIBITED = 15,
        ENGINE_SPEED_HIGH_ABORTED = 16,
        PTO_CONNECTION_PROHIBITED = 17,
        PARKING_BRAKE_PROHIBITED = 18,
        GEAR_ENGAGED_PROHIBITED = 19,
        TEST_PASS = 21,
        TEST_FAIL = 22,
        NO_REGEN_PERFORMED = 23,
        COOLANT_TEMP_LOW_ABORT = 24,
        /// <summary>
        /// These two names carry a leading underscore that the matching string keys lack. Code that
        /// pairs status and string members by name has to account for this.
        /// </summary>
        _AFTERTREATMENT_PROHIBITED = 25,
        _ENGINEPROTECTION_PROHIBITED = 26,
        EXHAUST_FLOW_LOW = 27,
        EXHAUST_FLOW_NOT_VALID = 29,
        TOTAL_TEST_TIME_EXCEEDED = 30,
        ENGINE_BRAKES_NOT_ENGAGED = 50,
        UnknownInvalidArguments = 51,
        Unknown = 52,
    }
    /// <summary>
    /// Members take implicit values counted from zero, running up to InvalidArg at 37. They do not
    /// line up numerically with the status enum, where TEST_PASS is 21 here but 33 in this enum.
    /// Converting between the two therefore cannot be done by casting the integer.
    /// </summary>
    public enum AftertreatmentDPFRestrictionTestString
    {
        None,
        Title,
        Subtitle,
        Instructions,
        InstructionsHeader,
        ShowButton,
        MonitorsHeader,
        MonitorHeaderCol1,
        MonitorHeaderCol2,
        MonitorHeaderCol3,
        StatusHeader,
        DieselParticulateFilterHeader,
        DPFBeforeCleaning,
        DPFAfterCleaning,
        INACTIVE,
        ACTIVE,
        VEHICLE_SPEED_HIGH_PROHIBITED,
        CLUTCH_SWITCH_PROHIBITED,
        BRAKE_SWITCH_PROHIBITED,
        ACCELERATION_PEDAL_PROHIBITED,
        COOLANT_TEMP_LOW_PROHIBITED,
        ENGINEPROTECTION_PROHIBITED,
        AFTERTREATMENT_PROHIBITED,
        ENGINE_SPEED_LOW_ABORTED,
        OTHER_TEST_RUNNING_PROHIBITED,
        ENGINE_SPEED_HIGH_ABORTED,
        PTO_CONNECTION_PROHIBITED,
        PARKING_BRAKE_PROHIBITED,
        GEAR_ENGAGED_PROHIBITED,
        COOLANT_TEMP_LOW_ABORT,
        EXHAUST_FLOW_LOW,
        EXHAUST_FLOW_NOT_VALID,
        NO_REGEN_PERFORMED,
        TEST_PASS,
        TEST_FAIL,
        TOTAL_TEST_TIME_EXCEEDED,
        TestStatusNotRecognized,
        InvalidArg,
        /// <summary>
        /// Pinned to 41, so 38 to 40 stay unused and the members after it continue from 42, ending
        /// with ENGINE_BRAKES_NOT_ENGAGED at 51. Adding four or more members above this line would
        /// push InvalidArg onto 41 and give two members the same value.
        /// </summary>
        WarningMessage = 41,
        headerInfoECMInformation,
        headerInfoECMCode,
        headerInfoEngineHours,
        headerInfoEngineSerialNumber,
        headerInfoEngineDistance,
        headerTestCondition,
        headerFilterCondition,
        HeaderTestStatus,
        headerDPFLog,
        ENGINE_BRAKES_NOT_ENGAGED
    }
    /// <summary>
    /// Start and stop return the resulting state instead of throwing. Failures reach callers
    /// through ErrorOccurred and ErrorOccurredInOperation.
    /// </summary>
    public interface IAftertreatmentDPFRestrictionTestModel
    {
        AftertreatmentDPFRestrictionTestState StartTest();
        AftertreatmentDPFRestrictionTestState StopTest();
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);
        AftertreatmentDPFRestrictionTestState GetCurrentTestState();
        bool IsSimulatorConnection();
        void AbortSilmulatorThread();
        string GetDisplayValue(string tokenId);
        void SetFilterCondition(string cmbFilterCondition);
        AftertreatmentDPFRestrictionTestOutputFileData GetExternalFileData();
        AftertreatmentDPFRestrictionTestStatus GetTestStatus();
        event EventHandler<TestStatusUpdatedEventArgs> AftertreatmentDPFRestrictionTestStatusUpdated;
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
        event EventHandler TestStopped;
        void SetMonitorParameters();
        List<string> SupportedMonitorParametersList { get; }
    }
    public interface IAftertreatmentDPFRestrictionTestPresenter
    {
        void StartTest();
        void StopTest();
        /// <summary>
        /// The error display and kernel are typed as Object here, while the view's OnInit passes an
        /// IErrorDisplay.
        /// </summary>
        void Init(string regKeyPath, Object errorDisplayValue, Object kernel);
        void LoadUIPage();
        void SetModel(IAftertreatmentDPFRestrictionTestModel testModel);
        void Unload();
        void ShownUIPage();
        void FilterConditionSelected(ComboBox cmbBoxFilterCondition);
    }
    public interface IAftertreatmentDPFRestrictionTestView
    {
        void UpdateStatusArea(String status);
        void InitializeUI(String statusHeader, String monitorsHeader, String monitorParameterNameHeader, String monitorParameterValueHeader, String monitorParameterUnitHeader, String cmbBoxDesc, String cmbBoxFilterCondition1, String cmbBoxFilterCondition2);
        void SetTitle(String title);
        void SetSubtitle(String subTitle);
        DialogResult DisplayWarningMessage(string startWarning, string warningHeader);
        void PopulateMonitorGrid(int row, String displayName, String unit);
        void UpdateMonitorGridParameterValue(int row, String value);
        void EnableFilterCondition();
        void DisableFilterCondition();
        void EnableProgressBar();
        void DisableProgressBar();
        void SetMonitorGridRowCount(int rowCount);
        /// <summary>
        /// Both are Func events. If several handlers subscribe, invoking the event returns only the
        /// last handler's result.
        /// </summary>
        event Func<bool> ExecuteCallbackForCanExitTest;
        event Func<bool> ExecuteCallbackForIsTestActive;
        event Action OnStartTest;
        event Action OnStopTest;
        event Action LoadUIPage;
        event Action Unload;
        event Action<IAftertreatmentDPFRestrictionTestModel> SetModel;
        event Action<String, IErrorDisplay, Object> OnInit;
    }
    /// <summary>
    /// Internal, so it is visible only inside this assembly. Its two members mirror the two failure
    /// kinds in RunOperationEventError below.
    /// </summary>
    internal enum OperationInputArgument
    {
        Start,
        Stop
    }
    public enum RunOperationEventError
    {
        StartOperationFailed,
        StopOperationFailed
    }
}
