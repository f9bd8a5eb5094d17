using System;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.EngineFuelSupplyPumpOverrideTest
{
    /// <summary>
    /// Joins the page and the test's logic: fills the page from the ECM when it loads, starts the
    /// override once the precondition holds, stops it, and shows the status, the monitors and the
    /// errors the model reports.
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
        /// Shows the texts, the monitors with the values the ECM holds, and the precondition.
        /// </summary>
        public void LoadUIPage()
        {
            this.view.SetTitle(this.Text(MessageIDs.Title));
            this.view.SetSubtitle(this.Text(MessageIDs.Subtitle));
            this.view.InitializeUI(this.Text(MessageIDs.StatusHeader), this.Text(MessageIDs.MonitorsHeader), this.Text(MessageIDs.MonitorHeaderName),
                this.Text(MessageIDs.MonitorHeaderValue), this.Text(MessageIDs.MonitorHeaderUnits));
            List<string> monitors = this.model.SupportedMonitorParametersList;
            this.view.SetMonitorGridRowCount(TestConstants.FirstMonitorRow + monitors.Count);
            for (int index = 0; index < monitors.Count; index++)
            {
                ParameterDisplayInfo info = this.model.GetParameterDisplayInfo(monitors[index]);
                this.view.PopulateMonitorGrid(TestConstants.FirstMonitorRow + index, info.DisplayName, info.DisplayUnit);
                this.view.UpdateMonitorGridParameterValue(TestConstants.FirstMonitorRow + index, this.model.GetDisplayValue(monitors[index]));
            }

            this.CheckPrecondition();
        }

        /// <summary>
        /// Starts the override when the precondition holds; a running one is not started again.
        /// </summary>
        public void StartTest()
        {
            if (!this.IsTestActive() && this.CheckPrecondition())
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
        /// The page closes: a running override is stopped, the monitors end and the model is no
        /// longer listened to.
        /// </summary>
        public void Unload()
        {
            if (this.model == null)
            {
                return;
            }

            this.StopTest();
            this.model.StopMonitoring();
            this.model.TestStatusUpdated -= this.OnTestStatusUpdated;
            this.model.ErrorOccurred -= this.OnErrorOccurred;
            this.model.ErrorOccurredInOperation -= this.OnErrorOccurredInOperation;
            this.model.MonitorUpdated -= this.OnMonitorUpdated;
            this.model = null;
        }

        /// <summary>
        /// Checks the precondition on the ECM; true when the ECM's application enables the test
        /// and its status could be read (the status shows it, or why the test cannot run).
        /// </summary>
        private bool CheckPrecondition()
        {
            TestState state = this.model.CheckPrecondition();
            if (state == TestState.InvalidAppState)
            {
                this.view.UpdateStatusArea(this.Text(MessageIDs.InvalidApplication));
                return false;
            }

            return state == TestState.Precondition && this.model.TestStatus != TestStatus.Unknown;
        }

        private bool IsTestActive()
        {
            return this.model != null && this.model.CurrentTestState == TestState.Running;
        }

        private string Text(MessageIDs id)
        {
            return this.strings.GetLocalizedString(id.ToString());
        }

        /// <summary>
        /// The text of a status: the message of the same name; a status that has none (Unknown)
        /// is one that could not be read or is not known.
        /// </summary>
        private string StatusText(TestStatus status)
        {
            MessageIDs id;
            return Enum.TryParse(status.ToString(), out id) ? this.Text(id) : this.Text(MessageIDs.ReadOperationFailed);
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
        /// A read or a stop that failed: its code goes to the error display, its text to the status.
        /// </summary>
        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            this.errorDisplay.ShowError(e.Error);
            this.view.UpdateStatusArea(this.Text(e.Error == TestError.StopOperationFailed ? MessageIDs.StopTest : MessageIDs.ReadOperationFailed));
        }

        /// <summary>
        /// A start the ECM did not take, or a monitor's read that failed while the test runs.
        /// </summary>
        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            this.errorDisplay.ShowError(e.Error);
            if (e.Error == RunOperationEventError.ReadOperationFailed)
            {
                this.view.UpdateStatusArea(this.Text(MessageIDs.ReadOperationFailed));
            }
        }
    }
}
