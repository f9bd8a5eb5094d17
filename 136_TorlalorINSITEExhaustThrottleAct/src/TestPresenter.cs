using System;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.CNL.Common;
using System.Windows.Forms;
using Torlalor.CNL.Common;
using Torlalor.CNL.Common.Events;
using Torlalor.Components.CompactMessage;
using Torlalor.INSITE.CNL.Factory;

namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
#if ERROR_ARGS_COPY_LEFT_OUT
    // A shorter copy of ErrorOccurredEventArgs: the fuller one (TestErrorEventArgs.cs: the
    // TestError, the error behind it and the text for the message) is built.
    /// <summary>
    /// Carries the TestError raised by the test logic to whoever shows it.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor for use by the publisher of the event.
        /// </summary>
        /// <param name="error">Occurred error</param>
        public ErrorOccurredEventArgs(TestError error)
        {
            Error = error;
        }

        /// <summary>
        /// Error occured during the test
        /// </summary>
        public TestError Error { get; set; }
    }
#endif

    /// <summary>
    /// Carries one monitored parameter id and its value, both as text ready for display.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Constructs the <see cref="MonitorUpdatedEventArgs"/>.
        /// </summary>
        /// <param name="parameterId">The parameter id.</param>
        /// <param name="value">The value.</param>
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            this.ParameterId = parameterId;
            this.Value = value;
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public string Value { get; set; }
        // Disable AI code comments warning.
#pragma warning disable 1591

        /// <summary>
        /// Gets the parameter identifier.
        /// </summary>
        public string ParameterId { get; set; }

#pragma warning restore 1591
    }

