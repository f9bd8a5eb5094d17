using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.HPCRRapidLeakTest;

/// <summary>
/// Joins the page and the test's logic through the view's events: fills the page from the ECM
/// when it loads, starts the test when the ECM reports nothing against it, stops it, shows the
/// status, the monitors and the errors the model reports, and when a test ends writes its raw
/// log data to the export file (GetExternalFileName).
/// </summary>
public class TestPresenter : ITestPresenter
{
	/// <summary>
	/// The text of each status the ECM reports.
	/// </summary>
	private static readonly Dictionary<TestStatus, MessageIDs> StatusMessages = new Dictionary<TestStatus, MessageIDs>
	{
		{ TestStatus.Not_Running, MessageIDs.MsgId3607_NotRunning },
		{ TestStatus.Running, MessageIDs.MsgId3608_Running },
		{ TestStatus.Coolant_Temp_Low, MessageIDs.MsgId3609_Coolant_Temp_Low },
		{ TestStatus.Fuel_System_Fault, MessageIDs.MsgId3616_Fuel_System_Fault },
		{ TestStatus.Clutch_Switch, MessageIDs.MsgId3614_Clutch_Switch },
		{ TestStatus.Vehicle_Speed_High, MessageIDs.MsgId3611_Vehicle_Speed_High },
		{ TestStatus.Aftertreatment, MessageIDs.MsgId3610_Aftertreatment },
		{ TestStatus.Engine_Protection, MessageIDs.MsgId3612_Engine_Protection },
		{ TestStatus.Brake_Switch, MessageIDs.MsgId3615_Brake_Switch },
		{ TestStatus.Acceleration_Pedal, MessageIDs.MsgId3613_Acceleration_Pedal },
		{ TestStatus.Other_Test_Running, MessageIDs.MsgId3617_Other_Test_Running },
		{ TestStatus.PTO_Connection, MessageIDs.MsgId3618_PTO_Connection },
		{ TestStatus.Parking_Brake, MessageIDs.MsgId3619_Parking_Brake },
		{ TestStatus.Gear_Engaged, MessageIDs.MsgId3620_Gear_Engaged },
		{ TestStatus.Engine_Brake, MessageIDs.MsgId3621_Engine_Brake },
		{ TestStatus.Test_Pass, MessageIDs.MsgId3622_Test_Pass },
		{ TestStatus.Test_Fail, MessageIDs.MsgId3623_Test_Fail },
		{ TestStatus.Not_Converged, MessageIDs.MsgId3624_Not_Converged },
		{ TestStatus.Active_Engage_Starter, MessageIDs.MsgId3625_Active_Engage_Starter },
		{ TestStatus.Start_Engine_Speed_High, MessageIDs.MsgId3626_Start_Engine_Speed_High },
		{ TestStatus.Start_Engine_Speed_Low, MessageIDs.MsgId3627_Start_Engine_Speed_Low },
		{ TestStatus.Active_Engine_Speed_High, MessageIDs.MsgId3628_Active_Engine_Speed_High },
		{ TestStatus.Target_Pressure_Not_Reached, MessageIDs.MsgId3629_Target_Pressure_Not_Reached },
		{ TestStatus.Unknown, MessageIDs.ReadOperationFailed }
	};

	/// <summary>
	/// The engine details at the top of the export file.
	/// </summary>
	private static readonly string[] ExportDetails = { TestTokens.ECMCode, TestTokens.EngineSerialNumber, TestTokens.EngineHours, TestTokens.EngineDistance };

	private ITestView view;

	private ITestModel model;

	private ILocalizedStringProvider stringProvider;

	private object kernel;

	private IEventPublisher eventPublisher;

	private IErrorDisplay errorDisplay;

	/// <summary>
	/// The status last shown.
	/// </summary>
	private TestStatus testStatus;

	/// <summary>
	/// The names and units of the export file's engine details, in the order of ExportDetails.
	/// </summary>
	private List<ParameterDisplayInfo> parameterDisplayInfos;

	/// <summary>
	/// The cells of one row of the raw log: the sample's number, then raw data 1 and 2.
	/// </summary>
	private string[] logElements;

	/// <summary>
	/// The export file last written.
	/// </summary>
	private string externalFileName;

	/// <summary>
	/// Leaves view unset, so anything reading view after this constructor sees null.
	/// </summary>
	public TestPresenter()
	{
	}

	/// <summary>
	/// The presenter of the page; it listens to the page's events.
	/// </summary>
	public TestPresenter(ITestView testView)
	{
		view = testView;
		view.SetModel += (sender, e) => SetModel(e.TestSetModel);
		view.Initialize += (sender, e) => Init(e.RegKeyPath, e.ErrorDisplay, e.Kernel);
		view.LoadUIPage += (sender, e) => LoadUIPage();
		view.UnloadUIPage += (sender, e) => Unload();
		view.OnStartTest += (sender, e) => StartTest();
		view.OnStopTest += (sender, e) => StopTest();
		view.TestActiveRequested += (sender, e) => e.RequestStatus = IsTestActive();
		view.CanExitRequested += OnCanExitRequested;
	}

