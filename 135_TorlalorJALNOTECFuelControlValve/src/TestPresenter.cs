using System;
using System.Collections.Generic;
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Localization;

namespace Torlalor.JALNOTEC.FuelControlValveTest
{
    /// <summary>
    /// Joins the page and the test's logic: fills the page from the ECM when it loads, starts the
    /// test unless Battery Conservation is enabled, stops it, and shows the status, the monitors
    /// and the errors the model reports.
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
            this.view.SetModel += this.SetModel;
            this.view.Initialize += (regKeyPath, errorDisplayValue, kernel) => this.Init(regKeyPath, errorDisplayValue, kernel);
            this.view.LoadUIPage += this.LoadUIPage;
            this.view.UnloadUIPage += this.Unload;
            this.view.OnStartTest += this.StartTest;
            this.view.OnStopTest += this.StopTest;
            this.view.TestActiveRequested += this.IsTestActive;
            this.view.CanExitRequested += () => !this.IsTestActive();
        }

        public void SetModel(ITestModel testModel)
        {
            this.model = testModel;
        }

        /// <summary>
        /// Keeps the error display, reads the texts from the test's resources, sets the page's
        /// texts and listens to the model (set before).
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            this.errorDisplay = (IErrorDisplay)errorDisplayValue;
            this.strings = LocalizedStringProvider.FromResourceManager(TestConstants.ResourceBaseName, typeof(TestPresenter).Assembly);
            this.view.SetTitle(this.Text(MessageIDs.Title));
            this.view.SetSubtitle(this.Text(MessageIDs.Subtitle));
            this.view.InitializeUI(this.Text(MessageIDs.StatusHeader), this.Text(MessageIDs.MonitorsHeader));
            this.view.UpdateGridHeader(this.Text(MessageIDs.ParameterText), this.Text(MessageIDs.ValueText), this.Text(MessageIDs.UnitText));
            this.model.TestStatusUpdated += this.OnTestStatusUpdated;
            this.model.ErrorOccurred += this.OnErrorOccurred;
            this.model.ErrorOccurredInOperation += this.OnErrorOccurredInOperation;
            this.model.MonitorUpdated += this.OnMonitorUpdated;
        }

        /// <summary>
        /// Shows the monitors (their values follow the ECM from now on) and the status the ECM
        /// reports.
        /// </summary>
        public void LoadUIPage()
        {
            this.model.SetMonitorParameters();
            List<string> monitors = this.model.SupportedMonitorParametersList;
            this.view.SetMonitorGridRowCount(TestConstants.FirstMonitorRow + monitors.Count);
            for (int index = 0; index < monitors.Count; index++)
            {
                ParameterDisplayInfo info = this.model.GetParameterDisplayInfo(monitors[index]);
                this.view.PopulateMonitorGrid(TestConstants.FirstMonitorRow + index, info.DisplayName, info.DisplayUnit);
            }

            this.model.AddParametersToMonitorManager();
            this.model.CheckTestStatus();
        }

        /// <summary>
        /// Starts the test; with Battery Conservation enabled the ECM could power down while it
        /// runs, so the user is told and nothing is started.
        /// </summary>
        public void StartTest()
        {
            if (this.IsTestActive())
            {
                return;
            }

            if (this.model.IsBatteryConservationEnabled())
            {
                this.view.DisplayPopup(this.Text(MessageIDs.MsgId_3385) + Environment.NewLine + this.Text(MessageIDs.MsgId_3386), this.Text(MessageIDs.Title));
                return;
            }

            this.model.StartTest();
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

        private string Text(MessageIDs id)
        {
            return this.strings.GetString(id);
        }

        /// <summary>
        /// The text of a status: the test's own for the statuses it names, else the metadata's.
        /// </summary>
        private string StatusText(TestStatusEnum status)
        {
            switch (status)
            {
                case TestStatusEnum.Active:
                    return this.Text(MessageIDs.MsgId_3112);
                case TestStatusEnum.Inactive:
                    return this.Text(MessageIDs.MsgId_3114);
                case TestStatusEnum.ENGINE_SPEED_DETECTED:
                    return this.Text(MessageIDs.MsgId_3115);
                case TestStatusEnum.TEST_PASS:
                    return this.Text(MessageIDs.MsgId_3117);
                case TestStatusEnum.FAULT_CONDITIONS:
                    return this.Text(MessageIDs.MsgId_3120);
                case TestStatusEnum.TEST_FAIL:
                    return this.Text(MessageIDs.MsgId_3121);
                default:
                    return this.model.GetStatusParameterDisplayValue();
            }
        }

        private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            string text = this.StatusText(e.Status);
            if (text != null)
            {
                this.view.UpdateStatusArea(text);
            }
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
        /// A read or a stop that failed: its code goes to the error display.
        /// </summary>
        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            this.errorDisplay.ShowError(e.Error);
        }

        /// <summary>
        /// A start the ECM did not take, or a monitor's read that failed.
        /// </summary>
        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            this.errorDisplay.ShowError(e.Error);
        }
    }
}