/// <summary>
/// The presentation logic module for the module.
/// </summary>
    public class TestPresenter : ITestPresenter
    {
        //UI associated with this presenter
        private ITestView _view;
        //Runtime data associated with this presenter
         private ITestModel _model;

         /// <summary>
         /// These references stay null until the presenter is given its init data.
         /// </summary>
         private ILocalizedStringProvider _localized;
         private object _kernelRef;
         private IEventPublisher _eventPublisher;
         private IErrorDisplay _errorDisplay;
        /// <summary>
        /// Gets the current status of the currently running test, mapped to a more friendly name.
        /// </summary>
        private Dictionary<string, int> ExternalStatusMap =
            new Dictionary<string, int>()
            {
                { "Idle", (int)TestState.Initialize },
                { ".1 in testing", (int)TestState.Running },
                { "Idle - Post verification", (int)TestState.Stopped}
            };

        /// <summary>
        /// This constructor leaves the view null, so the presenter has no screen attached.
        /// </summary>
        public TestPresenter()
        {
        }

        /// <summary>
        /// The status texts: the messages MsgId3228 to MsgId3237, named by number only, taken in
        /// the order of the statuses.
        /// </summary>
        private static readonly Dictionary<TestStatusEnum, MessageIDs> StatusMessages = new Dictionary<TestStatusEnum, MessageIDs>
        {
            { TestStatusEnum.INACTIVE, MessageIDs.MsgId3228 },
            { TestStatusEnum.ACTIVE, MessageIDs.MsgId3229 },
            { TestStatusEnum.ENGINE_SPEED_DETECTED, MessageIDs.MsgId3230 },
            { TestStatusEnum.FAULT_CONDITIONS_DETECTED, MessageIDs.MsgId3231 },
            { TestStatusEnum.BATTERY_VOLTAGE_LOW, MessageIDs.MsgId3232 },
            { TestStatusEnum.TEST_PASS, MessageIDs.MsgId3233 },
            { TestStatusEnum.TEST_RESPONSE_FAILED, MessageIDs.MsgId3234 },
            { TestStatusEnum.TEST_OVERSHOOT_FAILED, MessageIDs.MsgId3235 },
            { TestStatusEnum.TEST_STABILITY_FAILED, MessageIDs.MsgId3236 },
            { TestStatusEnum.Unknown, MessageIDs.MsgId3237 }
        };

        // The monitor grid's parameters: row i + 1 shows parameter i
        private readonly List<string> _monitorParameters = new List<string>();

        // The ECM does not enable the test: the page only shows it
        private bool _readOnly;

        /// <summary>
        /// Constructs the <see cref="TestPresenter"/> class, which follows the view's events.
        /// </summary>
        /// <param name="testView">The test view.</param>
        public TestPresenter(ITestView testView)
        {
            _view = testView;
            RegisterEvents();
        }

        /// <summary>
        /// Whether the presenter has a view to show the test on.
        /// </summary>
        private bool IsViewCreated()
        {
            return _view != null;
        }

        public void SetModel(ITestModel testModel)
        {
            _model = testModel;
            RegisterEventSubscriptions();
        }

        /// <summary>
        /// Fills the page: its texts; when the ECM enables the test, the monitor grid (name, unit
        /// and value read from the ECM) and the test status; else the page only says so.
        /// </summary>
        public void LoadUIPage()
        {
            if (!IsViewCreated() || !IsInitialized() || _model == null)
            {
                return;
            }
            _view.SetTitle(Text(MessageIDs.Title));
            _view.SetSubtitle(Text(MessageIDs.Subtitle));
            _view.InitializeUI(Text(MessageIDs.StatusHeader), Text(MessageIDs.MonitorsHeader));
            _view.UpdateGridHeader(Text(MessageIDs.ParameterText), Text(MessageIDs.ValueText), Text(MessageIDs.UnitText));
            _model.Load();
            if (_model.CurrentTestState == TestState.InvalidAppState)
            {
                SetReadOnlyMode();
                return;
            }

            _model.SetMonitorParameters();
            _monitorParameters.Clear();
            _monitorParameters.AddRange(_model.SupportedMonitorParametersList);
            _view.SetMonitorGridRowCount(_monitorParameters.Count + 1);
            for (int i = 0; i < _monitorParameters.Count; i++)
            {
                ParameterDisplayInfo info = _model.GetParameterDisplayInfo(_monitorParameters[i]);
                _view.PopulateMonitorGrid(i + 1, info.DisplayName, info.Unit);
                _view.UpdateMonitorGridParameterValue(i + 1, info.ValueText);
            }
            ShowStatus(_model.CheckTestStatus());
            PublishExternalStatus();
        }

        /// <summary>
        /// Takes the kernel, the host's error display, the test's texts and the event publisher.
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            _kernelRef = kernel;
            _errorDisplay = errorDisplayValue as IErrorDisplay;
            _localized = (ILocalizedStringProvider)CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0));
            _localized.StringTable = TestResources.ResourceManager;
            _eventPublisher = new EventPublisher();
        }

        /// <summary>
        /// Whether Init has given the presenter its texts and event publisher.
        /// </summary>
        private bool IsInitialized()
        {
            return _localized != null && _eventPublisher != null;
        }

        /// <summary>
        /// Starts the test once the user has read the instructions (Cancel starts nothing). A test
        /// that runs is not started again; one the ECM does not enable (read again) is refused.
        /// </summary>
        public void StartTest()
        {
            if (_model == null || !IsInitialized() || IsTestRunning())
            {
                return;
            }
            _model.Load();
            if (_model.CurrentTestState == TestState.InvalidAppState)
            {
                SetReadOnlyMode();
                return;
            }
            _readOnly = false;
            MessageHandler.ShowOkCancelMessage(MessageIDs.Instructions, OnInstructionsAnswered);
        }

        private void OnInstructionsAnswered(object sender, CNLMessageEventArgs e)
        {
            if (e.Button != MessageButton.OK)
            {
                return;
            }
            if (_model.StartTest() == TestState.Running)
            {
                PublishExternalStatus();
            }
        }

        public void StopTest()
        {
            if (!IsTestRunning())
            {
                return;
            }
            _model.StopTest();
        }

        public void Unload()
        {
            CleanUpResources();
        }

        private void OnErrorOccurred(object o, ErrorOccurredEventArgs s)
        {
            ShowError(_localized.GetLocalizedString(s.ErrorValue.ToString()), s.ExtendedTextForErrorMessage);
        }

        /// <summary>
        /// An operation the ECM did not run is reported; a value that could not be read is told
        /// in a message.
        /// </summary>
        private void OnRunOperationCompleted(object o, RunOperationEventArgs s)
        {
            if (s.ErrorValue == RunOperationEventError.ReadOperationFailed)
            {
                OnViewThread(() => MessageHandler.ShowInformationalMessage(MessageIDs.ReadOperationFailed));
                return;
            }
            ShowError(_localized.GetLocalizedString(s.ErrorValue.ToString()), s.ExtendedTextForErrorMessage);
        }

        private void OnStatusUpdated(object o, TestStatusUpdatedEventArgs s)
        {
            ShowStatus(s.Status);
        }

        /// <summary>
        /// A monitored parameter's new value goes to its grid row.
        /// </summary>
        private void OnMonitorUpdated(object o, MonitorUpdatedEventArgs s)
        {
            int row = _monitorParameters.IndexOf(s.ParameterId);
            if (row >= 0)
            {
                _view.UpdateMonitorGridParameterValue(row + 1, s.Value);
            }
        }

        private void OnRunOperation(object sender, EventArgs e)
        {
            StartTest();
        }

        /// <summary>
        /// The page may be left while the test does not run.
        /// </summary>
        private void OnRequestFunctionQuerySupported(object sender, FuncArgs e)
        {
            e.RequestStatus = !IsTestRunning();
        }

        private void OnRequestFunctionQueryActive(object sender, FuncArgs e)
        {
            e.RequestStatus = IsTestRunning();
        }

        /// <summary>
        /// The test has ended: its final status goes to the server log, and its state out.
        /// </summary>
        private void OnQueryFunctionStateCompleted(object sender, EventArgs e)
        {
            TestStatusEnum status = _model.TestStatus;
            MessageHandler.ShowLogMessage(Text(MessageIDs.Title), StatusText(status),
                new MessageID((int)StatusMessages[StatusMessages.ContainsKey(status) ? status : TestStatusEnum.Unknown], string.Empty, MessageFiles.APPLICATION));
            PublishExternalStatus();
        }

        private void OnStopTest(object sender, EventArgs e)
        {
            StopTest();
        }

        private void OnUserInputValueChanged(object sender, EventArgs e)
        {
        }

        private void OnUserInputCleared(object sender, EventArgs e)
        {
        }

        private void OnSetModel(object sender, SetModelArgs e)
        {
            SetModel(e.TestSetModel);
        }

        private void OnInit(object sender, InitArgs e)
        {
            Init(e.RegKeyPath, e.ErrorDisplay, e.Kernel);
        }

        /// <summary>
        /// Follows the view's events.
        /// </summary>
        private void RegisterEvents()
        {
            _view.SetModel += OnSetModel;
            _view.Initialize += OnInit;
            _view.LoadUIPage += (sender, e) => LoadUIPage();
            _view.UnloadUIPage += (sender, e) => Unload();
            _view.OnStartTest += OnRunOperation;
            _view.OnStopTest += OnStopTest;
            _view.TestActiveRequested += OnRequestFunctionQueryActive;
            _view.CanExitRequested += OnRequestFunctionQuerySupported;
        }

        /// <summary>
        /// Follows the model's events.
        /// </summary>
        private void RegisterEventSubscriptions()
        {
            _model.TestStatusUpdated += OnStatusUpdated;
            _model.ErrorOccurred += OnErrorOccurred;
            _model.ErrorOccurredInOperation += OnRunOperationCompleted;
            _model.MonitorUpdated += OnMonitorUpdated;
            _model.TestStopped += OnQueryFunctionStateCompleted;
        }

        /// <summary>
        /// The ECM does not enable the test: the page says so and Start is refused.
        /// </summary>
        private void SetReadOnlyMode()
        {
            _readOnly = true;
            _view.UpdateStatusArea(_localized.GetLocalizedString("TestNotEnabled"));
        }

        /// <summary>
        /// Whether the model's test runs.
        /// </summary>
        private bool IsTestRunning()
        {
            return _model != null && _model.CurrentTestState == TestState.Running;
        }

        /// <summary>
        /// The page closes: the model is no longer listened to (the page shows nothing more), a
        /// running test is stopped and the model is let go.
        /// </summary>
        private void CleanUpResources()
        {
            if (_model == null)
            {
                return;
            }
            _model.TestStatusUpdated -= OnStatusUpdated;
            _model.ErrorOccurred -= OnErrorOccurred;
            _model.ErrorOccurredInOperation -= OnRunOperationCompleted;
            _model.MonitorUpdated -= OnMonitorUpdated;
            _model.TestStopped -= OnQueryFunctionStateCompleted;
            _model.StopTest();
            _model = null;
        }

        /// <summary>
        /// The model's state under its external name, for those who follow the test's state.
        /// </summary>
        private void PublishExternalStatus()
        {
            foreach (KeyValuePair<string, int> status in ExternalStatusMap)
            {
                if (status.Value == (int)_model.CurrentTestState)
                {
                    _eventPublisher.Publish(status.Key, EventIDs.TestStatusUpdated);
                }
            }
        }

        private void ShowStatus(TestStatusEnum status)
        {
            _view.UpdateStatusArea(StatusText(status));
        }

        private static string StatusText(TestStatusEnum status)
        {
            MessageIDs message;
            return Text(StatusMessages.TryGetValue(status, out message) ? message : MessageIDs.MsgId3237);
        }

        private static string Text(MessageIDs message)
        {
            return MessageHandler.GetMessageText(message);
        }

        /// <summary>
        /// An error on the host's error display, with what the ECM or kernel said.
        /// </summary>
        private void ShowError(string text, string extendedText)
        {
            string message = string.IsNullOrEmpty(extendedText) ? text : text + ": " + extendedText;
            OnViewThread(() => _errorDisplay?.ShowError(message));
        }

        /// <summary>
        /// Runs on the page's thread: the model also reports from its monitors' threads.
        /// </summary>
        private void OnViewThread(Action action)
        {
            Control page = _view as Control;
            if (page != null && page.InvokeRequired)
            {
                page.BeginInvoke((MethodInvoker)delegate { action(); });
                return;
            }
            action();
        }
    }
}