	/// <summary>
	/// Replaces any earlier model without releasing it.
	/// </summary>
	public void SetModel(ITestModel testModel)
	{
		model = testModel;
	}

	/// <summary>
	/// Shows the texts, the monitors with their values and the status the ECM reports.
	/// </summary>
	public void LoadUIPage()
	{
		view.SetTitle(Text(MessageIDs.Title));
		view.SetSubtitle(Text(MessageIDs.Subtitle));
		view.InitializeUI(Text(MessageIDs.StatusHeader), Text(MessageIDs.MonitorsHeader));
		view.UpdateGridHeader(Text(MessageIDs.ParameterText), Text(MessageIDs.ValueText), Text(MessageIDs.UnitText));
		List<string> monitors = model.SupportedMonitorParametersList;
		view.SetMonitorGridRowCount(monitors.Count);
		for (int index = 0; index < monitors.Count; index++)
		{
			ParameterDisplayInfo info = model.GetParameterDisplayInfo(monitors[index]);
			view.PopulateMonitorGrid(TestConstants.RoWOfMonitorParamater1 + index, info.DisplayName, info.DisplayUnit);
			view.UpdateMonitorGridParameterValue(TestConstants.RoWOfMonitorParamater1 + index, model.GetDisplayValue(monitors[index]));
		}

		parameterDisplayInfos = new List<ParameterDisplayInfo>();
		foreach (string detail in ExportDetails)
		{
			parameterDisplayInfos.Add(model.GetParameterDisplayInfo(detail));
		}

		ShowStatus(model.CheckTestStatus());
	}

	/// <summary>
	/// Keeps the kernel and the error display, reads the texts from the test's resources and
	/// listens to the model (set before).
	/// </summary>
	public void Init(string regKeyPath, object errorDisplayValue, object kernel)
	{
		this.kernel = kernel;
		errorDisplay = errorDisplayValue as IErrorDisplay;
		stringProvider = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
		stringProvider.StringTable = TestResources.ResourceManager;
		eventPublisher = new EventPublisher();
		model.TestStatusUpdated += OnTestStatusUpdated;
		model.ErrorOccurred += OnErrorOccurred;
		model.ErrorOccurredInOperation += OnErrorOccurredInOperation;
		model.MonitorUpdated += OnMonitorUpdated;
		model.TestStopped += OnTestStopped;
	}

	/// <summary>
	/// Starts the test when none runs and the ECM reports nothing against it (the status then
	/// shows why not); a start the ECM refuses is shown.
	/// </summary>
	public void StartTest()
	{
		if (IsTestActive() || model.CheckPrecondition() != TestState.Precondition)
		{
			return;
		}

		switch (model.StartTest())
		{
			case TestState.Running:
				eventPublisher.Publish(EventIDs.StartTest);
				break;
			case TestState.InvalidAppState:
				view.UpdateStatusArea(Text(MessageIDs.WarningInvalidApplication));
				break;
			case TestState.InvalidArgs:
				view.UpdateStatusArea(Text(MessageIDs.Invalid_Args));
				break;
		}
	}

	public void StopTest()
	{
		if (IsTestActive())
		{
			model.StopTest();
		}
	}

	/// <summary>
	/// The page closes: the model is no longer listened to, and a running test is stopped.
	/// </summary>
	public void Unload()
	{
		if (model == null)
		{
			return;
		}

		model.TestStatusUpdated -= OnTestStatusUpdated;
		model.ErrorOccurred -= OnErrorOccurred;
		model.ErrorOccurredInOperation -= OnErrorOccurredInOperation;
		model.MonitorUpdated -= OnMonitorUpdated;
		model.TestStopped -= OnTestStopped;
		StopTest();
	}

	/// <summary>
	/// The export file of the last test that ended: its path as written, under
	/// TestConstants.TargetPath; null before one has ended.
	/// </summary>
	public string GetExternalFileName()
	{
		return externalFileName;
	}

	private bool IsTestActive()
	{
		return model != null && model.CurrentTestState == TestState.Running;
	}

	private string Text(MessageIDs id)
	{
		return stringProvider.GetLocalizedString(((int)id).ToString(CultureInfo.InvariantCulture));
	}

	private string StatusText(TestStatus status)
	{
		MessageIDs id;
		return Text(StatusMessages.TryGetValue(status, out id) ? id : MessageIDs.ReadOperationFailed);
	}

	private void ShowStatus(TestStatus status)
	{
		testStatus = status;
		view.UpdateStatusArea(StatusText(status));
	}

	/// <summary>
	/// The page may not be left while the test runs.
	/// </summary>
	private void OnCanExitRequested(object sender, FuncArgs e)
	{
		e.RequestStatus = !IsTestActive();
		if (!e.RequestStatus)
		{
			view.UpdateStatusArea(Text(MessageIDs.StopTest));
		}
	}

