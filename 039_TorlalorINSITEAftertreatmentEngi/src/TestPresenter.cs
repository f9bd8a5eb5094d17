using System;
using System.Text;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.IO;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.CNL.CSSHelperComponent;
using ECMTESTAPILib;
using ECMSERVICESAPILib;
using Torlalor.INSITE.CNL.Help;
using ADDINFACTORYAPILib;
using Torlalor.JALNOTEC.AftertreatmentEngineOutNOxSensorTest;

namespace Torlalor.INSITE.AftertreatmentEngineOutNOxSensorTest
{
	public partial class TestPresenter : ITestPresenter
	{
		/// <summary>
		/// Returns the same id for every operation name, matching TestConstants.OperationID; the
		/// argument is ignored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetOperationId(string operationName)

		{
			return 200;
		}

		/// <summary>
		/// Sets either TestError or TestResult, never both, once the ECM reports an end: a status
		/// that could not be read is an error; a passed status is a result when the pass criteria
		/// hold. The state argument is not read.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CheckForTestEnding(TestStatus status, TestState state)
		{
			if (IsErrorFree())
			{
				// A status that could not be read outranks the pass check, so a faulted run is
				// never recorded as passed.
				if (status == TestStatus.Unknown)
				{
					TestError = TestError.FailedToReadTestStatusEnum;
				}
				else if (status == TestStatus.NOxSensorTestPassed && MeetPassCriteria())
				{
					TestResult = true;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsErrorFree()
		{
			// Any error other than None (zero) counts as an error.
			if (TestError != TestError.None)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// The ECM's monitor status confirms the pass (CheckTestStatus gives passed once it
		/// reports monitoring enabled).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool MeetPassCriteria()
		{
			return _testModel.CheckTestStatus() == TestStatus.NOxSensorTestPassed;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Export_LogFile()
		{
			// Prepare must run before write; the state only becomes Stopped after the file has
			// been written.
			PrepareExport();
			WriteExportFile();
			_testModel.CurrentTestState = TestState.Stopped;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetAppDataPath()
		{
			string text = null;
			string directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			string fileName = Path.GetFileName(directoryName);
			// When running from a Debug build folder, export goes two levels up into the project
			// folder instead of the roaming application data folder.
			if (fileName.Equals("Debug"))
			{
				text = Path.GetFullPath(Path.Combine(directoryName, "..", "..", "AftertreatmentEngineOutNOxSensorTest"));
			}
			else
			{
				string folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
				text = folderPath + "\\Torlalor_Inc\\CIC\\Export";
			}
			// The path always ends with a backslash so a file name can be appended directly.
			return text + "\\";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private StringBuilder GetUniqueFileName()
		{
			DateTime now = DateTime.Now;
			// Date parts are zero padded (2024-01-11 10:05:03 gives "20240111100503"), so two
			// times never give the same name.
			return new StringBuilder("INSST").Append(GetSerialNumber()).Append("-").Append(now.Year)
				.Append(now.Month.ToString("00"))
				.Append(now.Day.ToString("00"))
				.Append(now.Hour.ToString("00"))
				.Append(now.Minute.ToString("00"))
				.Append(now.Second.ToString("00"));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private StringBuilder GetFileExtension()
		{
			return new StringBuilder(".").Append("csv");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private StringBuilder ConcatenateFormattedString()
		{
			// Relative path "Torlalor_Inc\CIC\Export\INSST<serial>-<stamp>.csv", meant to sit under
			// a base folder.
			return new StringBuilder("Torlalor_Inc\\CIC\\Export").Append(Path.DirectorySeparatorChar).Append(GetUniqueFileName()).Append(GetFileExtension());
		}

		 [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            this.RegKeyPath = regKeyPath;
            this._errorDisplay = (IErrorDisplay)errorDisplayValue;
            this._localizedStringProvider = new LocalizedStringProvider { StringTable = TestResources.ResourceManager };
            this._eventPublisher = new EventPublisher();
            // ModuleStart is published before the view is set up, so subscribers see the module
            // start even if the setup fails.
            _eventPublisher.Publish(GetText(MessageIDs.ToolTitle), EventIDs.ModuleStart);
            InitializeView();
        }

		 [MethodImpl(MethodImplOptions.NoInlining)]
		public void LoadUIPage()
		{
			// Initialize is set before the precheck so precheck logic sees the page as loaded.
			_testModel.CurrentTestState = TestState.Initialize;
			CheckPreCheck();
			SendPrecheckStatus();
		}

		 [MethodImpl(MethodImplOptions.NoInlining)]
		public void SetModel(ITestModel testModel)
		{
			_testModel = testModel;
			_testModel.ErrorOccurred += OnErrorOccurred;
			_testModel.ErrorOccurredInOperation += OnOperationCompleted;
			_testModel.TestStatusUpdated += OnTestStatusUpdated;
			_testModel.MonitorUpdated += OnMonitorUpdated;
		}

		 [MethodImpl(MethodImplOptions.NoInlining)]
		public void StartTest()
		{
			BeginTest();
		}

		 [MethodImpl(MethodImplOptions.NoInlining)]
		public void StopTest()
		{
			_testModel.StopTest();
			// A failed stop is reported once StopTest has returned; the state is Stopped either
			// way.
			if (_testModel.ErrorOccuredInStopOperationFlag)
			{
				ShowError(TestError.StopOperationFailed);
			}
			else
			{
				_testView.UpdateStatusArea(GetStatusText(TestStatus.Inactive));
			}
		}

		 [MethodImpl(MethodImplOptions.NoInlining)]
		public void Unload()
		{
			// A test still running is stopped before the page lets go of the model.
			if (_testModel.CurrentTestState == TestState.Running)
			{
				_testModel.StopTest();
			}
			_testModel.ErrorOccurred -= OnErrorOccurred;
			_testModel.ErrorOccurredInOperation -= OnOperationCompleted;
			_testModel.TestStatusUpdated -= OnTestStatusUpdated;
			_testModel.MonitorUpdated -= OnMonitorUpdated;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
		{
			// The error is stored before stopping so later status events see it and skip the pass
			// path; a running test is stopped.
			TestError = e.Error;
			if (_testModel.CurrentTestState == TestState.Running)
			{
				_testModel.StopTest();
			}
			ShowError(TestError);
		}

		/// <summary>
		/// A test operation the ECM did not run, as the model reports it: it is shown, and the
		/// test is not running.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnOperationCompleted(object sender, RunOperationEventArgs e)
		{
			_testModel.CurrentTestState = TestState.OperationFailed;
			ShowMessage(WARNING, GetText(e.Error.ToString()));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
		{
			// Events arriving while the test does not run are ignored, so a stop in progress or a
			// test that has ended is not treated as a result.
			if (_testModel.CurrentTestState != TestState.Running)
			{
				return;
			}
			_testView.UpdateStatusArea(GetStatusText(e.Status));
			if (!IsTestFinished(e.Status))
			{
				return;
			}
			CheckForTestEnding(e.Status, _testModel.CurrentTestState);
			if (!IsErrorFree())
			{
				// The test is stopped while it runs; the error is shown in every error case.
				StopTest();
				ShowError(TestError);
				return;
			}
			// The ECM has ended the test: its log is exported, and a pass is published.
			Export_LogFile();
			if (TestResult)
			{
				_eventPublisher.Publish("Verification complete for Aftertreatment Engine Out NOx and O2 Verification.", "EventMessage");
			}
		}

		/// <summary>
		/// A monitor parameter's new value goes to its grid row; other parameters are not shown.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
		{
			int row = _monitorParameters.IndexOf(e.ParameterId);
			if (row >= 0)
			{
				_monitorValues[row] = e.Value;
				_testView.UpdateMonitorGridParameterValue(row + 1, e.Value);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnStartTestClick(object sender, System.EventArgs e)
		{
			StartTest();
		}

#if SESSION_NAVIGATION_LEFT_OUT
		// The guided session's handlers (its diagnostic and configuration steps and its Next,
		// Back, Cancel and Close buttons): they were written for a session host and model
		// (SessionManager, TestStateData, Func*Clicked, the Suspended/Completed states) that exist
		// in no part, and nothing raises them here; the host starts and stops the test page itself.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnAddTempDiagnostic(object sender, FuncArgs e)
		{
			// Diagnostic only starts for this test and when not Suspended.
			if (_testModel.TestStateData.TestState != TestState.Suspended && IsCurrentTest(e))
			{
				StartDiagnostic();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnAddTempConfig(object sender, FuncArgs e)
		{
			// Acts only for this test and only when Suspended or Completed.
			if ((_testModel.TestStateData.TestState != TestState.Suspended && _testModel.TestStateData.TestState != TestState.Completed) || !IsCurrentTest(e))
			{
				return;
			}
			if (IsTestError())
			{
				_testView.ShowDialog(new DialogMessage(new TextPage
				{
					Text = TestError.LongDescription
				}, DialogType.Ok).DialogBoxMessage, delegate
				{
					// After an error the user is sent back to the precheck once the dialog is
					// dismissed.
					_testModel.NavigateToPrecheckTest();
				});
			}
			else
			{
				CheckForTestCompletion();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFuncNextClicked(object sender, System.EventArgs e)
		{
			// Navigation buttons are ignored unless the test is Suspended.
			if (_testModel.TestStateData.TestState != TestState.Suspended)
			{
				return;
			}
			// A started-but-unfinished run is resumed rather than navigated past; a null start
			// state skips this.
			if ((_testModel.StartTestState != null && _testModel.StartTestState != TestState.Completed) || (_testModel.StartTestState == TestState.Completed && !IsTestFinished()))
			{
				StartTest();
				return;
			}
			if (IsTestFinished())
			{
				// Marked Completed before jumping so the next test's handlers see this one as
				// done.
				_testModel.TestStateData.TestState = TestState.Completed;
				_testModel.SessionManager.JumpToNextLogicalTest();
			}
			else
			{
				_testModel.NavigateToNext();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFuncBackClicked(object sender, System.EventArgs e)
		{
			if (_testModel.TestStateData.TestState == TestState.Suspended)
			{
				_testModel.NavigateToPrevious();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFuncCancelClicked(object sender, System.EventArgs e)
		{
			if (_testModel.TestStateData.TestState == TestState.Suspended)
			{
				_testModel.SessionManager.CancelSession();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFuncCloseClicked(object sender, System.EventArgs e)
		{
			// Closing is allowed only when Suspended or Completed, never while running.
			if (_testModel.TestStateData.TestState == TestState.Suspended || _testModel.TestStateData.TestState == TestState.Completed)
			{
				_testModel.SessionManager.CloseSession();
			}
		}
#endif

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSetModel(object sender, SetModelArgs e)
		{
			SetModel(e.TestSetModel);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnInit(object sender, InitArgs e)
		{
			Init(e.RegKeyPath, e.ErrorDisplay, e.Kernel);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetTestActive()
		{
			_testModel.CurrentTestState = TestState.Running;
		}
	}
}
