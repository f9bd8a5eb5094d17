using System;
using System.Collections.Generic;
using System.Globalization;
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Localization;

namespace Torlalor.JALNOTEC.ExhaustThrottleAutoZeroTest
{
    /// <summary>
    /// Joins the test's page and model: it fills the page from the ECM when it loads, starts and
    /// stops the test, and shows the status, the monitors and the errors the model reports.
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        /// <summary>
        /// The message of each status; a status the test does not name is shown as the ECM gives it.
        /// </summary>
        private static readonly Dictionary<TestStatus, MessageIDs> StatusMessages = new Dictionary<TestStatus, MessageIDs>
        {
            { TestStatus.Inactive, MessageIDs.Inactive },
            { TestStatus.Active, MessageIDs.Active },
            { TestStatus.Passed, MessageIDs.TestPassed },
            { TestStatus.Failed, MessageIDs.TestFailed },
            { TestStatus.EngineSpeedDetected, MessageIDs.EngineSpeedDetected },
            { TestStatus.FaultConditionsDetected, MessageIDs.FaultConditionsDetected },
            { TestStatus.BatteryVoltageLow, MessageIDs.BatteryVoltageLow }
        };

        private readonly ITestView testView;
        private ITestModel testModel;
        private LocalizedStringProvider stringProvider;
        private IErrorDisplay errorDisplay;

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
            testModel.ErrorOccurredInOperation += OnErrorOccurredInOperation;
            testModel.MonitorUpdated += OnMonitorUpdated;
        }

        /// <summary>
        /// Fills the page: its texts, the monitor grid with the values the ECM holds, and the
        /// status it reports; an application the test is not for is said so.
        /// </summary>
        public void LoadUIPage()
        {
            testView.SetTitle(GetText(MessageIDs.Title));
            testView.SetSubtitle(GetText(MessageIDs.Subtitle));
            testView.InitializeUI(GetText(MessageIDs.StatusHeader), GetText(MessageIDs.MonitorsHeader));
            testView.UpdateGridHeader(GetText(MessageIDs.ParameterText), GetText(MessageIDs.ValueText), GetText(MessageIDs.UnitText));
            testModel.AddParametersToMonitorManager();
            List<string> monitors = testModel.SupportedMonitorParametersList;
            testView.SetMonitorGridRowCount(TestConstants.FirstMonitorRow + monitors.Count);
            for (int index = 0; index < monitors.Count; index++)
            {
                ParameterDisplayInfo info = testModel.GetParameterDisplayInfo(monitors[index]);
                testView.PopulateMonitorGrid(TestConstants.FirstMonitorRow + index, info.DisplayName, info.Unit);
                testView.UpdateMonitorGridParameterValue(TestConstants.FirstMonitorRow + index, info.ValueText);
            }

            if (testModel.CurrentTestState == TestState.InvalidAppState)
            {
                testView.UpdateStatusArea(GetText(MessageIDs.WarningInvalidApplication));
                return;
            }

            testModel.CheckTestStatus();
        }

        /// <summary>
        /// Starts the test; a running one is not started again, and on an application the test
        /// is not for the status area says so (a start the ECM did not take is shown by the error
        /// display).
        /// </summary>
        public void StartTest()
        {
            if (IsTestActive())
            {
                return;
            }

            if (testModel.StartTest() == TestState.InvalidAppState)
            {
                testView.UpdateStatusArea(GetText(MessageIDs.WarningInvalidApplication));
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
            testModel.ErrorOccurredInOperation -= OnErrorOccurredInOperation;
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
            MessageIDs message;
            testView.UpdateStatusArea(StatusMessages.TryGetValue(e.Status, out message) ? GetText(message) : testModel.GetStatusParameterDisplayValue());
        }

        private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            int index = testModel.SupportedMonitorParametersList.IndexOf(e.ParameterId);
            if (index >= 0)
            {
                testView.UpdateMonitorGridParameterValue(TestConstants.FirstMonitorRow + index, e.Value);
            }
        }

        /// <summary>
        /// A value or status that could not be read, or a stop the ECM did not take: its code goes
        /// to the error display; a status that could not be read leaves "-" in the status area.
        /// </summary>
        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            errorDisplay?.ShowError(e.Error);
            if (e.Error == TestError.FailedToReadTestStatusEnum)
            {
                testView.UpdateStatusArea(TestConstants.NotAvailable);
            }
        }

        /// <summary>
        /// A start the ECM did not take, or a monitor's read that failed while the test runs.
        /// </summary>
        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            errorDisplay?.ShowError(e.Error);
        }

        /// <summary>
        /// The text of a message, by its number (several messages share one).
        /// </summary>
        private string GetText(MessageIDs id)
        {
            return stringProvider.GetLocalizedString(((int)id).ToString(CultureInfo.InvariantCulture));
        }
    }
}
