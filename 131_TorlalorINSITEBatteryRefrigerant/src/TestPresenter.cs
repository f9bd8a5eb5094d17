using System;
using System.Collections.Generic;
using System.Globalization;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.BatteryRefrigerantCompressorOverrideTest
{
    /// <summary>
    /// Joins the page and the test's logic: fills the page from the ECM when it loads, starts and
    /// stops the test, and shows the status, the monitors and the errors the model reports.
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
        /// Shows the texts, the monitors with the values the ECM holds, and the status it reports.
        /// </summary>
        public void LoadUIPage()
        {
            this.view.SetTitle(this.Text(MessageIDs.Title));
            this.view.SetSubtitle(this.Text(MessageIDs.Subtitle));
            this.view.InitializeUI(this.Text(MessageIDs.StatusHeader), this.Text(MessageIDs.MonitorsHeader));
            this.view.UpdateGridHeader(this.Text(MessageIDs.ParameterText), this.Text(MessageIDs.ValueText), this.Text(MessageIDs.UnitText));
            this.model.SetMonitorParameters();
            List<string> monitors = this.model.SupportedMonitorParametersList;
            this.view.SetMonitorGridRowCount(TestConstants.FirstMonitorRow + monitors.Count);
            for (int index = 0; index < monitors.Count; index++)
            {
                ParameterDisplayInfo info = this.model.GetParameterDisplayInfo(monitors[index]);
                this.view.PopulateMonitorGrid(TestConstants.FirstMonitorRow + index, info.DisplayName, info.Unit);
                this.view.UpdateMonitorGridParameterValue(TestConstants.FirstMonitorRow + index, info.ValueText);
            }

            this.model.CheckTestStatus();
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
        /// The text of a status. The contract's message names do not tell their texts: its 24
        /// unnamed messages (1800-1823) are taken in the order of the statuses, 1800 not running
        /// ... 1822 the fan error's abort, and 1823 for Unknown.
        /// </summary>
        private string StatusText(TestStatusEnum status)
        {
            int index = status == TestStatusEnum.Unknown ? (int)MessageIDs.MsgId3767 - (int)MessageIDs.MsgId3744 : (int)status;
            return this.Text((MessageIDs)((int)MessageIDs.MsgId3744 + index));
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
        /// A read or a stop that failed: its code goes to the error display.
        /// </summary>
        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            this.errorDisplay.ShowError(e.Error);
        }

        /// <summary>
        /// A start the ECM did not take goes to the error display; a monitor's read that failed
        /// while the test runs is said in the status area.
        /// </summary>
        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            if (e.Error == RunOperationEventError.ReadOperationFailed)
            {
                this.view.UpdateStatusArea(this.Text(MessageIDs.ReadOperationFailed));
                return;
            }

            this.errorDisplay.ShowError(e.Error);
        }
    }
}
