using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.VGT2ElectronicActuatorInstallAndCalibration
{
    /// <summary>
    /// The presenter's other half: its services, the page's texts and controls, the procedure the
    /// page selects, and the answers to what the model reports.
    /// </summary>
    public partial class TestPresenter
    {
        private static ResourceManager resources;

        public event EventHandler<InitializationCompleteEventArgs> InitializationComplete;

        public event EventHandler<PreConditionCompleteEventArgs> PreConditionComplete;

        public event EventHandler<UnloadCompleteEventArgs> UnloadComplete;

        /// <summary>
        /// Whether the step is held by a pause (the next pause event resumes it).
        /// </summary>
        private bool Paused_VGT2IAC { get; set; }

        /// <summary>
        /// Whether the test was loaded and no error came since.
        /// </summary>
        private bool IsLoadTest { get; set; }

        /// <summary>
        /// The step's state as the device tabs show it.
        /// </summary>
        private TestStatus TestStatusValue { get; set; }

        private C1FlexGrid IACUserTable
        {
            get { return this.testView.IACUserTable; }
        }

        private ILocalizedStringProvider Localization
        {
            get
            {
                if (this.localization == null)
                {
                    this.localization = (ILocalizedStringProvider)CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0));
                    this.localization.StringTable = resources ?? (resources = new ResourceManager(
                        "Torlalor.INSITE.VGT2ElectronicActuatorInstallAndCalibration.TestResources", typeof(TestPresenter).Assembly));
                }

                return this.localization;
            }
        }

        private static IEventPublisher ProvideEventPublisher(object kernel)
        {
            return new EventPublisher();
        }

        /// <summary>
        /// The host's error display, else the common layer's.
        /// </summary>
        private static IErrorDisplay ProvideErrorDisplay(object errorDisplayValue)
        {
            return errorDisplayValue as IErrorDisplay ?? new ErrorDisplay();
        }

        /// <summary>
        /// The page gets its texts and the presenter listens to the model (set before Init).
        /// </summary>
        private void OnInitializationCompleteEvent(InitializationCompleteEventArgs e)
        {
            this.IsLoadTest = true;
            this.testView.SetTitle(this.Text(MessageIDs.Title));
            this.testView.SetSubtitle(this.Text(MessageIDs.Subtitle));
            this.testView.InitializeUI(this.Text(MessageIDs.StatusHeader), this.Text(MessageIDs.InputGridHeader));
            this.testView.UpdateInputGridHeader(this.Text(MessageIDs.NameCol), this.Text(MessageIDs.ValueCol), this.Text(MessageIDs.Procedure));
            this.testView.PopulateTestModeDropDownList(this.Text(MessageIDs.Install) + TestConstants.Comma + this.Text(MessageIDs.Calibrate));
            this.testModel.TestStatusUpdated += this.TestModel_TestStatusUpdated;
            this.testModel.ErrorOccurred += this.OnErrorOccurred;
            this.testModel.ErrorOccurredInOperation += this.OnRunOperationHandler;
            this.testModel.MonitorUpdated += this.OnMonitorUpdated;
            this.testModel.TestStopped += this.OnStopMonitor;
            this.InitializationComplete?.Invoke(this, e);
        }

        private void OnPreConditionCompleteEvent(PreConditionCompleteEventArgs e)
        {
            this.PreConditionComplete?.Invoke(this, e);
        }

        private void OnUnloadCompleteEvent(UnloadCompleteEventArgs e)
        {
            this.testModel.TestStatusUpdated -= this.TestModel_TestStatusUpdated;
            this.testModel.ErrorOccurred -= this.OnErrorOccurred;
            this.testModel.ErrorOccurredInOperation -= this.OnRunOperationHandler;
            this.testModel.MonitorUpdated -= this.OnMonitorUpdated;
            this.testModel.TestStopped -= this.OnStopMonitor;
            this.UnloadComplete?.Invoke(this, e);
        }

        private int GetInstallValue()
        {
            return this.testView.SelectedTestMode;
        }

        private int GetCalibrateValue()
        {
            return this.testView.SelectedTestMode;
        }

        private bool GetRetryValue()
        {
            return this.testView.IsRetrySelected;
        }

        /// <summary>
        /// The results table takes input while the page's data are shown.
        /// </summary>
        private void EnableUIPageControls()
        {
            this.IACUserTable.Enabled = true;
        }

        private void DisableUIPageControls()
        {
            this.IACUserTable.Enabled = false;
        }

        private void UpdateStopButton(bool state)
        {
            this.testView.SetStopButtonState(state);
        }

        /// <summary>
        /// The test's start ran on the ECM: the technician is asked for the procedure; a start the
        /// ECM refused ends the step.
        /// </summary>
        private void OnTestOperationEventPublisher(bool isOperationSucceeded)
        {
            if (isOperationSucceeded)
            {
                this.OnTestOperationEventPublisher();
                return;
            }

            this.testModel.stopMonitoring();
            this.SetStartButtonState(true);
            this.UpdateStopButton(false);
            this.ChangeTestStatus();
            this.errorDisplay.ShowError(RunOperationEventError.StartOperationFailed);
        }

        /// <summary>
        /// The results table: the procedure in its row, then the results the ECM gave.
        /// </summary>
        private void UpdateTables(IList<ParameterDisplayInfo> results)
        {
            this.AddResult(TestConstants.RoWOfProcedure, TestConstants.NameColumnIndex, this.Text(MessageIDs.Procedure));
            this.AddResult(TestConstants.RoWOfProcedure, TestConstants.ValueColumnIndex,
                this.Text(this.GetCalibrateValue() == KnownParameters.Calibratemode ? MessageIDs.Calibrate : MessageIDs.Install));
            for (int index = 0; index < results.Count; index++)
            {
                this.AddResult(TestConstants.RoWOfProcedure + 1 + index, TestConstants.NameColumnIndex, results[index].DisplayName);
                this.AddResult(TestConstants.RoWOfProcedure + 1 + index, TestConstants.ValueColumnIndex, results[index].ValueText);
            }
        }

        private void AddResult(int row, int column, string value)
        {
            this.IACUserTable[row, column] = value;
        }

        /// <summary>
        /// Shows the status the ECM reports; a running step may be stopped, an ended one not.
        /// </summary>
        private void OnTestStatusUpdated(TestState testState)
        {
            this.testView.UpdateStatusArea(this.StatusText(this.testModel.TestStatus));
            if (testState == TestState.Running)
            {
                this.UpdateStopButton(true);
            }
            else if (testState == TestState.Complete)
            {
                this.UpdateStopButton(false);
                this.ChangeTestStatus();
            }

            this.SendToTab(testState);
        }

        /// <summary>
        /// The progress bar runs yellow while the step runs and ends green, or red when the step
        /// failed or the ECM prohibited it.
        /// </summary>
        private void OnProgressStateChanged(TestState testState)
        {
            if (testState == TestState.Running)
            {
                this.testView.ShowProgressBar();
                this.testView.UpdateProgressBar(VGT2ProgressColor.VGT2FillYellow);
            }
            else if (testState == TestState.Complete)
            {
                bool failed = this.testModel.TestStatus == TestStatus.Fail || this.testModel.TestStatus == TestStatus.ECMProhibited;
                this.testView.UpdateProgressBar(failed ? VGT2ProgressColor.VGT2FillRed : VGT2ProgressColor.VGT2FillGreen);
            }
        }

        private void VGT2StopAndResetSequence()
        {
            this.StopTest();
            this.testView.ClearResults();
            this.testView.ResetStatus();
        }

        /// <summary>
        /// The text of a status; one the test does not name is shown as the ECM gives it.
        /// </summary>
        private string StatusText(TestStatus status)
        {
            switch (status)
            {
                case TestStatus.Inactive:
                    return this.Text(MessageIDs.MsgID3555);
                case TestStatus.Active:
                    return this.Text(MessageIDs.MsgID3556);
                case TestStatus.InstallComplete:
                    return this.Text(MessageIDs.MsgID3557);
                case TestStatus.Fail:
                    return this.Text(MessageIDs.MsgID3558);
                case TestStatus.ECMProhibited:
                    return this.Text(MessageIDs.MsgID3559);
                case TestStatus.CalibrationComplete:
                    return this.Text(MessageIDs.MsgID3554);
                default:
                    return this.testModel.GetDisplayValue(TestTokens.TestStatus);
            }
        }

        private string Text(MessageIDs id)
        {
            return this.Localization.GetLocalizedString(((int)id).ToString(CultureInfo.InvariantCulture));
        }
    }
}
