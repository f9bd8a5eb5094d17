/*
 * Drives the DPF regeneration analyzer page. It reacts to the view's events, wired in the
 * constructor, and to the model's events, wired in SetModel. SetModel must run before LoadUIPage,
 * StartTest, StopTest or Unload, because those use the model without a null check. Row 0 of the
 * monitor grid is its header, so the parameter at list index i is shown in grid row i + 1. Result
 * rows are numbered by a counter that StartTest resets and each result event advances.
 */
using System;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.Helper;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    /// <summary>
    /// Joins the page and the model over ITestView and ITestModel: the page's events start, stop
    /// and load the test; the model's events become the page's status texts (TestResources), the
    /// monitor values and the rows of the results grid.
    /// </summary>
    public class AftertreatmentDPFRegenerationAnalyzerPresenter : ITestPresenter
    {
        private readonly ITestView testView;
        private ITestModel testModel;
        private IErrorDisplay errorDisplay;
        /// <summary>
        /// The last results-grid row filled. StartTest sets it to 0 and each result event
        /// pre-increments it, so the first result of a run lands in row 1.
        /// </summary>
        private int resultRow;

        public AftertreatmentDPFRegenerationAnalyzerPresenter(ITestView testView)
        {
            this.testView = testView;
            testView.Initialize += (regKeyPath, display, kernel) => this.Init(regKeyPath, display, kernel);
            testView.SetModel += this.SetModel;
            testView.LoadUIPage += this.LoadUIPage;
            testView.UnloadUIPage += this.Unload;
            testView.OnStartTest += this.StartTest;
            testView.OnStopTest += this.StopTest;
            // Exit is allowed when no model is set yet or the test is not running. The active
            // query below is the opposite, except that having no model counts as not active.
            testView.CanExitRequested += () => this.testModel == null || this.testModel.CurrentTestState != TestState.Running;
            testView.TestActiveRequested += () => this.testModel != null && this.testModel.CurrentTestState == TestState.Running;
        }

        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            // Only the error display is kept. A value that is not an IErrorDisplay leaves it null,
            // and ShowError then writes to the status area alone.
            this.errorDisplay = errorDisplayValue as IErrorDisplay;
        }

        public void SetModel(ITestModel testModel)
        {
            this.testModel = testModel;
            testModel.StatusMessageUpdated += (sender, e) => this.testView.UpdateStatusArea(TestResources.Text(e.MessageID));
            testModel.InvalidAppMessageUpdated += (sender, e) => this.testView.UpdateStatusArea(TestResources.Text(e.MessageID));
            testModel.TestStatusUpdated += (sender, e) => this.testView.UpdateStatusArea(StatusText(e.Status));
            // Error texts are looked up by a prefixed key. For example, error value E reads the
            // resource "TestError_E", and an operation error reads "RunOperationEventError_E".
            testModel.ErrorOccurred += (sender, e) => this.ShowError(TestResources.Text("TestError_" + e.Error));
            testModel.ErrorOccurredInOperation += (sender, e) => this.ShowError(TestResources.Text("RunOperationEventError_" + e.Error));
            // Adds 1 to the parameter's list index to skip the header row, matching the rows
            // PopulateMonitorGrid filled.
            testModel.MonitorUpdated += (sender, e) => this.testView.UpdateMonitorGridParameterValue(testModel.SupportedMonitorParametersList.IndexOf(e.ParameterId) + 1, e.Value);
            // Pre-increment, so the counter reset to 0 by StartTest gives row 1, then 2, and so
            // on.
            testModel.CompleteAnalysisTestResultGenerated += (sender, e) => this.testView.PopulateTestResultsGrid(++this.resultRow, e.Parameter_TestResult);
            testModel.ShowProgressBar += (sender, e) => this.testView.ShowProgressBar();
            testModel.ShowMarqueeProgressBar += (sender, e) => this.testView.ShowMarqueeProgressBar();
            testModel.CloseProgressBar += (sender, e) => this.testView.CloseProgressBar();
            testModel.PercentageUpdated += (sender, e) => this.OnPercentUpdate(e.Percentage);
            // The event reports whether printing is disabled, so the button is enabled when
            // IsDisable is false.
            testModel.ToggleButtonState += (sender, e) => this.testView.TogglePrintButtonState(!e.IsDisable);
            testModel.TestStopped += (sender, e) => this.testView.AutosizeTestResultsGridRows();
        }

        /// <summary>
        /// Texts, headers and the monitor grid with the values the ECM holds; the status the ECM
        /// reports.
        /// </summary>
        public void LoadUIPage()
        {
            this.testView.SetTitle(TestResources.Text(MessageIDs.Title));
            this.testView.SetSubtitle(TestResources.Text(MessageIDs.Subtitle));
            this.testView.InitializeUI(TestResources.Text(MessageIDs.StatusHeader), TestResources.Text(MessageIDs.MonitorHeader));
            this.testView.WriteGridHeader(TestResources.Text(MessageIDs.NameHeader), TestResources.Text(MessageIDs.ValueHeader), TestResources.Text(MessageIDs.UnitsHeader));
            this.testView.WriteTestResultsGridHeaders(TestResources.Text(MessageIDs.TestResultHeader), TestResources.Text(MessageIDs.StatusMessageHeader), TestResources.Text(MessageIDs.ResultHeader));
            // Print stays off until the model's ToggleButtonState event turns it on.
            this.testView.TogglePrintButtonState(false);
            this.PopulateMonitorGrid();
            this.CheckConnection();
        }

        public void PopulateMonitorGrid()
        {
            // One row per monitored parameter plus the header. For example, 3 parameters give 4
            // rows, with the parameters in rows 1 to 3.
            this.testView.SetMonitorGridRowCount(this.testModel.SupportedMonitorParametersList.Count + 1);
            for (int index = 0; index < this.testModel.SupportedMonitorParametersList.Count; index++)
            {
                string parameter = this.testModel.SupportedMonitorParametersList[index];
                ParameterDisplayInfo info = this.testModel.GetParameterDisplayInfo(parameter);
                this.testView.PopulateMonitorGrid(index + 1, info.DisplayName, info.DisplayUnit);
                // A parameter with no display value shows the NotAvailable text.
                this.testView.UpdateMonitorGridParameterValue(index + 1, this.testModel.GetDisplayValue(parameter) ?? TestResources.Text(MessageIDs.NotAvailable));
            }
        }

        /// <summary>
        /// A disk low on space refuses the start; else the results of the last run are cleared and
        /// the model starts the test.
        /// </summary>
        public void StartTest()
        {
            // A start while the test is running is ignored.
            if (this.testModel.CurrentTestState == TestState.Running)
            {
                return;
            }

            // When disk space is low, the status shows the LowSpace text and the grid keeps the
            // previous run's results.
            if (this.testModel.CheckForLowDiskSpace())
            {
                this.testView.UpdateStatusArea(TestResources.Text(MessageIDs.LowSpace));
                return;
            }

            // The grid and counter are cleared before the model starts, so results of the new run
            // begin at row 1.
            this.testView.ClearGrid();
            this.resultRow = 0;
            this.testModel.StartTest();
        }

        public void StopTest()
        {
            this.testModel.StopTest();
        }

        public void Unload()
        {
            // Closing the page asks the model to stop, whatever the test's state.
            this.testModel.StopTest();
        }

        public void OnPercentUpdate(int percentValue)
        {
            // The view gets both a label and the number. For example, 45 becomes "45%" and 45.
            this.testView.UpdatePercentCompleted(percentValue + "%", percentValue);
        }

        /// <summary>
        /// The ECM answers with the test's status (shown); false when it cannot be read.
        /// </summary>
        public bool CheckConnection()
        {
            // Unknown stands for a status that could not be read.
            return this.testModel.CheckTestStatus() != TestStatus.Unknown;
        }

        public bool IsFileParsed()
        {
            return this.testModel.IsFileParsed;
        }

        /// <summary>
        /// The results grid, its rows sized to their texts, ready to print.
        /// </summary>
        public C1FlexGrid prepareOfflineGrid(C1FlexGrid testResultsGrid)
        {
            // Sizes the rows of the view's results grid, then returns the grid it was given.
            this.testView.AutosizeTestResultsGridRows();
            return testResultsGrid;
        }

        public void Print(C1FlexGrid testResultsGrid)
        {
            this.testModel.PrintGrid(this.prepareOfflineGrid(testResultsGrid));
        }

        /// <summary>
        /// A status's text: by the message of the same name, else by the status's own key.
        /// </summary>
        private static string StatusText(TestStatus status)
        {
            // Active and ClutchOrServiceBrake map to messages with other names. Any other status
            // uses the MessageIDs member of the same name, and otherwise the resource
            // "TestStatus_<status>".
            MessageIDs message;
            if (status == TestStatus.Active)
            {
                return TestResources.Text(MessageIDs.MsgIdActive);
            }

            if (status == TestStatus.ClutchOrServiceBrake)
            {
                return TestResources.Text(MessageIDs.ClutchBreak);
            }

            return Enum.TryParse(status.ToString(), out message) ? TestResources.Text(message) : TestResources.Text("TestStatus_" + status);
        }

        private void ShowError(string message)
        {
            // The message always goes to the status area. A dialog, titled with the page title,
            // appears only when Init received an error display.
            this.testView.UpdateStatusArea(message);
            if (this.errorDisplay != null)
            {
                this.errorDisplay.Show(message, TestResources.Text(MessageIDs.Title));
            }
        }
    }
}
