using System;
using System.Collections.Generic;
using System.Globalization;
using Torlalor.INSITE.CNL.Common;

namespace Torlalor.INSITE.ThermalManagementSystemManualDeaeration
{
    /// <summary>
    /// The presenter's display: texts, inputs and monitor grid filled when the page loads, the
    /// page's Start and Stop taken (the speed commands checked first), the status the ECM reports
    /// and the monitored pump speeds shown, and the errors sent to the error display.
    /// </summary>
    public partial class TestPresenter
    {
        /// <summary>
        /// The monitor grid's first value row, under its header row.
        /// </summary>
        private const int FirstMonitorRow = 1;

        /// <summary>
        /// Keeps the error display the page hands over (the host's, which keeps the last error).
        /// </summary>
        private void InitializeErrorDisplay(string regKeyPath, object errorDisplayValue, object kernel)
        {
            this.errorDisplay = (IErrorDisplay)errorDisplayValue;
        }

        /// <summary>
        /// Shows the texts, names the pumps' speed commands and the monitored feedbacks as the
        /// ECM's metadata does, and the status the ECM reports.
        /// </summary>
        private void InitializeDisplay()
        {
            this.testView.SetTitle(this.Text(MessageIDs.Title));
            this.testView.SetSubtitle(this.Text(MessageIDs.Subtitle));
            this.testView.InitializeUI(this.Text(MessageIDs.StatusHeader), this.Text(MessageIDs.MonitorsHeader), this.Text(MessageIDs.InputsHeader));
            this.testView.UpdateGridHeader(this.Text(MessageIDs.ParameterText), this.Text(MessageIDs.ValueText), this.Text(MessageIDs.UnitText));

            ParameterDisplayInfo pump1 = this.DisplayInfo(TestTokens.Pump1SpeedCommand);
            ParameterDisplayInfo pump2 = this.DisplayInfo(TestTokens.Pump2SpeedCommand);
            ParameterDisplayInfo pump3 = this.DisplayInfo(TestTokens.Pump3SpeedCommand);
            ParameterDisplayInfo pump5 = this.DisplayInfo(TestTokens.Pump5SpeedCommand);
            this.testView.SetInputParameters(pump1.DisplayName, pump2.DisplayName, pump3.DisplayName, pump5.DisplayName, pump1.DisplayUnit, pump2.DisplayUnit, pump3.DisplayUnit, pump5.DisplayUnit);

            this.testModel.SetMonitorParameters();
            List<string> monitors = this.testModel.SupportedMonitorParametersList;
            this.parameterRowMap = new Dictionary<string, int>();
            this.testView.SetMonitorGridRowCount(FirstMonitorRow + monitors.Count);
            for (int index = 0; index < monitors.Count; index++)
            {
                ParameterDisplayInfo info = this.testModel.GetParameterDisplayInfo(monitors[index]);
                this.testView.PopulateMonitorGrid(FirstMonitorRow + index, info.DisplayName, info.DisplayUnit);
                this.parameterRowMap[monitors[index]] = FirstMonitorRow + index;
            }

            this.UpdateTestStatus();
            this.EnableInput();
        }

        /// <summary>
        /// Listens to the page's Start, Stop and questions, and shows the monitored values.
        /// </summary>
        private void SubscribeToEvents()
        {
            this.testView.OnStartTest += this.OnStartTest;
            this.testView.OnStopTest += this.OnStopTest;
            this.testView.TestActiveRequested += this.OnTestActiveRequested;
            this.testView.CanExitRequested += this.OnCanExitRequested;
            this.testView.MonitorUpdated += this.OnMonitorValueShown;
        }

        /// <summary>
        /// Stops listening to the page: the handlers of the constructor and of SubscribeToEvents.
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            this.testView.Init -= this.OnInit;
            this.testView.ErrorOccurred -= this.OnErrorOccurred;
            this.testView.RunOperation -= this.OnRunOperation;
            this.testView.SetModel -= this.OnSetModel;
            this.testView.TestStatusUpdated -= this.OnTestStatusUpdated;
            this.testView.MonitorUpdated -= this.OnMonitorUpdated;
            this.testView.HideProgress -= this.OnHideProgress;
            this.testView.ShowProgress -= this.OnShowProgress;
            this.testView.EnableInput -= this.OnEnableInput;
            this.testView.DisableInput -= this.OnDisableInput;
            this.testView.PostRunOperation -= this.OnPostRunOperation;
            this.testView.PreRunOperation -= this.OnPreRunOperation;
            this.testView.Unload -= this.OnUnload;
            this.testView.OnStartTest -= this.OnStartTest;
            this.testView.OnStopTest -= this.OnStopTest;
            this.testView.TestActiveRequested -= this.OnTestActiveRequested;
            this.testView.CanExitRequested -= this.OnCanExitRequested;
            this.testView.MonitorUpdated -= this.OnMonitorValueShown;
        }

