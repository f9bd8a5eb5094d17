using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.AftSCRSystemCleaningTest
{
    /// <summary>
    /// Joins the page and the test's logic: fills the page from the ECM when it loads, starts the
    /// test once the ECM reports nothing against it and the user confirms the warning, stops it,
    /// and shows the status, the monitors and the errors the model reports.
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        private readonly ITestView view;
        private ITestModel model;
        private ILocalizedStringProvider strings;
        private IErrorDisplay errorDisplay;
        private bool isTestSupported;

        /// <summary>
        /// The presenter of the page; it listens to the page's events.
        /// </summary>
        public TestPresenter(ITestView testView)
        {
            this.view = testView;
            this.view.SetModel += this.SetModel;
            this.view.Initialize += (regKeyPath, errorDisplayValue, kernel) => this.Init(regKeyPath, errorDisplayValue, kernel);
            this.view.LoadUIPage += this.LoadUIPage;
            this.view.UnloadUIPage += this.UnloadUIPage;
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
            this.strings.StringTable = CleaningTestResources.ResourceManager;
            this.model.TestStatusUpdated += this.OnTestStatusUpdated;
            this.model.ErrorOccurred += this.OnErrorOccurred;
            this.model.ErrorOccurredInOperation += this.OnErrorOccurredInOperation;
            this.model.MonitorUpdated += this.OnMonitorUpdated;
            this.model.TestStopped += this.OnTestStopped;
        }

        /// <summary>
        /// Shows the texts; when the ECM supports the test, the monitors with their values and the
        /// status it reports.
        /// </summary>
        public void LoadUIPage()
        {
            this.view.SetTitle(this.Text(MessageIDs.Title));
            this.view.SetSubtitle(this.Text(MessageIDs.Subtitle));
            this.view.InitializeUI(this.Text(MessageIDs.StatusHeader), this.Text(MessageIDs.MonitorsHeader), this.Text(MessageIDs.MonitorHeaderName),
                this.Text(MessageIDs.MonitorHeaderValue), this.Text(MessageIDs.MonitorHeaderUnits));
            this.isTestSupported = this.model.IsTestSupported();
            if (!this.isTestSupported)
            {
                this.view.UpdateStatusArea(this.Text(MessageIDs.TestNotSupported));
                return;
            }

            List<string> monitors = this.model.SupportedMonitorParametersList;
            this.view.SetMonitorGridRowCount(monitors.Count);
            for (int row = 0; row < monitors.Count; row++)
            {
                ParameterDisplayInfo info = this.model.GetParameterDisplayInfo(monitors[row]);
                this.view.PopulateMonitorGrid(row, info.DisplayName, info.DisplayUnit);
                this.view.UpdateMonitorGridParameterValue(row, this.model.GetDisplayValue(monitors[row]));
            }

            this.model.CheckPrecondition();
        }

        /// <summary>
        /// Starts the test when the ECM reports it inactive or complete (otherwise the status shows
        /// why not) and the user confirms the warning; the caution follows once it runs.
        /// </summary>
        public void StartTest()
        {
            if (!this.isTestSupported)
            {
                this.view.UpdateStatusArea(this.Text(MessageIDs.TestNotSupported));
                return;
            }

            if (this.IsTestActive())
            {
                return;
            }

            this.model.CheckPrecondition();
            if (this.model.TestStatus != TestStatus.Inactive && this.model.TestStatus != TestStatus.TisComplete)
            {
                return;
            }

            if (this.view.DisplayWarningMessage(this.Text(MessageIDs.StartWarning), this.Text(MessageIDs.WarningHeader)) != DialogResult.Yes)
            {
                return;
            }

            this.model.StartTest();
            if (this.IsTestActive())
            {
                this.view.DisplayCautionMessage(this.Text(MessageIDs.CautionMeassage), this.Text(MessageIDs.CautionMeassageHeader));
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
        /// The page closes: the continual reads end and the model is no longer listened to.
        /// </summary>
        public void UnloadUIPage()
        {
            if (this.model == null)
            {
                return;
            }

            this.model.AbortSilmulatorThread();
            this.model.TestStatusUpdated -= this.OnTestStatusUpdated;
            this.model.ErrorOccurred -= this.OnErrorOccurred;
            this.model.ErrorOccurredInOperation -= this.OnErrorOccurredInOperation;
            this.model.MonitorUpdated -= this.OnMonitorUpdated;
            this.model.TestStopped -= this.OnTestStopped;
        }

        private bool IsTestActive()
        {
            if (this.model == null)
            {
                return false;
            }

            TestState state = this.model.CurrentTestState;
            return state == TestState.Running || state == TestState.operationsucces || state == TestState.InvlaidResponseCode;
        }

        private string Text(MessageIDs id)
        {
            return this.strings.GetLocalizedString(id.ToString());
        }

        /// <summary>
        /// The text of a status; the statuses are named like their texts but for two spellings.
        /// </summary>
        private string StatusText(TestStatus status)
        {
            switch (status)
            {
                case TestStatus.TisComplete:
                    return this.Text(MessageIDs.TISComplete);
                case TestStatus.ParkingBreak:
                    return this.Text(MessageIDs.ParkingBrake);
                case TestStatus.Unknown:
                    return this.Text(MessageIDs.ReadOperationFailed);
                default:
                    return this.Text((MessageIDs)Enum.Parse(typeof(MessageIDs), status.ToString()));
            }
        }

        private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            this.view.UpdateStatusArea(this.StatusText(e.Status));
        }

        private void OnTestStopped(object sender, EventArgs e)
        {
            this.view.UpdateStatusArea(this.StatusText(this.model.TestStatus) + Environment.NewLine + this.Text(MessageIDs.StopTest));
        }

        private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            int row = this.model.SupportedMonitorParametersList.IndexOf(e.ParameterId);
            if (row >= 0)
            {
                this.view.UpdateMonitorGridParameterValue(row, e.Value);
            }
        }

        /// <summary>
        /// A read that failed: its code goes to the error display, its text to the status.
        /// </summary>
        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            this.errorDisplay.ShowError(e.Error);
            this.view.UpdateStatusArea(this.Text(MessageIDs.ReadOperationFailed));
        }

        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            this.view.UpdateStatusArea(this.Text(e.Error == RunOperationEventError.StartOperationFailed ? MessageIDs.WarningInvalidApplication : MessageIDs.ReadOperationFailed));
        }
    }
}
