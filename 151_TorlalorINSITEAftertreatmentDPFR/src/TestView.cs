/*
 * A COM-visible page for the host's test framework that shows a test's title, status text,
 * progress bar, monitor grid, results grid and faults grid. Host calls arrive through the explicit
 * interface members and the overrides, and the page turns each into an event raised to whoever
 * subscribed, normally the presenter. The presenter in turn calls the public methods here to fill
 * labels, grids and the progress bar. In the monitor, results and faults grids, row 0 is the fixed
 * header row, so data rows start at 1.
 */
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures;
using ECMTESTAPILib;
using System;
using System.Collections.Generic;
using C1.Win.C1FlexGrid;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    [ComVisible(true)]
    [Guid("7869b017-e127-4164-8810-907f1ddc1744")]
    [ProgId("Torlalor.AftertreatmentDPFRegenerationAnalyzerView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [DesignerCategory("Form")]
    public sealed partial class TestView : ECMTestPage, IHelpInformation, IECMTestPageOperation2, IECMTestPageOperation, ITestView
    {
        /// <summary>
        /// The page talks to its presenter through the events below, and hands it the results grid
        /// to print.
        /// </summary>
        private ITestPresenter presenter;
        private IErrorDisplay errorDisplay;
        private ILocalizedStringProvider stringProvider;
        private IContextSensitiveHelpProvider helpProvider;
        /// <summary>
        /// Holds the untyped object last passed to SetHelper.
        /// </summary>
        private object helper;
        private bool blnRunning;
        private bool blnCanExit;

        public event Func<bool> CanExitRequested;
        public event Func<bool> TestActiveRequested;

        public event Action OnStartTest;
        public event Action OnStopTest;
        public event Action LoadUIPage;
        public event Action UnloadUIPage;
        public event Action<ITestModel> SetModel;
        public event Action<string, IErrorDisplay, object> Initialize;

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            // With no subscriber the host may exit; with several, the value returned by the last
            // subscriber in the delegate list decides.
            vbCanExit = (CanExitRequested == null) || CanExitRequested();
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            // The test is active only when a subscriber answers so.
            return TestActiveRequested != null && TestActiveRequested();
        }

        void IECMTestPageOperation2.StartTest()
        {
            // Goes through the protected override, which raises OnStartTest; the interface method
            // alone starts nothing.
            this.StartTest();
        }
        void IECMTestPageOperation2.StopTest()
        {
            this.StopTest();
        }

        /// <summary>
        /// The page reports an empty help GUID.
        /// </summary>
        Guid IHelpInformation.GUID => Guid.Empty;

        public void InitializeUI(string statusHeader, string monitorHeader)
        {
            this.groupBoxStatus.Text = statusHeader;
            this.groupBoxMonitor.Text = monitorHeader;
        }

        public void SetTitle(string title)
        {
            this.Text = title;
            this.lblTitle.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            this.lblSubtitle.Text = subTitle;
        }

        public void ShowProgressBar()
        {
            // Switching back from marquee needs Blocks style and a reset to 0, so that a new run
            // starts from an empty bar.
            this.progressBar.Style = ProgressBarStyle.Blocks;
            this.progressBar.Value = 0;
            this.progressBar.Visible = true;
        }

        public void CloseProgressBar()
        {
            this.progressBar.Visible = false;
        }

        public void ShowMarqueeProgressBar()
        {
            // The value is left as it is, since a marquee bar does not show it.
            this.progressBar.Style = ProgressBarStyle.Marquee;
            this.progressBar.Visible = true;
        }

        public void UpdateStatusArea(string status)
        {
            this.richTextBoxStatus.Text = status;
        }

        /// <summary>
        /// Asks the warning with OK and Cancel; the answer is the button chosen.
        /// </summary>
        public DialogResult DisplayWarningMessage(string warningMsgContent, string warningMsgTitle)
        {
            return MessageBox.Show(this, warningMsgContent, warningMsgTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
        }

        public void WriteGridHeader(string parameter, string value, string unit)
        {
            // Row 0 is the grid's fixed header row, so these cells are column titles rather than
            // data.
            this.c1FlexGridMonitorParameters[0, TestConstants.NameColumnIndex] = parameter;
            this.c1FlexGridMonitorParameters[0, TestConstants.ValueColumnIndex] = value;
            this.c1FlexGridMonitorParameters[0, TestConstants.UnitsColumnIndex] = unit;
        }

        /// <summary>
        /// The headers of the results grid and of the faults grid (the same columns).
        /// </summary>
        public void WriteTestResultsGridHeaders(string testResultHeader, string statusMessageHeader, string resultHeader)
        {
            foreach (C1FlexGrid grid in new[] { this.c1FlexGridTestResults, this.c1FlexGridFaults })
            {
                grid[0, 0] = testResultHeader;
                grid[0, 1] = statusMessageHeader;
                grid[0, 2] = resultHeader;
            }
        }

        public void UpdatePercentCompleted(string percentCompleteString, int percentValue)
        {
            // The value is clamped to the bar's range: with the default range of 0 to 100, 130
            // shows as 100 and -5 shows as 0.
            this.progressBar.Value = Math.Max(this.progressBar.Minimum, Math.Min(this.progressBar.Maximum, percentValue));
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            // The row must already exist through SetMonitorGridRowCount; data rows start at 1.
            this.c1FlexGridMonitorParameters[row, TestConstants.ValueColumnIndex] = value;
        }

        public void SetMonitorGridRowCount(int rowCount)
        {
            // The count includes the header row, so five parameters need a count of 6.
            this.c1FlexGridMonitorParameters.Rows.Count = rowCount;
        }

        public void PopulateMonitorGrid(int row, string displayName, string unit)
        {
            this.c1FlexGridMonitorParameters[row, TestConstants.NameColumnIndex] = displayName;
            this.c1FlexGridMonitorParameters[row, TestConstants.UnitsColumnIndex] = unit;
        }

        /// <summary>
        /// A check's row: its parameter, the value against the limits and the result's text; a
        /// failed check is also a row of the faults grid.
        /// </summary>
        public void PopulateTestResultsGrid(int row, Parameter_TestResults Result)
        {
            if (!Result.isDisplayOnGrid)
            {
                // A check that is not meant for display adds a row to neither grid.
                return;
            }

            List<C1FlexGrid> grids = new List<C1FlexGrid> { this.c1FlexGridTestResults };
            if (Result.parameterResult == TestResults.Fail)
            {
                grids.Add(this.c1FlexGridFaults);
            }

            foreach (C1FlexGrid grid in grids)
            {
                // The results grid writes at the caller's row, while the faults grid always
                // appends: with only its header (Count 1), the first fault lands at row 1.
                int target = grid == this.c1FlexGridTestResults ? row : grid.Rows.Count;
                // Rows are only ever added: writing row 3 into a two-row grid grows it to four
                // rows and leaves row 2 blank.
                grid.Rows.Count = Math.Max(grid.Rows.Count, target + 1);
                grid[target, 0] = Result.ParameterName;
                grid[target, 1] = Result.message;
                // The shown text is looked up by message ID through ResultMessage.
                grid[target, 2] = TestResources.Text(ResultMessage(Result.parameterResult));
            }
        }

        /// <summary>
        /// Sizes the results grid's parameter column to its texts, so that each row reads on one
        /// line; the status message column takes the width that is left.
        /// </summary>
        public void AutosizeTestResultsGridRows()
        {
            C1FlexGrid grid = this.c1FlexGridTestResults;
            // Starting from the current width means the column can widen but never narrow between
            // calls.
            int width = grid.Cols[0].Width;
            for (int row = 0; row < grid.Rows.Count; row++)
            {
                // The header row is measured too; the extra 8 pixels are padding around the text.
                width = Math.Max(width, TextRenderer.MeasureText(Convert.ToString(grid[row, 0]), this.Font).Width + 8);
            }

            grid.Cols[0].Width = width;
            // Column 1 gets what is left after column 0, column 2 and a 20-pixel margin, but at
            // least 80: a client width of 604, column 0 at 300 and column 2 at 90 give 194.
            grid.Cols[1].Width = Math.Max(80, grid.ClientSize.Width - width - grid.Cols[2].Width - 20);
        }

        public void TogglePrintButtonState(bool bEnable)
        {
            this.btnPrintTestResult.Enabled = bEnable;
        }

        private static MessageIDs ResultMessage(TestResults result)
        {
            // Any result other than Pass, Fail or Inspect shows the NotAvailable text.
            return result == TestResults.Pass ? MessageIDs.ResultPass
                : result == TestResults.Fail ? MessageIDs.ResultFail
                : result == TestResults.Inspect ? MessageIDs.ResultInspect : MessageIDs.NotAvailable;
        }
    }
}
