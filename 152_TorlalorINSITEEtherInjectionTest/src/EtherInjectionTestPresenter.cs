using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.EtherInjectionTest
{
    /// <summary>
    /// Joins the test's page and model (Presenter-First): it answers the page's events, starts
    /// the test once its precondition is met and stops it, and shows the status the ECM reports
    /// with the monitored parameters. It subscribes to the test equipment's test state event
    /// (STE_TEST_STATE: the status is read again and shown) and tells it when the test has ended
    /// (STE_TEST_COMPLETE). It is the built presenter of the part; the part's TestPresenter.cs is
    /// left out of the build, being written against the view, model, status and error types of
    /// another test framework that neither the part's interfaces nor any other part has.
    /// </summary>
    public class EtherInjectionTestPresenter : ITestPresenter
    {
        /// <summary>
        /// The message of each status, paired by name.
        /// </summary>
        private static readonly Dictionary<TestStatus, MessageIDs> StatusMessages = new Dictionary<TestStatus, MessageIDs>
        {
            { TestStatus.Not_Running, MessageIDs.MsgId3506_Not_Running },
            { TestStatus.Running, MessageIDs.MsgId3499_Running },
            { TestStatus.Engine_Stopped, MessageIDs.MsgId3503_Engine_Stopped },
            { TestStatus.System_Temperature_High, MessageIDs.MsgId3508_System_Temperature_High },
            { TestStatus.Active_Fault, MessageIDs.MsgId3502_Active_Fault },
            { TestStatus.High_Engine_Speed, MessageIDs.MsgId3507_High_Engine_Speed },
            { TestStatus.Low_Engine_Speed, MessageIDs.MsgId3504_Low_Engine_Speed },
            { TestStatus.High_Torque_Request, MessageIDs.MsgId3501_High_Torque_Request },
            { TestStatus.Timer, MessageIDs.MsgId3500_Timer },
            { TestStatus.Test_Complete, MessageIDs.MsgId3505_Test_Complete },
            { TestStatus.Unknown, MessageIDs.NA_Text }
        };

        private readonly ITestView testView;
        private ITestModel testModel;
        private ILocalizedStringProvider stringProvider;
        private IErrorDisplay errorDisplay;
        private IEventPublisher eventPublisher;

        // The status shown, and a line for each monitored parameter (its token) under it
        private string statusText = string.Empty;
        private readonly Dictionary<string, string> monitorLines = new Dictionary<string, string>();
        private readonly Dictionary<string, ParameterDisplayInfo> monitorInfos = new Dictionary<string, ParameterDisplayInfo>();

        /// <summary>
        /// The presenter of the page: it follows the page's events from now on.
        /// </summary>
        public EtherInjectionTestPresenter(ITestView testView)
        {
            this.testView = testView;
            testView.SetModel += (sender, e) => SetModel(e.TestSetModel);
            testView.Initialize += (sender, e) => Init(e.RegKeyPath, e.ErrorDisplay, e.Kernel);
            testView.LoadUIPage += (sender, e) => LoadUIPage();
            testView.UnloadUIPage += (sender, e) => Unload();
            testView.OnStartTest += (sender, e) => StartTest();
            testView.OnStopTest += (sender, e) => StopTest();
            testView.TestActiveRequested += (sender, e) => e.RequestStatus = IsTestActive();
            testView.CanExitRequested += (sender, e) => e.RequestStatus = !IsTestActive();
        }

        #region ITestPresenter

        public void SetModel(ITestModel testModel)
        {
            this.testModel = testModel;
        }

        /// <summary>
        /// Keeps the host's error display, reads the texts from the test's resources, listens to
        /// the model (set before) and subscribes to the test equipment's test state event.
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            errorDisplay = errorDisplayValue as IErrorDisplay;
            stringProvider = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            stringProvider.StringTable = TestResources.ResourceManager;
            testModel.TestStatusUpdated += OnTestStatusUpdated;
            testModel.ErrorOccurred += OnErrorOccurred;
            testModel.ErrorOccurredInOperation += OnErrorOccurredInOperation;
            testModel.MonitorUpdated += OnMonitorUpdated;
            testModel.TestStopped += OnTestStopped;

            eventPublisher = new EventPublisher();
            eventPublisher.Subscribe(this, (int)EventIDs.STE_TEST_STATE, new EventHandler(OnTestStateReceived));
        }

        /// <summary>
        /// Fills the page: its texts, the status the ECM reports and the monitored parameters'
        /// values.
        /// </summary>
        public void LoadUIPage()
        {
            testView.SetTitle(GetText(MessageIDs.Title));
            testView.SetSubtitle(GetText(MessageIDs.Subtitle));
            testView.InitializeUI(GetText(MessageIDs.StatusHeader));
            foreach (string parameterId in testModel.SupportedMonitorParametersList)
            {
                monitorInfos[parameterId] = testModel.GetParameterDisplayInfo(parameterId);
                SetMonitorLine(parameterId, testModel.GetDisplayValue(parameterId));
            }
            ProcessTestState();
        }

        /// <summary>
        /// Starts the test when its precondition is met; a test the ECM calls unavailable shows
        /// that it is not supported (other failures the model reports). A running test is not
        /// started again.
        /// </summary>
        public void StartTest()
        {
            if (IsTestActive())
            {
                return;
            }

            TestState state = testModel.CheckPrecondition();
            if (state == TestState.Precondition)
            {
                state = testModel.StartTest();
            }
            if (state == TestState.InvalidAppState)
            {
                statusText = GetText(MessageIDs.TestNotSupported);
                ShowStatusArea();
            }
        }

        public void StopTest()
        {
            if (IsTestActive())
            {
                testModel.StopTest();
            }
        }

        /// <summary>
        /// The page closes: the model and the test equipment are no longer listened to and a
        /// running test is stopped.
        /// </summary>
        public void Unload()
        {
            if (testModel == null)
            {
                return;
            }

            eventPublisher?.Unsubscribe(this, (int)EventIDs.STE_TEST_STATE);
            StopTest();
            testModel.TestStatusUpdated -= OnTestStatusUpdated;
            testModel.ErrorOccurred -= OnErrorOccurred;
            testModel.ErrorOccurredInOperation -= OnErrorOccurredInOperation;
            testModel.MonitorUpdated -= OnMonitorUpdated;
            testModel.TestStopped -= OnTestStopped;
            testModel = null;
        }

        #endregion

        #region Model and test equipment events

        /// <summary>
        /// The test equipment's test state changed: the status the ECM reports is shown.
        /// </summary>
        private void OnTestStateReceived(object sender, EventArgs e)
        {
            ProcessTestState();
        }

        private void ProcessTestState()
        {
            if (testModel != null)
            {
                statusText = StatusText(testModel.CheckTestStatus());
                ShowStatusArea();
            }
        }

        private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            statusText = StatusText(e.Status);
            ShowStatusArea();
        }

        private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            if (monitorInfos.ContainsKey(e.ParameterId))
            {
                SetMonitorLine(e.ParameterId, e.Value);
                ShowStatusArea();
            }
        }

        /// <summary>
        /// The test has ended: the test equipment is told.
        /// </summary>
        private void OnTestStopped(object sender, EventArgs e)
        {
            eventPublisher?.PublishEvent((int)EventIDs.STE_TEST_COMPLETE, string.Empty);
        }

        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            ShowError(e.Error);
        }

        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            ShowError(e.Error);
        }

        #endregion

        private bool IsTestActive()
        {
            return testModel != null && testModel.CurrentTestState == TestState.Running;
        }

        private void SetMonitorLine(string parameterId, string value)
        {
            ParameterDisplayInfo info = monitorInfos[parameterId];
            lock (monitorLines)
            {
                monitorLines[parameterId] = string.Format(CultureInfo.InvariantCulture, "{0}: {1} {2}", info.DisplayName, value ?? GetText(MessageIDs.NA_Text), info.DisplayUnit).TrimEnd();
            }
        }

        /// <summary>
        /// The status, then a line for each monitored parameter in their order, built on the
        /// page's thread: the model reports from its monitors' threads too.
        /// </summary>
        private void ShowStatusArea()
        {
            Control page = testView as Control;
            if (page != null && page.InvokeRequired)
            {
                page.BeginInvoke((MethodInvoker)ShowStatusArea);
                return;
            }

            var text = new StringBuilder(statusText);
            lock (monitorLines)
            {
                foreach (string parameterId in monitorInfos.Keys)
                {
                    text.Append(Environment.NewLine).Append(monitorLines[parameterId]);
                }
            }
            testView.UpdateStatusArea(text.ToString());
        }

        /// <summary>
        /// The text of a status; a value the test does not know reads as N/A.
        /// </summary>
        private string StatusText(TestStatus status)
        {
            MessageIDs message;
            return GetText(StatusMessages.TryGetValue(status, out message) ? message : MessageIDs.NA_Text);
        }

        /// <summary>
        /// Shows an error on the page's thread: the model also reports from its monitors' thread.
        /// </summary>
        private void ShowError(object error)
        {
            Control page = testView as Control;
            if (page != null && page.InvokeRequired)
            {
                page.BeginInvoke((MethodInvoker)delegate { ShowError(error); });
                return;
            }
            errorDisplay?.ShowError(error);
        }

        /// <summary>
        /// The text of a message of the test, from its resources, by its number.
        /// </summary>
        private string GetText(MessageIDs id)
        {
            return stringProvider.GetLocalizedString(((int)id).ToString(CultureInfo.InvariantCulture));
        }
    }
}
