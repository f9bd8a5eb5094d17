using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.MessageLogger;
using ADDINFACTORYAPILib;
using Torlalor.INSITE.CNL.CSSHelperComponent;

namespace Torlalor.INSITE.AftertreatmentSCRPerformanceTest
{
	/// <summary>
	/// Interface for the Controller layer.
	/// </summary>
	public interface IAftertreatmentSCRPerformanceTestController
	{
		/// <summary>
		/// Starts the test.
		/// </summary>
		void StartTest();

		/// <summary>
		/// Stops the test.
		/// </summary>
		void StopTest();

		/// <summary>
		/// Initializes the specified registry key path.
		/// </summary>
		void Init(string regKeyPath, object errorDisplayValue, object kernel);

		/// <summary>
		/// Loads the UI page.
		/// </summary>
		void LoadUIPage();

		/// <summary>
		/// Sets the model.
		/// </summary>
		void SetModel(IAftertreatmentSCRPerformanceTestModel testModel);

		/// <summary>
		/// Unloads this instance.
		/// </summary>
		void Unload();
	}

	/// <summary>
	/// Interface for the Model layer.
	/// </summary>
	public interface IAftertreatmentSCRPerformanceTestModel
	{
		/// <summary>
		/// Determines whether test is supported.
		/// </summary>
		/// <returns>Returns SCRPerformanceTestSupport enum value.</returns>
		SCRPerformanceTestSupport IsTestSupported();

		/// <summary>
		/// Runs the PreCondition readouts.
		/// </summary>
		SCRPerformanceTestState CheckPrecondition();

		/// <summary>
		/// Starts the test SCR performance.
		/// </summary>
		SCRPerformanceTestState StartTest();

		/// <summary>
		/// Stops the test SCR performance.
		/// </summary>
		SCRPerformanceTestState StopTest();

		/// <summary>
		/// Gets the parameter display information.
		/// </summary>
		/// <param name="parameterId">The parameter id.</param>
		/// <returns></returns>
		ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

		/// <summary>
		/// Gets the state of the current test.
		/// </summary>
		/// <returns></returns>
		SCRPerformanceTestState GetCurrentTestState();

		/// <summary>
		/// Determines whether [is simulator connection].
		/// </summary>
		/// <returns></returns>
		bool IsSimulatorConnection();

		/// <summary>
		/// Determines whether TIS SCRPerformanceTest ID supported or not.
		/// </summary>
		/// <param name="lTisId">The TIS ID.</param>
		/// <returns>Returns True if Test ID supported. Returns False if Test ID not supported and disables the test.</returns>
		bool IsTISSupported(int lTisId);

		/// <summary>
		/// Determines whether Signal value can be read or not.
		/// </summary>
		/// <param name="parameterId">The Parameter ID.</param>
		/// <returns>Returns True if parameter is readable. Returns False if parameter is blockable and disables the signals.</returns>
		bool IsReadBlocked(int parameterId);

		/// <summary>
		/// Aborts the silmulator thread.
		/// </summary>
		void AbortSilmulatorThread();

		/// <summary>
		/// Gets the display value.
		/// </summary>
		/// <param name="tokenId">The token id.</param>
		/// <returns></returns>
		string GetDisplayValue(string tokenId);

		/// <summary>
		/// To update the test status
		/// </summary>
		event EventHandler<TestStatusUpdatedEventArgs> SCRPerformanceTestStatusUpdated;

		/// <summary>
		/// To update the NOx test status
		/// </summary>
		event EventHandler<NOxTestStatusUpdatedEventArgs> SCRNOxTestStatusUpdated;
		
		/// <summary>
		/// To update the In - NOx test status
		/// </summary>
		event EventHandler<NOxInTestStatusUpdatedEventArgs> SCRNOxInTestStatusUpdated;

		/// <summary>
		/// To update the Catalyst test status
		/// </summary>
		event EventHandler<CatalystTestStatusUpdatedEventArgs> SCRCatalystTestStatusUpdated;

		/// <summary>
		/// To indicate when an operational error occurred
		/// </summary>
		event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
		
		/// <summary>
		/// RunOperationEventErrorHandler
		/// </summary>
		event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

		/// <summary>
		/// To indicate a monitor value has been updated.
		/// </summary>
		event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
	
