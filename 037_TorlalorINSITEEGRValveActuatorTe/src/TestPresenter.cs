using System;
using System.Collections.Generic;
using System.Globalization;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.EGRValveActuatorTest
{
    /// <summary>
    /// Joins the page and the test's logic: fills the page from the ECM when it loads, starts and
    /// stops the actuator test, and shows the status, the monitors and the errors the model
    /// reports.
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        private readonly ITestView view;
        private ITestModel model;
        private ILocalizedStringProvider strings;
        private IErrorDisplay errorDisplay;

        /// <summary>
        /// The presenter of the page; it listens to the page's events.
        /// </summary>
        public TestPresenter(ITestView testView)
        {
            this.view = testView;
            this.view.SetModel += (sender, e) => this.SetModel(e.TestSetModel);
            this.view.Initialize += (sender, e) => this.Init(e.RegKeyPath, e.ErrorDisplay, e.Kernel);
            this.view.LoadUIPage += (sender, e) => this.LoadUIPage();
            this.view.UnloadUIPage += (sender, e) => this.Unload();
            this.view.OnStartTest += (sender, e) => this.StartTest();
            this.view.OnStopTest += (sender, e) => this.StopTest();
            this.view.TestActiveRequested += (sender, e) => e.RequestStatus = this.IsTestActive();
            this.view.CanExitRequested += (sender, e) => e.RequestStatus = !this.IsTestActive();
        }

        public void SetModel(ITestModel testModel)
        {
            this.model = testModel;
        }

        /// <summary>
        /// Keeps the error display, reads the texts from the test's resources and listens to the
        /// model (set before).
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            this.errorDisplay = (IErrorDisplay)errorDisplayValue;
            this.strings = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            this.strings.StringTable = TestResources.ResourceManager;
            this.model.TestStatusUpdated += this.OnTestStatusUpdated;
            this.model.ErrorOccurred += this.OnErrorOccurred;
            this.model.ErrorOccurredInOperation += this.OnErrorOccurredInOperation;
            this.model.MonitorUpdated += this.OnMonitorUpdated;
        }

        /// <summary>
        /// Shows the texts and checks the precondition (the status it reports is shown), then the
        /// monitors with the values the ECM holds; an application the test is not for shows N/A.
        /// </summary>
        public void LoadUIPage()
        {
            this.view.SetTitle(this.Text(MessageIDs.Title));
            this.view.SetSubtitle(this.Text(MessageIDs.Subtitle));
            this.view.InitializeUI(this.Text(MessageIDs.StatusHeader), this.Text(MessageIDs.MonitorsHeader));
            this.view.UpdateGridHeader(this.Text(MessageIDs.ParameterText), this.Text(MessageIDs.ValueText), this.Text(MessageIDs.UnitText));
            this.model.CheckPrecondition();
            List<string> monitors = this.model.SupportedMonitorParametersList;
            this.view.SetMonitorGridRowCount(TestConstants.FirstMonitorRow + monitors.Count);
            for (int index = 0; index < monitors.Count; index++)
            {
                ParameterDisplayInfo info = this.model.GetParameterDisplayInfo(monitors[index]);
                this.view.PopulateMonitorGrid(TestConstants.FirstMonitorRow + index, info.DisplayName, info.Unit);
                this.view.UpdateMonitorGridParameterValue(TestConstants.FirstMonitorRow + index, info.ValueText ?? this.Text(MessageIDs.NA_Text));
            }

            if (this.model.CurrentTestState == TestState.InvalidAppState)
            {
                this.view.UpdateStatusArea(this.Text(MessageIDs.NA_Text));
            }
        }

        /// <summary>
        /// Starts the test; a running one is not started again.
        /// </summary>
        public void StartTest()
        {
            if (!this.IsTestActive())
            {
                this.model.StartTest();
            }
        }

        public void StopTest()
        {
            if (this.IsTestActive())
            {
                this.model.StopTest();
            }
        }

        /// <summary>
        /// The page closes: a running test is stopped and the model is no longer listened to.
        /// </summary>
        public void Unload()
        {
            if (this.model == null)
            {
                return;
            }

            this.StopTest();
            this.model.TestStatusUpdated -= this.OnTestStatusUpdated;
            this.model.ErrorOccurred -= this.OnErrorOccurred;
            this.model.ErrorOccurredInOperation -= this.OnErrorOccurredInOperation;
            this.model.MonitorUpdated -= this.OnMonitorUpdated;
            this.model = null;
        }

        private bool IsTestActive()
        {
            return this.model != null && this.model.CurrentTestState == TestState.Running;
        }

        /// <summary>
        /// The text of a message, by its number.
        /// </summary>
        private string Text(MessageIDs id)
        {
            return this.strings.GetLocalizedString(((int)id).ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The text of a status (the three failures share one); a status the test does not name
        /// is shown as the ECM gives it.
        /// </summary>
        private string StatusText(TestStatus status)
        {
            switch (status)
            {
                case TestStatus.Inactive:
                    return this.Text(MessageIDs.Inactive);
                case TestStatus.Active:
                    return this.Text(MessageIDs.Active);
                case TestStatus.ENGINE_SPEED_DETECTED:
                    return this.Text(MessageIDs.EngineSpeed);
                case TestStatus.FAULT_CONDITIONS_DETECTED:
                    return this.Text(MessageIDs.FaultDetected);
                case TestStatus.BATTERY_VOLTAGE_LOW:
                    return this.Text(MessageIDs.BatteryLow);
                case TestStatus.TEST_PASS:
                    return this.Text(MessageIDs.TestPass);
                case TestStatus.TEST_RESPONSE_FAILED:
                case TestStatus.TEST_OVERSHOOT_FAILED:
                case TestStatus.TEST_STABILITY_FAILED:
                    return this.Text(MessageIDs.TestFailed);
                default:
                    return this.model.GetDisplayValue(TestTokens.TestStatus) ?? this.Text(MessageIDs.NA_Text);
            }
        }

        private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            this.view.UpdateStatusArea(this.StatusText(e.Status));
        }

        private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            int index = this.model.SupportedMonitorParametersList.IndexOf(e.ParameterId);
            if (index >= 0)
            {
                this.view.UpdateMonitorGridParameterValue(TestConstants.FirstMonitorRow + index, e.Value);
            }
        }

        /// <summary>
        /// A read or a stop that failed: its code goes to the error display; a value that could
        /// not be read shows N/A in the status.
        /// </summary>
        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            this.errorDisplay.ShowError(e.Error);
            if (e.Error != TestError.StopOperationFailed)
            {
                this.view.UpdateStatusArea(this.Text(MessageIDs.NA_Text));
            }
        }

        /// <summary>
        /// A start the ECM did not take (or with no connection), or a monitor's read that failed
        /// while the test runs.
        /// </summary>
        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            this.errorDisplay.ShowError(e.Error);
            if (e.Error == RunOperationEventError.ReadOperationFailed)
            {
                this.view.UpdateStatusArea(this.Text(MessageIDs.NA_Text));
            }
        }
    }
}