	private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
	{
		ShowStatus(e.Status);
	}

	private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
	{
		int index = model.SupportedMonitorParametersList.IndexOf(e.ParameterId);
		if (index >= 0)
		{
			view.UpdateMonitorGridParameterValue(TestConstants.RoWOfMonitorParamater1 + index, e.Value);
		}
	}

	/// <summary>
	/// The test ended: its status goes to the event log and its raw log data to the export file.
	/// </summary>
	private void OnTestStopped(object sender, EventArgs e)
	{
		eventPublisher.PublishEvent((int)EventIDs.ECMTestCompleted, Text(MessageIDs.Test_Status) + TestConstants.Colon + TestConstants.space + StatusText(testStatus));
		try
		{
			ExportRawLogData();
		}
		catch (Exception ex)
		{
			errorDisplay.ShowError(ex);
		}
	}

	/// <summary>
	/// A read that failed: its code goes to the error display; a failed read also to the status.
	/// </summary>
	private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
	{
		errorDisplay.ShowError(e.Error);
		if (e.Error != TestError.StopOperationFailed)
		{
			view.UpdateStatusArea(Text(MessageIDs.ReadOperationFailed));
		}
	}

	private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
	{
		view.UpdateStatusArea(Text(e.Error == RunOperationEventError.StartOperationFailed ? MessageIDs.WarningInvalidApplication : MessageIDs.ReadOperationFailed));
	}

	/// <summary>
	/// Writes the export file: the separator line, the header (date, time, CSS job id, the engine
	/// details and the test's status), then a row for each raw data sample the test logged. The
	/// path is TestConstants.TargetPath, relative to the current folder, built with backslashes.
	/// </summary>
	private void ExportRawLogData()
	{
		List<string> rawData1 = model.GetRawLogData(TestTokens.HPCR_Fuel_Pump_Performance_Raw_Data1);
		List<string> rawData2 = model.GetRawLogData(TestTokens.HPCR_Fuel_Pump_Performance_Raw_Data2);
		DateTime now = DateTime.Now;
		StringBuilder text = new StringBuilder();
		text.AppendLine(TestConstants.CommonSep);
		AppendRow(text, Text(MessageIDs.CSVHeaderLine1));
		AppendRow(text, Text(MessageIDs.Date) + TestConstants.Colon, now.ToString("d", CultureInfo.CurrentCulture));
		AppendRow(text, Text(MessageIDs.Time) + TestConstants.Colon, now.ToString("T", CultureInfo.CurrentCulture));
		AppendRow(text, Text(MessageIDs.CSSJobID) + TestConstants.Colon, Text(MessageIDs.NA_Text));
		for (int index = 0; index < ExportDetails.Length; index++)
		{
			AppendRow(text, parameterDisplayInfos[index].DisplayName + TestConstants.Colon, model.GetDisplayValue(ExportDetails[index]), parameterDisplayInfos[index].DisplayUnit);
		}

		AppendRow(text, Text(MessageIDs.Test_Status) + TestConstants.Colon, StatusText(testStatus));
		AppendRow(text, Text(MessageIDs.CSVHeaderLine2), Text(MessageIDs.Data1Column1), Text(MessageIDs.Data2Column2));
		for (int sample = 0; sample < Math.Max(rawData1.Count, rawData2.Count); sample++)
		{
			logElements = new string[TestConstants.LogElementIndexOrder2 + 1];
			logElements[0] = (sample + 1).ToString(CultureInfo.InvariantCulture);
			logElements[TestConstants.LogElementIndexOrder1] = sample < rawData1.Count ? rawData1[sample] : string.Empty;
			logElements[TestConstants.LogElementIndexOrder2] = sample < rawData2.Count ? rawData2[sample] : string.Empty;
			AppendRow(text, logElements);
		}

		Directory.CreateDirectory(TestConstants.TargetPath);
		string fileName = TestConstants.TargetPath + TestConstants.backSlash + TestConstants.CSVFilePrefix + TestConstants.hyphan
			+ now.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + TestConstants.hyphan + now.ToString("HHmmss", CultureInfo.InvariantCulture) + TestConstants.CSVFormat;
		File.WriteAllText(fileName, text.ToString());
		externalFileName = fileName;
	}

	/// <summary>
	/// One line of the export file: the cells quoted, separated by commas.
	/// </summary>
	private static void AppendRow(StringBuilder text, params string[] cells)
	{
		for (int index = 0; index < cells.Length; index++)
		{
			if (index > 0)
			{
				text.Append(TestConstants.Comma);
			}

			text.Append(TestConstants.quotation).Append((cells[index] ?? string.Empty).Replace(TestConstants.quotation, TestConstants.quotation + TestConstants.quotation)).Append(TestConstants.quotation);
		}

		text.AppendLine();
	}
}