		/// <summary>
		/// To indicate that the test has completed or stopped
		/// </summary>
		event EventHandler TestStopped;
	}

	/// <summary>
	/// Interface for the View layer.
	/// </summary>
    public interface IAftertreatmentSCRPerformanceTestView
    {
		/// <summary>
		/// Updates the status area.
		/// </summary>
		void UpdateStatusArea(string status);

		/// <summary>
		/// Initializes the UI task.
		/// </summary>
		/// <param name="statusHeader">Label for Test Status summary group.</param>
		/// <param name="monitorsHeader">Label for Monitor readouts group.</param>
		void InitializeUI(string statusHeader, string monitorsHeader);
		
		/// <summary>
		/// Sets the title.
		/// </summary>
		void SetTitle(string title);

		/// <summary>
		/// Sets the subtitle.
		/// </summary> 
		void SetSubtitle(string subTitle);

		/// <summary>
		/// Displays the caution message.
		/// </summary> 
		void DisplayCautionMessage(string cautionMessage, string cautionMessageHeader);

		/// <summary>
		/// Displays the warning message.
		/// </summary> 
		DialogResult DisplayWarningMessage(string startWarning, string warningHeader);

		/// <summary>
		/// Populates the monitor grid.
		/// </summary>
		void PopulateMonitorGrid(int row, string displayName, string unit);

		/// <summary>
		/// Updates the monitor grid parameter value.
		/// </summary>
		void UpdateMonitorGridParameterValue(int row, string value);

		/// <summary>
		/// Executes the callback for can exit test
		/// </summary>
		event Func<bool> ExecuteCallbackForCanExitTest;

		/// <summary>
		/// Executes the callback for is test active event. 
		/// </summary>
		event Func<bool> ExecuteCallbackForIsTestActive;

		/// <summary>
		/// Occurs when [on start test].
		/// </summary>
		event Action OnStartTest;

		/// <summary>
		/// Occurs when [on stop test].
		/// </summary>
		event Action OnStopTest;

		/// <summary>
		/// Occurs when [load UI page].
		/// </summary>
        event Action LoadUIPage;

		/// <summary>
		/// Occurs when [unload].
		/// </summary>
		event Action Unload;

		/// <summary>
		/// Occurs when [set model].
		/// </summary>
		event Action<IAftertreatmentSCRPerformanceTestModel> SetModel;

		/// <summary>
		/// Occurs when [on init].
		/// </summary>
		event Action<string, IErrorDisplay, object> OnInit;

		/// <summary>
		/// Sets the grid header.
		/// </summary>
		void SetGridHeader(string Name, string Value, string Unit);
    }

	/// <summary>
	/// NOxInTestStatus
	/// </summary>
	public enum NOxInTestStatus
	{
		/// <summary>
		/// The members take 0 to 5 by position. Reordering or inserting one changes the numbers
		/// that existing values compare against. Unknown is pinned at 0xFF (255), outside that run.
		/// </summary>
		_SCR_COMPLETE_FAIL,
		_SCR_COMPLETE_PASS,
		_SCR_NO_VALUE,
		_SCR_ACTIVE,
		_SCR_ABORT,
		_SCR_NOT_SUPPORTED,
		Unknown = 0xFF
	}

	/// <summary>
	/// NOxOutTestStatus
	/// </summary>
    public enum NOxOutTestStatus
	{
		/// <summary>
		/// BAD is 0 and GOOD is 1 here, the reverse of the NOxStatus string order.
		/// </summary>
		BAD,
		GOOD,		
		NOT_AVAILABLE,
		SCR_ACTIVE,
		SCR_ABORT,
		SCR_NOT_SUPPORTED,
		Unknown = 0xFF
	}

	/// <summary>
	/// OperationInputArgument
	/// </summary>
	internal enum OperationInputArgument
	{
		/// <summary>
		/// Start is 0 and Stop is 1 by position.
		/// </summary>
		Start,
		Stop
	}

	/// <summary>
	/// RunOperationEventError
	/// </summary>
	public enum RunOperationEventError
	{
		StartOperationFailed,
		StopOperationFailed
	}

