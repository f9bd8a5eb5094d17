/*
 * Declares the shared vocabulary and contracts for a model-view-presenter test: enums for
 * lifecycle state, device status codes, valve modes, error codes and message IDs, plus interfaces
 * for the model, presenter and view. The view exposes events such as OnStartTest, OnStopTest,
 * SetModel and Initialize, which pair by name with presenter methods. The model reports progress
 * through events rather than return values alone. No implementations are declared here.
 */
using System;
using System.Collections.Generic;
namespace Torlalor.Insite.AftertreatmentDEFDoserAirValveOverrideTest
{
	enum OperationInputArgument
	{
		Start,
		Stop
	}

	/// <summary>
	/// Running is explicitly 2, so no member has value 1 and the later members continue from it:
	/// Stopped is 3, OperationFailed 4, InvalidAppState 5, InvalidArguments 6.
	/// </summary>
	public enum TestState
	{
		Initialize = 0,
		Running = 2,
		Stopped,
		OperationFailed,
		InvalidAppState,
		InvalidArguments
	};
	/// <summary>
	/// Members are listed out of numeric order, so the assigned hex values, not the declaration
	/// order, identify each status; for example DoserPriming is 0x02 although it follows
	/// DoserDosing at 0x03.
	/// </summary>
	public enum TestStatus
	{
		Inactive = 0x00,
		Active = 0x01,
		TestCompleted = 0x0E,
		DoserDosing = 0x03,
		DoserPriming = 0x02,
		DoserPurging = 0x04 ,
		WaitingForEngineRunning = 0x0F,
		AbortEngineStopped = 0x09,
		ActiveAirValveFault = 0x0A,
		ProhibitedEngineRunning = 0x08,
		Unknown = 0xFF
	}
	/// <summary>
	/// Opened is 0 and Closed is 1, so the default value of a TestMode field is Opened.
	/// </summary>
	public enum TestMode
	{
		Closed = 0x01,
		Opened = 0x00,
		PartiallyOpened = 0x02
	}
	public enum TestError
	{
		None = 0x00,
		FailedToReadParameterData = 48000,
		FailedToReadTestStatusEnum = 48001,
		StopOperationFailed = 15047
	}
	/// <summary>
	/// Declared without an access modifier, so this enum is internal to the assembly.
	/// </summary>
	enum MessageIDs
	{
		Title = 1162,
		Subtitle = 1163,
		Instructions = 1159,
		StatusHeader = 1169,
		MonitorsHeader = 1172,
		InstructionsHeader = 1170,
		ShowButton = 1171,
		ParameterText = 1173,
		ValueText = 1174,
		UnitText = 1175,
		Active = 1156,
		Inactive = 1153,
		TestCompleted = 1157,
		DoserDosing = 1150,
		DoserPriming = 1155,
		DoserPurging = 1152,
		WaitingForEngineRunning = 1160,
		AbortEngineStopped = 1151,
		ActiveAirValveFault = 1154,
		ProhibitedEngineRunning = 1161,
		KeyCycleRequired = 1158,
		/// <summary>
		/// WarningHeader shares 1162 with Title, so converting 1162 back to a name can yield only
		/// one of the two.
		/// </summary>
		WarningHeader = 1162,
		ParameterMissing = 315,
		PopUpWarning = 1165,
		RadioButtonsHeader = 1164,
		CloseRadioButton = 1167,
		OpenRadioButton = 1166,
		PartiallyOpenRadioButton = 1168
	}
	public enum RunOperationEventError
	{
		StartOperationFailed,
		ReadOperationFailed
	}
	public interface ITestModel
	{
		// Methods
		void Load();
		void SetMonitorParameters();
		TestState StartTest();
		TestState StopTest();
		ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);
		string GetDisplayValue(string tokenId);
		TestStatus CheckTestStatus();

		// Events
		event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;
		event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
		event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
		event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
		/// <summary>
		/// Uses plain EventHandler, so subscribers receive no payload beyond the sender.
		/// </summary>
		event EventHandler TestStopped;

		// Properties
		List<string> SupportedMonitorParametersList { get; }
		TestState CurrentTestState { get; set; }
		TestMode SetUserInput { get; set; }

		// Methods
		void ModeChangedResendOperation();

	}
	public interface ITestPresenter
	{
		void StartTest();
		void StopTest();
		/// <summary>
		/// All three parameters after the path are typed object, so callers get no compile-time
		/// check on what they pass.
		/// </summary>
		void Init(string regKeyPath, object errorDisplayValue, object kernel);
		void LoadUIPage();
		void SetModel(ITestModel testModel);
		void Unload();
		void SetUserInput(TestMode testModeValue);


	}
	public interface ITestView
	{

		void UpdateStatusArea(string status);
		void InitializeUI(string statusHeader, string monitorsHeader, string rButtonHeader, string radioButton1Text, string radioButton2Text, string radioButton3Text);
		void SetSubtitle(string subTitle);
		void PopulateMonitorGrid(int row, string displayName, string unit);
		void UpdateMonitorGridParameterValue(int row, string value);

		event EventHandler<FuncArgs> CanExitRequested;
		event EventHandler<FuncArgs> TestActiveRequested;
		event EventHandler OnStartTest;
		event EventHandler OnStopTest;
		event EventHandler LoadUIPage;
		event EventHandler UnloadUIPage;
		event EventHandler<SetModelArgs> SetModel;
		event EventHandler<InitArgs> Initialize;
		void SetMonitorGridRowCount(int rowCount);
		void UpdateGridHeader(string parameter, string value, string unit);

		void ShowWarning(string msgText, string testTitle);

		void CloseWarning();


	}
}