        /// <summary>
        /// Shows an error on the error display.
        /// </summary>
        private void ShowError(Enum eventId, int errorCode, string supportText)
        {
            this.errorDisplay.ShowError(new ErrorObject(eventId, errorCode, supportText));
        }

        /// <summary>
        /// The ECM can no longer be reached: said on the error display.
        /// </summary>
        private void HandleCommunicationFailure()
        {
            this.ShowError(EventIDs.CNLC_Commfailure, 0, string.Empty);
        }

        /// <summary>
        /// Shows the status the ECM reports.
        /// </summary>
        private void UpdateTestStatus()
        {
            TestStatusEnum status = this.testModel.CheckTestStatus();
            int index = Array.IndexOf(Enum.GetValues(typeof(TestStatusEnum)), status);
            this.testView.UpdateStatusArea(this.Text(MessageIDs.MsgId3724 + index));
        }

        /// <summary>
        /// The speed commands can be changed while the test does not run (they go with its start).
        /// </summary>
        private bool EnableInput()
        {
            bool enabled = this.testModel.GetTestState() != TestState.Running;
            this.testView.ChangeInputsState(enabled);
            return enabled;
        }

        private bool DisableInput()
        {
            this.testView.ChangeInputsState(false);
            return true;
        }

        /// <summary>
        /// No speed command is changed while the start or stop operation runs.
        /// </summary>
        private void PrepareRunOperation()
        {
            this.DisableInput();
        }

        /// <summary>
        /// After the start or stop operation, or the test's end: the running icon and progress bar
        /// follow the test, and the status shows (a refused speed command keeps its text).
        /// </summary>
        private void CompleteRunOperation()
        {
            if (this.testModel.GetTestState() == TestState.Running)
            {
                this.ChangeStartButtonState(true);
                this.testView.ShowProgressBar();
            }
            else
            {
                this.testView.HideProgressBar();
            }

            if (this.testModel.CurrentTestState != TestState.InvalidArg)
            {
                this.UpdateTestStatus();
            }
        }

        /// <summary>
        /// The page's Start: each pump's speed command must be a whole number from 0 to 100 (else
        /// nothing is sent and the status says so); they go to the model, which starts the test.
        /// </summary>
        private void OnStartTest(object sender, EventArgs e)
        {
            if (this.testModel.GetTestState() == TestState.Running)
            {
                return;
            }

            string pump1, pump2, pump3, pump5;
            this.testView.GetSelectedInputs(out pump1, out pump2, out pump3, out pump5);
            foreach (string command in new[] { pump1, pump2, pump3, pump5 })
            {
                int value;
                if (!int.TryParse(command, NumberStyles.Integer, CultureInfo.CurrentCulture, out value) || !this.Validate(value))
                {
                    this.testModel.CurrentTestState = TestState.InvalidArg;
                    this.testView.UpdateStatusArea(this.Text(MessageIDs.LimitTooltip));
                    return;
                }
            }

            this.testModel.SetSelectedInputs(pump1, pump2, pump3, pump5);
            this.StartTest();
        }

        private void OnStopTest(object sender, EventArgs e)
        {
            this.StopTest();
        }

        private void OnTestActiveRequested(object sender, FuncArgs e)
        {
            e.RequestStatus = this.testModel != null && this.testModel.GetTestState() == TestState.Running;
        }

        private void OnCanExitRequested(object sender, FuncArgs e)
        {
            e.RequestStatus = this.testModel == null || this.testModel.GetTestState() != TestState.Running;
        }

        /// <summary>
        /// A monitored pump speed feedback goes to its row of the monitor grid.
        /// </summary>
        private void OnMonitorValueShown(object sender, MonitorUpdatedEventArgs e)
        {
            int row;
            if (this.parameterRowMap != null && this.parameterRowMap.TryGetValue(e.ParameterId, out row))
            {
                this.testView.UpdateMonitorGridParameterValue(row, e.Value);
            }
        }

        private ParameterDisplayInfo DisplayInfo(int token)
        {
            return this.testModel.GetParameterDisplayInfo(token.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// A text of the test, by its message number.
        /// </summary>
        private string Text(MessageIDs id)
        {
            return this.localizedString.GetLocalizedString(((int)id).ToString(CultureInfo.InvariantCulture));
        }
    }
}