	/// <summary>
	/// SCRCatalystPerforamnceStatus
	/// </summary>
    public enum SCRCatalystPerforamnceStatus
	{
		/// <summary>
		/// The numbering matches NOxOutTestStatus member for member, from BAD (0) to
		/// SCR_NOT_SUPPORTED (5), with Unknown at 255.
		/// </summary>
		BAD,
		GOOD,		
		NOT_AVAILABLE,
		SCR_ACTIVE,
		SCR_ABORT,
		SCR_NOT_SUPPORTED,
		Unknown = 0xFF
	}

	/// <summary>
	/// SCRPerformanceTestError
	/// </summary>
	public enum SCRPerformanceTestError
	{
		None = 0,
		/// <summary>
		/// FailedToReadParameterData is pinned at 48000, so FailedToReadTestStatusEnum becomes
		/// 48001. None stays 0 for the no-error case.
		/// </summary>
		FailedToReadParameterData = 48000,
		FailedToReadTestStatusEnum,
	}

	/// <summary>
	/// SCRPerformanceTestState
	/// </summary>
	public enum SCRPerformanceTestState
	{
		/// <summary>
		/// Initialize is 0, so it is also the value of a default SCRPerformanceTestState field.
		/// </summary>
		Initialize,
		Precondition,
		Running,
		Stopped,
		OperationFailed
	}

	/// <summary>
	/// SCRPerformanceTestStatus
	/// </summary>
	public enum SCRPerformanceTestStatus
	{
		/// <summary>
		/// INACTIVE through ENGINE_WARMUP take 0 to 16 by position. The order must stay fixed for
		/// their values to hold.
		/// </summary>
		INACTIVE,
		ACTIVE,
		TIS_COMPLETE,
		ECM_FAULTS,
		ECM_PROHIBITED,
		CLUTCH_OR_SERVICE_BRAKE,
		PARKING_BRAKE,
		THROTTLE,
		TRANSMISSION_IN_GEAR,
		PTO,
		OEM_SENSOR,
		VEHICLE_SPEED, 
		RETARDER_REQUEST, 
		AIR_HANDLING, 
		GOVERNOR, 
		ENGINE_PROTECTION, 
		ENGINE_WARMUP,
        /// <summary>
        /// BED_TEMP_RANGE jumps to 20, so 17 to 19 carry no name. Members after it keep counting:
        /// EXHAUST_FLOW_RANGE is 21 and REGEN_TIMED_OUT is 25. Inserting a member here shifts all
        /// of them.
        /// </summary>
        BED_TEMP_RANGE = 20,
        EXHAUST_FLOW_RANGE,
        ENG_OUT_NOX_RANGE,
        DEF_DOSING_FAILURE,
        AMBIENT_CONDITIONS,
        REGEN_TIMED_OUT,
		/// <summary>
		/// Unknown is pinned at 255, above REGEN_TIMED_OUT (25).
		/// </summary>
		Unknown = 0xFF
	}

