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
		/// Sets either TestError or TestResult, never both; the status and state arguments are not
		/// read.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CheckForTestEnding(TestStatus status, TestState state)
		{
			if (IsErrorFree())
			{
				// Monitor error or bad quality outranks the pass check, so a faulted run is never
				// recorded as passed.
				ECMOperationMonitor client = _testModel.Client;
				if (client.IsErrorStatus() || client.IsBadQualityStatus())
				{
					TestError = new TestError(TestErrorType.OperationError);
					TestError.OperationName = "Monitor";
					TestError.TestState = client.Status.ECMStatus;
				}
				else if (MeetPassCriteria())
				{
					// The pass is recorded on the client before TestResult is set.
					client.Record(true);
					TestResult = true;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsErrorFree()
		{
			// Any error type other than zero counts as an error; zero means no error.
			if (TestError.Type != 0)
			{
				return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool MeetPassCriteria()
		{
			// Before the test has finished this returns true, so an unfinished, error-free run
			// counts as meeting the criteria.
			if (IsTestFinished())
			{
				return TestResult;
			}
			return true;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Export_LogFile()
		{
			// Prepare must run before write; the state only becomes Completed after the file has
			// been written.
			PrepareExport();
			WriteExportFile();
			_testModel.TestStateData.TestState = TestState.Completed;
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
			// Date parts are appended without zero padding, so 2024-01-11 10:05:03 gives
			// "2024111105 3"-style runs like "202411110053"; different times can produce the same
			// name.
			return new StringBuilder("INSST").Append(GetSerialNumber()).Append("-").Append(now.Year)
				.Append(now.Month)
				.Append(now.Day)
				.Append(now.Hour)
				.Append(now.Minute)
				.Append(now.Second);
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
            this._localizedStringProvider = _testView.Language;
            this._localizedStringProvider.ContextList = new string[1] { "Tests" };
            this._eventPublisher = ((IKernel)kernel).EventPublisher;
            // ModuleStart is published before the model exists, so subscribers see the module
            // start even if model setup fails.
            _eventPublisher.Publish(new ModuleStartEvent(_testView.Title, 5001).GetMessage(), EventIDs.ModuleStart);
            _testModel = new TestModel(kernel, _errorDisplay, _localizedStringProvider);
            _testModel.InitTestRun();
            // Operation availability is checked before the view is built and before handlers are
            // attached, so no client events arrive during setup.
            _testModel.CheckOperationAvailability();
            InitializeView();
            _testModel.Client.ErrorOccurred += OnErrorOccurred;
            _testModel.Client.OperationCompleted += OnOperationCompleted;
            _testModel.Client.TestStatusUpdated += OnTestStatusUpdated;
            // Both the client and the test manager feed the same status handler, so it can run
            // twice for one change.
            _testModel.TestManager.TestStatusUpdated += OnTestStatusUpdated;
            _testModel.Client.MonitorUpdated += OnMonitorUpdated;
            // Operation updates share the monitor handler, which does nothing.
            _testModel.Client.OperationUpdated += OnMonitorUpdated;
            _testView.StartTestClick += OnStartTestClick;
            _testModel.SessionManager.AddTempDiagnostic += OnAddTempDiagnostic;
            _testModel.SessionManager.AddTempConfig += OnAddTempConfig;
            _testModel.FuncNextClicked += OnFuncNextClicked;
            _testModel.FuncBackClicked += OnFuncBackClicked;
            _testModel.FuncCancelClicked += OnFuncCancelClicked;
            _testModel.FuncCloseClicked += OnFuncCloseClicked;
            // Sent last, once every navigation handler is attached.
            _testModel.PublishEvent(EventIDs.FuncRefreshRenumberButtons);
        }

		 [MethodImpl(MethodImplOptions.NoInlining)]
		public void LoadUIPage()
		{
			// Loaded is set before the precheck so precheck logic sees the page as loaded.
			_testModel.TestStateData.TestState = TestState.Loaded;
			SendPrecheckStatus();
			CheckPreCheck();
		}

		 [MethodImpl(MethodImplOptions.NoInlining)]
		public void SetModel(ITestModel testModel)
		{
			_testModel = testModel;
			_testView.SetModel(testModel);
		}

		 [MethodImpl(MethodImplOptions.NoInlining)]
		public void StartTest()
		{
			BeginTest();
			// The state becomes Starting only after BeginTest returns.
			_testModel.TestStateData.TestState = TestState.Starting;
		}

		 [MethodImpl(MethodImplOptions.NoInlining)]
		public void StopTest()
		{
			_testModel.StopTest();
			_testModel.TestStateData.TestState = TestState.Suspended;
			// Reported status stays Started while the state is Suspended.
			UpdateTestStatus(TestStatus.Started.ToString(), TestState.Suspended);
		}

		 [MethodImpl(MethodImplOptions.NoInlining)]
		public void Unload()
		{
			_testModel.UnloadTest();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
		{
			// The error is stored before stopping so later status events see it and skip the pass
			// path.
			TestError = e.Error;
			_testModel.StopTest();
			ShowMessage(WARNING, TestError.ShortDescription);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnOperationCompleted(object sender, RunOperationEventArgs e)
		{
			if (IsOperationSuccessful(e.OpName, e.RunOpStatus, e.Error))
			{
				// The count is read before export so the file includes it.
				_testModel.TestStateData.DTCCount = _testModel.GetSRTCount();
				Export_LogFile();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
		{
			// Events arriving during Suspending are ignored so a stop in progress is not treated
			// as a result.
			if (_testModel.TestStateData.TestState == TestState.Suspending)
			{
				return;
			}
			CheckForTestEnding(e.Status, e.State);
			if (!IsErrorFree())
			{
				// The test is stopped only while Active; the warning is shown in every error case.
				if (_testModel.TestStateData.TestState == TestState.Active)
				{
					StopTest();
				}
				ShowMessage(WARNING, TestError.ShortDescription);
			}
			else if (MeetPassCriteria())
			{
				// Both branches publish the same completion events; only the view update differs.
				if (IsAllSetEnabled())
				{
					_testView.SetAllSetText();
					_eventPublisher.Publish("Verification complete for Aftertreatment Engine Out NOx and O2 Verification.", "EventMessage");
					_eventPublisher.Publish(new TestEvents(_testView.Title, TestEvents.VERIFICATION_COMPLETE
						.ToString()).ToString(), PublishSubTypes.Completes);
				}
				else
				{
					_testView.SetTestResult(true);
					_eventPublisher.Publish("Verification complete for Aftertreatment Engine Out NOx and O2 Verification.", "EventMessage");
					_eventPublisher.Publish(new TestEvents(_testView.Title, TestEvents.VERIFICATION_COMPLETE
						.ToString()).ToString(), PublishSubTypes.Completes);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnStartTestClick(object sender, System.EventArgs e)
		{
			StartTest();
		}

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

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSetModel(object sender, SetModelArgs e)
		{
			_testView.SetModel(_testModel);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnInit(object sender, InitArgs e)
		{
			_testView.InitView(_localizedStringProvider);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetTestActive()
		{
			_testModel.TestStateData.TestState = TestState.Active;
		}
	}
}
