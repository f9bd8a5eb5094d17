using System;
using System.Globalization;
using System.Text;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.IgnitionSystemOverrideTest
{
    /// <summary>
    /// The presenter's other half: its joining to the page and the model, the page's texts and
    /// coils, the status texts, the ECM's data in the log and the abort of a test.
    /// </summary>
    public partial class TestPresenter
    {
        /// <summary>
        /// The ECM reports a test it has ended as inactive.
        /// </summary>
        private const int STATUS_COMPLETE = (int)TestStatus.Inactive;

        /// <summary>
        /// The running test's status is read from the ECM once a second.
        /// </summary>
        private const double StatusPollingInterval = 1000;

        /// <summary>
        /// The coils the running test holds in ToolOverride: the stop restores them.
        /// </summary>
        private uint[] _overriddenCoils = new uint[0];

        /// <summary>
        /// An abort is under way: the errors it meets while it logs are not aborts of their own.
        /// </summary>
        private bool _aborting;

        private bool IsTestActive
        {
            get { return _testModel != null && _testModel.CurrentTestState == TestState.Running; }
        }

        private void AttachToView()
        {
            _testView.SetModel += OnSetModel;
            _testView.SetModel += (sender, args) => ListenToModel(true);
            _testView.Initialize += OnInit;
            _testView.LoadUIPage += OnLoadUIPage;
            _testView.UnloadUIPage += (sender, args) => Unload();
            _testView.OnStartTest += (sender, args) => StartTest();
            _testView.OnStopTest += (sender, args) => StopTest();
            _testView.TestActiveRequested += (sender, args) => args.RequestStatus = IsTestActive;
            _testView.CanExitRequested += (sender, args) => args.RequestStatus = !IsTestActive;
        }

        private void ListenToModel(bool listen)
        {
            _testModel.TestStatusUpdated -= OnTestStatusUpdated;
            _testModel.ErrorOccurred -= OnErrorOccurred;
            _testModel.ErrorOccurredInOperation -= OnErrorOccurredInOperation;
            if (listen)
            {
                _testModel.TestStatusUpdated += OnTestStatusUpdated;
                _testModel.ErrorOccurred += OnErrorOccurred;
                _testModel.ErrorOccurredInOperation += OnErrorOccurredInOperation;
            }
        }

        /// <summary>
        /// The page's texts, the status the ECM reports and as many coils as the ECM has, each in
        /// Normal; an ECM that has no status of the test shows N/A and offers no coil.
        /// </summary>
        private void OnLoadUIPage(object sender, EventArgs args)
        {
            LoadUIPage();
            _testView.InitializeUI(Text(MessageIDs.StatusHeader), Text(MessageIDs.IgnitionCoilsHeader), Text(MessageIDs.SelectAllText), Text(MessageIDs.RestoreAllText));
            _testView.SetSubtitle(Text(MessageIDs.Subtitle));
            int coils = 0;
            if (_testModel.CheckPrecondition() == TestState.InvalidAppState)
            {
                _testView.UpdateStatusArea(Text(MessageIDs.NA_Text));
            }
            else
            {
                int.TryParse(_testModel.GetDisplayValue(TestTokens.NumberOfIgnitionCoils), NumberStyles.Integer, CultureInfo.InvariantCulture, out coils);
            }

            _testView.LoadIgnitionCoils(coils);
            _testView.SetSelectButtonState(coils > 0);
            _testView.SetRestoreButtonState(coils > 0);
        }

        private void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs args)
        {
            if (IsTestActive)
            {
                _testModel.CheckTestStatus();
            }
        }

        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs args)
        {
            TestAbort(LanguageResources.ErrorInRunOperation, null);
        }

        /// <summary>
        /// The test ends on the page with an error: the status is no longer followed, the error is
        /// shown and logged. A test the ECM still runs stays active, to be stopped.
        /// </summary>
        private void TestAbort(string errorInfo, Exception exception)
        {
            if (_aborting)
            {
                return;
            }

            _aborting = true;
            try
            {
                EndTimer();
                _testView.UpdateStatusArea(errorInfo);
                LogAbortInformation(AddLogAbortTopInformation(errorInfo).ToString());
                if (_errorDisplay != null)
                {
                    _errorDisplay.ShowError(exception ?? (object)errorInfo);
                }
            }
            finally
            {
                _aborting = false;
            }
        }

        /// <summary>
        /// Starts the test with the coils selected on the page.
        /// </summary>
        private bool RunECMOperation(out RunOperationEventError errorInfo)
        {
            errorInfo = RunOperationEventError.StartOperationFailed;
            StartTest();
            return IsTestActive;
        }

        /// <summary>
        /// The engine run time and distance the ECM reports, a line each.
        /// </summary>
        private void SetEngineRunTimeandMileageHoursToLog(ref StringBuilder messageAppender)
        {
            foreach (int token in new[] { TestTokens.Engine_Run_Time, TestTokens.Engine_Distance })
            {
                ParameterDisplayInfo info = _testModel.GetParameterDisplayInfo(token.ToString(CultureInfo.InvariantCulture));
                messageAppender.Append(String.Format("{0}   {1}", info.DisplayName, info.ValueText ?? Text(MessageIDs.NA_Text)));
                messageAppender.Append(Environment.NewLine);
            }
        }

        /// <summary>
        /// The engine serial number and ECM code the log entries start with.
        /// </summary>
        private void ReadLogData()
        {
            Common.SerialNumber = _testModel.GetDisplayValue(TestTokens.System_Serial_Number.ToString(CultureInfo.InvariantCulture));
            Common.EcmDescription = _testModel.GetDisplayValue(TestTokens.ECM_Code.ToString(CultureInfo.InvariantCulture));
        }

        private string StatusText(TestStatus status)
        {
            switch (status)
            {
                case TestStatus.Inactive:
                    return Text(MessageIDs.Inactive);
                case TestStatus.Active:
                    return Text(MessageIDs.Active);
                case TestStatus.EngineRunning:
                    return Text(MessageIDs.EngineRunning);
                case TestStatus.FuelShutOffValveOn:
                    return Text(MessageIDs.FuelShutOffValveOn);
                case TestStatus.I2CMTimeout:
                    return Text(MessageIDs.I2CMTimeout);
                case TestStatus.TimerExpired:
                    return Text(MessageIDs.TimerExpired);
                default:
                    return Text(MessageIDs.NA_Text);
            }
        }

        private string Text(MessageIDs id)
        {
            return _stringLocalizer.GetLocalizedString(((int)id).ToString(CultureInfo.InvariantCulture));
        }
    }
}