	/// <summary>
	/// SCRPerformanceTestString
	/// </summary>
	internal enum SCRPerformanceTestString
	{
		/// <summary>
		/// None is 0, and each member after it counts up by one until a value is pinned. Title is 1
		/// and SCRPerformanceStatus_TIS_COMPLETE is 18.
		/// </summary>
		None = 0,
		Title,
		Subtitle,
		Instructions,
		TestNotSupported,
		DPFStopped,
		AFTInjectorStatus,
		AFTDPFSootLoad,
		AFTDPFIntakeTemperature,
		AFTIntakeNOx,
		AFTSCROutletTemperature,
		AFTSCRIntakeTemperature,
		AFTOutletNOx,
		AFTDOCIntakeTemperature,
		BarometricAirPressure,
		ExhaustVolumetricFlowrate,
		OEMAmbientAirTemperature,
		SCRPerformanceStatus_ACTIVE,
		SCRPerformanceStatus_TIS_COMPLETE,
		/// <summary>
		/// TestStoppedMsg is pinned at 22, leaving 19 to 21 unnamed after
		/// SCRPerformanceStatus_TIS_COMPLETE (18). StartWarning follows as 23.
		/// </summary>
		TestStoppedMsg = 22,
        StartWarning,
        /// <summary>
        /// The NOx strings start at 25 in the order GOOD, BAD, NOT_AVAILABLE, SCR_ACTIVE,
        /// SCR_NOT_SUPPORTED, SCR_ABORT. That differs from NOxOutTestStatus, where BAD is 0 and
        /// GOOD is 1. A status value plus a fixed offset does not give the matching string.
        /// </summary>
        NOxStatus_GOOD = 25,
        NOxStatus_BAD,
        NOxStatus_NOT_AVAILABLE,
        NOxStatus_SCR_ACTIVE,
        NOxStatus_SCR_NOT_SUPPORTED,
        NOxStatus_SCR_ABORT,
        /// <summary>
        /// The catalyst strings start at 35 and use the same GOOD-first order as the NOx strings.
        /// SCRCatalystPerforamnceStatus is BAD-first, so neither set lines up with the status enums
        /// by position.
        /// </summary>
        CatalystStatus_GOOD = 35,
        CatalystStatus_BAD,
        CatalystStatus_NOT_AVAILABLE,
        CatalystStatus_SCR_ACTIVE,
        CatalystStatus_SCR_NOT_SUPPORTED,
        CatalystStatus_SCR_ABORT,
		/// <summary>
		/// From here the members count on from CatalystStatus_SCR_ABORT (40), so ECM_FAULTS is 41
		/// and DEF_DOSING_FAILURE is 59. Their order does not follow SCRPerformanceTestStatus, so
		/// the two enums cannot be mapped by arithmetic.
		/// </summary>
		SCRPerformanceStatus_ECM_FAULTS,
		SCRPerformanceStatus_PARKING_BRAKE,
		SCRPerformanceStatus_THROTTLE,
		SCRPerformanceStatus_TRANSMISSION_IN_GEAR,
		SCRPerformanceStatus_PTO,
		SCRPerformanceStatus_OEM_SENSOR,
		SCRPerformanceStatus_RETARDER_REQUEST,
		SCRPerformanceStatus_VEHICLE_SPEED,
		SCRPerformanceStatus_AIR_HANDLING,
		SCRPerformanceStatus_GOVERNOR,
		SCRPerformanceStatus_ENGINE_PROTECTION,
		SCRPerformanceStatus_ENGINE_WARMUP,
		SCRPerformanceStatus_CLUTCH_OR_SERVICE_BRAKE,
		SCRPerformanceStatus_AMBIENT_CONDITIONS,
		SCRPerformanceStatus_EXHAUST_FLOW_RANGE,
		SCRPerformanceStatus_REGEN_TIMED_OUT,
		SCRPerformanceStatus_BED_TEMP_RANGE,
		SCRPerformanceStatus_ENG_OUT_NOX_RANGE,
		SCRPerformanceStatus_DEF_DOSING_FAILURE,
		SCRPerformanceStatus_ECMProhibited,
		SCRPerformanceTestStopped,
		CautionMessage,
		StatusHeader,
		MonitorsHeader,
        WarningHeader,
		InstructionsHeader,
		ShowButton,
        /// <summary>
        /// NOxInStatus_FAIL is 68, and the six strings run in the same order as NOxInTestStatus.
        /// For example, _SCR_ABORT (4) and NOxInStatus_ABORT (72) differ by 68.
        /// </summary>
        NOxInStatus_FAIL,
        NOxInStatus_PASS,
        NOxInStatus_NO_VALUE,
        NOxInStatus_ACTIVE,
        NOxInStatus_ABORT,
        NOxInStatus_NOT_SUPPORTED,
		Parameter_NAME,
		Parameter_VALUE,
		Parameter_UNITS,
        /// <summary>
        /// STARTCmdFailed is pinned at 500 and STOPCmdFailed at 15047, far outside the implicit
        /// run. Date restarts the sequence at 77, right after Parameter_UNITS (76), so adding a
        /// member before Date would collide with it.
        /// </summary>
        STARTCmdFailed = 500,
        STOPCmdFailed = 15047,
        Date=77,
        Time,
        CSSJobID,
        NA,
        /// <summary>
        /// FileHeader is given 81 explicitly, which is the same value it would get implicitly after
        /// NA (80). Keep it that way if members are inserted between Date and FileHeader.
        /// </summary>
        FileHeader = 81
    }

	/// <summary>
	/// SCRPerformanceTestSupport
	/// </summary>
	public enum SCRPerformanceTestSupport
	{
		/// <summary>
		/// NotSupported is 0, so a default SCRPerformanceTestSupport value means not supported.
		/// </summary>
		NotSupported,
		Supported
	}
}
