using System;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Localization;

namespace Torlalor.JALNOTEC.ExhaustThrottleHysteresisTest
{
    /// <summary>
    /// Joins the test's page and model: it answers the page's events, starts and stops the test,
    /// and shows the status the ECM reports with the monitor parameter under it, and the errors
    /// the model reports.
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        /// <summary>
        /// The message of each status; a status the test does not know (Unknown) is one that
        /// could not be read.
        /// </summary>
        private static readonly Dictionary<TestStatus, MessageIDs> StatusMessages = new Dictionary<TestStatus, MessageIDs>
        {
            { TestStatus.SERVICE_HYST_INACTIVE, MessageIDs.TestStopped },
            { TestStatus.SERVICE_HYST_ACTIVE, MessageIDs.ServiceHystActive },
            { TestStatus.SERVICE_HYST_TEST_PASSED, MessageIDs.ServiceHystTestPassed },
            { TestStatus.SERVICE_HYST_TEST_FAILED, MessageIDs.ServiceHystTestFailed },
            { TestStatus.SERVICE_HYST_ERROR, MessageIDs.ServiceHystError },
            { TestStatus.SERVICE_HYST_COOLANT_TEMP_PROHIBITED, MessageIDs.ServiceHystCoolantTempProhibited },
            { TestStatus.SERVICE_HYST_ENGINE_SPEED_PROHIBITED, MessageIDs.ServiceHystEngineSpeedProhibited },
            { TestStatus.SERVICE_HYST_BATTERY_VOLTAGE_PROHIBITED, MessageIDs.ServiceHystBatteryVolateProhibited },
            { TestStatus.SERVICE_HYST_EXT_J1939_PROHIBITED, MessageIDs.ServiceHystExtJ1939Prohibited },
            { TestStatus.Unknown, MessageIDs.ReadOperationFailed }
        };

        private readonly ITestView testView;
        private ITestModel testModel;
        private ILocalizedStringProvider stringProvider;
        private IErrorDisplay errorDisplay;

        // The status shown, and the monitor parameter's line under it (none until it is read)
        private string statusText = string.Empty;
        private string monitorLine;

        /// <summary>
        /// The presenter of the page: it follows the page's events from now on.
        /// </summary>
        public TestPresenter(ITestView testView)
        {
            this.testView = testView;
            testView.SetModel += SetModel;
            testView.Initialize += (regKeyPath, errorDisplayValue, kernel) => Init(regKeyPath, errorDisplayValue, kernel);
            testView.LoadUIPage += LoadUIPage;
            testView.UnloadUIPage += Unload;
            testView.OnStartTest += StartTest;
            testView.OnStopTest += StopTest;
            testView.TestActiveRequested += IsTestActive;
            testView.CanExitRequested += () => !IsTestActive();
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
            testModel.ErrorOccurredInOperation += OnErrorOccurredInOperation;
            testModel.MonitorUpdated += OnMonitorUpdated;
        }

        /// <summary>
        /// Fills the page: its texts, the status the ECM reports and the monitor parameter's value.
        /// </summary>
        public void LoadUIPage()
        {
            testView.SetTitle(GetText(MessageIDs.Title));
            testView.SetSubtitle(GetText(MessageIDs.Subtitle));
            testView.InitializeUI(GetText(MessageIDs.StatusHeader));
            testModel.SetMonitorParameters();
            testModel.CheckTestStatus();
        }

        /// <summary>
        /// Starts the test; an application state that does not allow it is shown in the status
        /// area (a start the ECM did not take is shown by the error display). A running test is
        /// not started again.
        /// </summary>
        public void StartTest()
        {
            if (IsTestActive())
            {
                return;
            }

            if (testModel.StartTest() == TestState.InvalidAppState)
            {
                statusText = GetText(MessageIDs.WarningInvalidApplication);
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
        /// The page closes: the model is no longer listened to and a running test is stopped.
        /// </summary>
        public void Unload()
        {
            if (testModel == null)
            {
                return;
            }

            testModel.TestStatusUpdated -= OnTestStatusUpdated;
            testModel.ErrorOccurred -= OnErrorOccurred;
            testModel.ErrorOccurredInOperation -= OnErrorOccurredInOperation;
            testModel.MonitorUpdated -= OnMonitorUpdated;
            StopTest();
            testModel = null;
        }

        #endregion

        private bool IsTestActive()
        {
            return testModel != null && testModel.CurrentTestState == TestState.Running;
        }

        private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            MessageIDs message;
            statusText = GetText(StatusMessages.TryGetValue(e.Status, out message) ? message : MessageIDs.ReadOperationFailed);
            ShowStatusArea();
        }

        private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            monitorLine = (e.DisplayName + ": " + e.Value + " " + e.Unit).TrimEnd();
            ShowStatusArea();
        }

        /// <summary>
        /// A status that could not be read, or a stop the ECM did not take: its code goes to the
        /// error display; a status that could not be read is also said in the status area.
        /// </summary>
        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            errorDisplay?.ShowError(e.Error);
            if (e.Error == TestError.FailedToReadTestStatusEnum)
            {
                statusText = GetText(MessageIDs.ReadOperationFailed);
                ShowStatusArea();
            }
        }

        /// <summary>
        /// A start the ECM did not take, or a value that could not be read while the test runs.
        /// </summary>
        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            errorDisplay?.ShowError(e.Error);
        }

        /// <summary>
        /// The status, then the monitor parameter's line.
        /// </summary>
        private void ShowStatusArea()
        {
            testView.UpdateStatusArea(monitorLine == null ? statusText : statusText + Environment.NewLine + monitorLine);
        }

        private string GetText(MessageIDs id)
        {
            return stringProvider.GetString(id);
        }
    }
}
