using System;
using System.Collections.Generic;
using System.Globalization;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.HeaterControlTest
{
    /// <summary>
    /// Joins the page and the test's logic: fills the page from the ECM when it loads, starts the
    /// test with the modes chosen for the heater and the cabin heater and stops it, and shows the
    /// status, the monitors and the errors the model reports.
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        private readonly ITestView view;
        private ITestModel model;
        private ILocalizedStringProvider strings;
        private IErrorDisplay errorDisplay;

        /// <summary>
        /// Whether Start may start the test: not on an application the test is not for, nor while
        /// it runs.
        /// </summary>
        private bool startEnabled = true;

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
            this.model.TestStopped += this.OnTestStopped;
        }

        /// <summary>
        /// Shows the texts, the inputs (heater and cabin heater, On or Off), the monitors with the
        /// values the ECM holds and the status it reports; an application the test is not for is
        /// said so and takes no start.
        /// </summary>
        public void LoadUIPage()
        {
            this.view.SetTitle(this.Text(MessageIDs.Title));
            this.view.SetSubtitle(this.Text(MessageIDs.Subtitle));
            this.view.InitializeUI(
                this.Text(MessageIDs.StatusHeader),
                this.Text(MessageIDs.MonitorsHeader),
                this.Text(MessageIDs.Inputs),
                this.Text(MessageIDs.NameText),
                this.Text(MessageIDs.ValueText),
                this.Text(MessageIDs.UnitText));
            this.view.SetComboValues(this.Text(MessageIDs.ComboVal1), this.Text(MessageIDs.ComboVal2));
            this.view.PopulateInputGrid(TestConstants.HeaterInputRow, this.model.GetParameterDisplayInfo(TestTokens.HeaterMode).DisplayName);
            this.view.PopulateInputGrid(TestConstants.CabinHeaterInputRow, this.model.GetParameterDisplayInfo(TestTokens.CabinHeaterMode).DisplayName);
            this.model.CheckPrecondition();
            List<string> monitors = this.model.SupportedMonitorParametersList;
            this.view.SetMonitorGridRowCount(TestConstants.FirstMonitorRow + monitors.Count);
            for (int index = 0; index < monitors.Count; index++)
            {
                ParameterDisplayInfo info = this.model.GetParameterDisplayInfo(monitors[index]);
                this.view.PopulateMonitorGrid(TestConstants.FirstMonitorRow + index, info.DisplayName, info.Unit);
                this.view.UpdateMonitorGridParameterValue(TestConstants.FirstMonitorRow + index, this.model.GetDisplayValue(monitors[index]) ?? this.Text(MessageIDs.NA_Text));
            }

            if (this.model.CurrentTestState == TestState.InvalidAppState)
            {
                this.view.UpdateStatusArea(this.Text(MessageIDs.MsgId3788));
                this.SetStartButtonState(false);
            }
        }

        /// <summary>
        /// Starts the test with the modes chosen; with none chosen the instructions are shown, and
        /// on an application the test is not for the status says so.
        /// </summary>
        public void StartTest()
        {
            if (!this.startEnabled)
            {
                return;
            }

            List<TestMode> modes = new List<TestMode> { (TestMode)this.view.SelectedHeaterTestMode, (TestMode)this.view.SelectedCabinTestMode };
            TestState state = this.model.StartTest(modes);
            if (state == TestState.InvalidArgState)
            {
                this.view.UpdateStatusArea(this.Text(MessageIDs.Instructions));
            }
            else if (state == TestState.Running)
            {
                this.SetStartButtonState(false);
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
            this.model.TestStopped -= this.OnTestStopped;
            this.model = null;
        }

        /// <summary>
        /// The host's Start bar has no state the page can set: Start is refused while it is off.
        /// </summary>
        public void SetStartButtonState(bool state)
        {
            this.startEnabled = state;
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
        /// The text of a status. The contract's message names do not tell their texts: they are
        /// taken in the order of the statuses' numbers (1833 inactive ... 1850 pump error aborted;
        /// 1851 is the invalid application); a number the test does not name shows N/A.
        /// </summary>
        private string StatusText(TestStatus status)
        {
            int number = (int)status;
            if (!Enum.IsDefined(typeof(TestStatus), status))
            {
                return this.Text(MessageIDs.NA_Text);
            }

            // 0-3 take 1833-1836, 7-20 take 1837-1850 (4-6 name no status).
            return this.Text((MessageIDs)((int)MessageIDs.MsgId3770 + (number < 4 ? number : number - 3)));
        }

        private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            this.view.UpdateStatusArea(this.StatusText(e.Status));
        }

        private void OnTestStopped(object sender, EventArgs e)
        {
            this.SetStartButtonState(true);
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
        /// A start the ECM did not take, or a monitor's read that failed while the test runs.
        /// </summary>
        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            this.errorDisplay.ShowError(e.Error);
        }
    }
}
