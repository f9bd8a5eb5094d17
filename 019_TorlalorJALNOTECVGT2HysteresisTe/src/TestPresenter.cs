using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.JALNOTEC.AppFrameWork;
using Torlalor.JALNOTEC.AppFrameWork.Interfaces;
using Torlalor.JALNOTEC.CNL.Localization;

namespace Torlalor.JALNOTEC.VGT2HysteresisTest
{
    /// <summary>
    /// Joins the test's page and model: it answers the page's events, starts and stops the test,
    /// and shows the status the ECM reports with the monitored parameters under it.
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        /// <summary>
        /// The message of each status; a status the test does not know reads as an error.
        /// </summary>
        private static readonly Dictionary<TestStatus, MessageIDs> StatusMessages = new Dictionary<TestStatus, MessageIDs>
        {
            { TestStatus.Inactive, MessageIDs.Inactive },
            { TestStatus.Active, MessageIDs.Active },
            { TestStatus.TestPassed, MessageIDs.TestPassed },
            { TestStatus.TestFailed, MessageIDs.TestFailed },
            { TestStatus.Error, MessageIDs.Error },
            { TestStatus.ECMProhibited, MessageIDs.ECMProhibited },
            { TestStatus.CoolantTemperatureProhibited, MessageIDs.CoolantTemperatureProhibited },
            { TestStatus.EngineSpeedDetected, MessageIDs.EngineSpeedDetected },
            { TestStatus.BatteryVoltageProhibited, MessageIDs.BatteryVoltageProhibited },
            { TestStatus.ActiveDatalinkFaults, MessageIDs.ActiveDatalinkFaults },
            { TestStatus.Unknown, MessageIDs.Error }
        };

        private readonly ITestView testView;
        private ITestModel testModel;
        private ILocalizedStringProvider stringProvider;
        private IErrorDisplay errorDisplay;

        // The status shown, and a line for each monitored parameter (its token) under it, in the
        // order the model first reports them
        private string statusText = string.Empty;
        private readonly List<string> monitorOrder = new List<string>();
        private readonly Dictionary<string, string> monitorLines = new Dictionary<string, string>();

        /// <summary>
        /// The presenter of the page: it follows the page's events from now on.
        /// </summary>
        public TestPresenter(ITestView testView)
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
        /// Keeps the host's error display, reads the texts from the test's resources and listens
        /// to the model (set before).
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            errorDisplay = errorDisplayValue as IErrorDisplay;
            stringProvider = LocalizedStringProvider.FromResourceManager(TestConstants.ResourceBaseName, typeof(TestPresenter).Assembly);
            testModel.TestStatusUpdated += OnTestStatusUpdated;
            testModel.ErrorOccurred += OnErrorOccurred;
            testModel.MonitorUpdated += OnMonitorUpdated;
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
            testModel.SetMonitorParameters();
            statusText = GetText(StatusMessages[testModel.CheckTestStatus()]);
            ShowStatusArea();
        }

        /// <summary>
        /// Starts the test; a start the ECM does not take goes to the error display. A running
        /// test is not started again.
        /// </summary>
        public void StartTest()
        {
            if (IsTestActive())
            {
                return;
            }

            if (testModel.StartTest() == TestState.OperationFailed)
            {
                ShowError(RunOperationEventError.StartOperationFailed);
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
        /// The page closes: a running test is stopped and the model is no longer listened to.
        /// </summary>
        public void Unload()
        {
            if (testModel == null)
            {
                return;
            }

            StopTest();
            testModel.TestStatusUpdated -= OnTestStatusUpdated;
            testModel.ErrorOccurred -= OnErrorOccurred;
            testModel.MonitorUpdated -= OnMonitorUpdated;
            testModel = null;
        }

        #endregion

        private bool IsTestActive()
        {
            return testModel != null && testModel.CurrentTestState == TestState.Running;
        }

        private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            statusText = GetText(StatusMessages[e.Status]);
            ShowStatusArea();
        }

        private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            lock (monitorLines)
            {
                if (!monitorLines.ContainsKey(e.ParameterId))
                {
                    monitorOrder.Add(e.ParameterId);
                }
                monitorLines[e.ParameterId] = string.Format(CultureInfo.InvariantCulture, "{0}: {1} {2}", e.DisplayName, e.Value, e.Unit).TrimEnd();
            }
            ShowStatusArea();
        }

        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            ShowError(e.Error);
        }

        /// <summary>
        /// The status, then a line for each monitored parameter. It is built on the page's thread:
        /// the model reports from its monitors' threads, and a text built there could reach the
        /// page after a newer one.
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
                foreach (string parameterId in monitorOrder)
                {
                    text.Append(Environment.NewLine).Append(monitorLines[parameterId]);
                }
            }
            testView.UpdateStatusArea(text.ToString());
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

        private string GetText(MessageIDs id)
        {
            return stringProvider.GetString(id);
        }
    }
}
