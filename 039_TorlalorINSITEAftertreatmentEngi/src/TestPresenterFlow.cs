using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.AftertreatmentEngineOutNOxSensorTest
{
	/// <summary>
	/// The presenter's other half: the page's texts and monitor grid, the precheck (connection and
	/// TIS), the start, the status texts and errors, and the test's log (the export file).
	/// </summary>
	public partial class TestPresenter
	{
		#region Fields

		/// <summary>
		/// The caption of a message about the test.
		/// </summary>
		private const string WARNING = "Warning";

		// The monitor grid: row i + 1 shows parameter i, with its name, unit and last value
		private readonly List<string> _monitorParameters = new List<string>();
		private readonly List<ParameterDisplayInfo> _monitorInfo = new List<ParameterDisplayInfo>();
		private readonly List<string> _monitorValues = new List<string>();

		// The status the ECM last reported while the test ran
		private TestStatus _lastStatus = TestStatus.Inactive;

		// The export file PrepareExport makes and WriteExportFile writes
		private string _exportFilePath;
		private string _exportText;

		#endregion

		#region Properties

		/// <summary>
		/// The error of the current run; None while there is none.
		/// </summary>
		private TestError TestError { get; set; }

		/// <summary>
		/// Whether the current run has passed.
		/// </summary>
		private bool TestResult { get; set; }

		#endregion

		#region Page

		/// <summary>
		/// The page's texts: headers, subtitle and the monitor grid's heading.
		/// </summary>
		private void InitializeView()
		{
			_testView.InitializeUI(GetText(MessageIDs.StatusHeader), GetText(MessageIDs.MonitorsHeader));
			_testView.SetSubtitle(GetText(MessageIDs.Subtitle));
			_testView.UpdateGridHeader(GetText(MessageIDs.ParameterText), GetText(MessageIDs.ValueText), GetText(MessageIDs.UnitText));
		}

		/// <summary>
		/// The test can run when the ECM is connected and supports one of the test's TIS; the
		/// monitor grid is then filled with the values read from the ECM.
		/// </summary>
		private void CheckPreCheck()
		{
			_testModel.Load();
			_isPreCheckSuccess = _testModel.CheckConnection()
				&& (_testModel.IsTISEnabled(TestConstants.ExtensionTIS1ID) || _testModel.IsTISEnabled(TestConstants.ExtensionTIS2ID));
			if (!_isPreCheckSuccess)
			{
				return;
			}
			_testModel.SetMonitorParameters();
			_monitorParameters.Clear();
			_monitorInfo.Clear();
			_monitorValues.Clear();
			_monitorParameters.AddRange(_testModel.SupportedMonitorParametersList);
			_testView.SetMonitorGridRowCount(_monitorParameters.Count + 1);
			for (int i = 0; i < _monitorParameters.Count; i++)
			{
				ParameterDisplayInfo info = _testModel.GetParameterDisplayInfo(_monitorParameters[i]) ?? new ParameterDisplayInfo(_monitorParameters[i], string.Empty);
				_monitorInfo.Add(info);
				_monitorValues.Add(_testModel.GetParameterDisplayValue(_monitorParameters[i]));
				_testView.PopulateMonitorGrid(i + 1, info.DisplayName, info.DisplayUnit);
				_testView.UpdateMonitorGridParameterValue(i + 1, _monitorValues[i]);
			}
		}

		/// <summary>
		/// The status area after the precheck: the test's status, or why it cannot run.
		/// </summary>
		private void SendPrecheckStatus()
		{
			if (!_testModel.CheckConnection())
			{
				_testView.UpdateStatusArea(GetText(MessageIDs.CommunicationFailure));
			}
			else if (!_isPreCheckSuccess)
			{
				_testView.UpdateStatusArea(GetText(MessageIDs.ParameterMissing));
			}
			else
			{
				_testView.UpdateStatusArea(GetStatusText(_testModel.CheckTestStatus()));
			}
		}

		#endregion

		#region Test

		/// <summary>
		/// Starts the test when the precheck passed and no test runs, once the user has read the
		/// precaution (Cancel starts nothing).
		/// </summary>
		private void BeginTest()
		{
			if (!_isPreCheckSuccess)
			{
				SendPrecheckStatus();
				return;
			}
			if (_testModel.CurrentTestState == TestState.Running)
			{
				return;
			}
			if (_testView.DisplayInformationMessage(GetText(MessageIDs.PrecautionMsg), GetText(MessageIDs.Title)) != DialogResult.OK)
			{
				return;
			}
			TestError = TestError.None;
			TestResult = false;
			_lastStatus = TestStatus.Inactive;
			_testModel.StartTest();
		}

		/// <summary>
		/// A status with which the ECM has ended the test: passed, or a failure (no
		/// communication, engine running, power out of range, heater, stability, accuracy, FMI);
		/// a status that could not be read ends it too. The status is kept for the log.
		/// </summary>
		private bool IsTestFinished(TestStatus status)
		{
			_lastStatus = status;
			switch (status)
			{
				case TestStatus.Inactive:
				case TestStatus.Active:
				case TestStatus.TestOperationInitiated:
					return false;
				default:
					return true;
			}
		}

		#endregion

		#region Texts and messages

		private string GetText(MessageIDs id)
		{
			return GetText(id.ToString());
		}

		private string GetText(string id)
		{
			return _localizedStringProvider.GetString(id);
		}

		/// <summary>
		/// The text of a status the ECM reports.
		/// </summary>
		private string GetStatusText(TestStatus status)
		{
			switch (status)
			{
				case TestStatus.Inactive:
					return GetText(MessageIDs.NotRunning);
				case TestStatus.Active:
					return GetText(MessageIDs.Running);
				case TestStatus.TestOperationInitiated:
					return GetText(MessageIDs.Initiated);
				case TestStatus.EngineRunning:
					return GetText(MessageIDs.EngineSpeedDetected);
				case TestStatus.NOxSensorNoCommunication:
					return GetText(MessageIDs.CommunicationFailure);
				case TestStatus.NOxSensorPowerOutOfRange:
					return GetText(MessageIDs.PowerOutOfRange);
				case TestStatus.NOxSensorHeaterFailure:
					return GetText(MessageIDs.HeaterFailure);
				case TestStatus.NOxSensorStabilityFailure:
					return GetText(MessageIDs.StabilityFailure);
				case TestStatus.NOxSensorAccuracyFailure:
					return GetText(MessageIDs.SignalAccuracyFailure);
				case TestStatus.NOxSensorFMIFailure:
					return GetText(MessageIDs.InternalFailure);
				case TestStatus.NOxSensorTestPassed:
					return GetText(MessageIDs.TestPassed);
				default:
					return GetText(TestError.FailedToReadTestStatusEnum.ToString());
			}
		}

		/// <summary>
		/// A message about the test: in the status area, and in the log.
		/// </summary>
		private void ShowMessage(string caption, string text)
		{
			_testView.UpdateStatusArea(text);
			Logger.Log(MessageType.WRN, caption + ": " + text);
		}

		/// <summary>
		/// An error of the test: in the status area and the error display.
		/// </summary>
		private void ShowError(TestError error)
		{
			string text = GetText(error.ToString());
			ShowMessage(WARNING, text);
			if (_errorDisplay != null)
			{
				_errorDisplay.ShowError(text);
			}
		}

		#endregion

		#region Export

		private string GetSerialNumber()
		{
			return _testModel.GetParameterDisplayValue(TestTokens.System_Serial_Number);
		}

		/// <summary>
		/// The export file's name (INSST serial - stamp .csv in the export folder) and text: the
		/// test, the date and time, the engine details, the status the ECM ended the test with and
		/// the monitor grid's table.
		/// </summary>
		private void PrepareExport()
		{
			DateTime now = DateTime.Now;
			_exportFilePath = GetAppDataPath() + GetUniqueFileName() + GetFileExtension();

			StringBuilder text = new StringBuilder();
			text.AppendLine(GetText(MessageIDs.Title));
			AppendRow(text, GetText(MessageIDs.CSSJobId), GetText(MessageIDs.NA_Text));
			AppendRow(text, GetText(MessageIDs.Date), now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
			AppendRow(text, GetText(MessageIDs.Time), now.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
			AppendRow(text, GetText(MessageIDs.ToolVersion), Assembly.GetExecutingAssembly().GetName().Version.ToString());
			foreach (string token in new[] { TestTokens.ECM_Code, TestTokens.System_Serial_Number, TestTokens.Engine_Run_Time, TestTokens.TI_Vehicle_Trip_Engine_Distance })
			{
				ParameterDisplayInfo info = _testModel.GetParameterDisplayInfo(token) ?? new ParameterDisplayInfo(token, string.Empty);
				AppendRow(text, info.DisplayName, _testModel.GetParameterDisplayValue(token), info.DisplayUnit);
			}
			AppendRow(text, GetText(MessageIDs.StatusHeader), GetStatusText(_lastStatus));
			text.AppendLine(GetText(MessageIDs.TableName));
			AppendRow(text, GetText(MessageIDs.ParameterText), GetText(MessageIDs.ValueText), GetText(MessageIDs.UnitText));
			for (int i = 0; i < _monitorParameters.Count; i++)
			{
				AppendRow(text, _monitorInfo[i].DisplayName, _monitorValues[i], _monitorInfo[i].DisplayUnit);
			}
			_exportText = text.ToString();

			// The folder the file name ends in is made when it is missing.
			Directory.CreateDirectory(Path.GetDirectoryName(_exportFilePath));
		}

		private void WriteExportFile()
		{
			File.WriteAllText(_exportFilePath, _exportText);
			Logger.Log(MessageType.Info, "Aftertreatment engine-out NOx sensor test log exported: " + _exportFilePath);
		}

		private static void AppendRow(StringBuilder text, params string[] cells)
		{
			text.AppendLine(string.Join(TestConstants.Comma, cells));
		}

		#endregion
	}
}
