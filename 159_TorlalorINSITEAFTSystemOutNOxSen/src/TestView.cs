/*
 * A COM-visible test page for the host that passes each host call and each button click on as an
 * event to the presenter, and is driven back by the presenter through ITestView to fill its
 * labels, grids, status, report files and print preview. SetHelper has to come first, because it
 * creates the presenter and hands it the model; an event raised before that finds no handler and
 * does nothing. The model reports from the monitors' thread, so the status and grid updates go
 * through OnUIThread and are queued onto the page's thread. The only other state kept is the open
 * preview form, which UnLoad and a new preview close.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.SpecialFeatures;
using VSPrinter8Lib;

namespace Torlalor.INSITE.AFTSystemOutNOxSensorTest
{
    /// <summary>
    /// The test page of the aftertreatment system out NOx sensor test: the instructions, the test's
    /// status, the monitor grid and the results grid with its report buttons (save, print, print
    /// preview). The host starts and stops the test; the page hands its calls to the presenter
    /// through the view's events.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.AFTSystemOutNOxSensorTestView.1")]
    [Guid("07EF28A4-F64E-4780-BF7C-E4959516B9E4")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, IECMTestPageOperation2, ITestView
    {
        /// <summary>
        /// Made in SetHelper; it joins itself to the page's events.
        /// </summary>
        private AFTSystemOutNOxSensorTestPresenter presenter;

        /// <summary>
        /// The print preview of the result summary, while it is open.
        /// </summary>
        private Form previewForm;

        public event EventHandler<FuncArgs> TestActiveRequested;

        public event EventHandler OnStartTest;

        public event EventHandler OnStopTest;

        public event EventHandler LoadUIPage;

        public event EventHandler UnloadUIPage;

        public event EventHandler<SetModelArgs> SetModel;

        public event EventHandler<InitArgs> Initialize;

        public event EventHandler<FuncArgs> CanExitRequested;

        public event EventHandler<System.EventArgs> SaveClicked;

        public event EventHandler<System.EventArgs> PrintClicked;

        public event EventHandler<System.EventArgs> PrintPreviewClicked;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public TestView()
            : base()
        {
            InitializeComponent();
        }

        #region Page

        /// <summary>
        /// The helper is the test's model: the presenter is made and given the model.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            // The presenter is created before SetModel is raised, so the handlers it joins are
            // already in place when the model arrives.
            this.presenter = new AFTSystemOutNOxSensorTestPresenter(this);
            this.SetModel?.Invoke(this, new SetModelArgs(GetDocument<ITestModel>(pUnkHelper)));
        }

        protected override void Init(string regKeyPath)
        {
            // The registry key path, the base page's error display and Kernel reach the presenter
            // together in one InitArgs.
            this.Initialize?.Invoke(this, new InitArgs(regKeyPath, errorDisplay, Kernel));
        }

        protected override void StartTest()
        {
            this.OnStartTest?.Invoke(this, EventArgs.Empty);
        }

        protected override void StopTest()
        {
            this.OnStopTest?.Invoke(this, EventArgs.Empty);
        }

        protected override void UnLoad()
        {
            // The presenter's unload handlers run first; only then are the preview closed and the
            // presenter reference dropped.
            this.UnloadUIPage?.Invoke(this, EventArgs.Empty);
            this.ClosePreview();
            this.presenter = null;
        }

        /// <summary>
        /// The host prints the page's result summary, or previews it.
        /// </summary>
        protected override void CanPrint(out bool bCanPrint)
        {
            // Print and preview are always offered. Print ignores bPrompt and raises the same
            // PrintClicked event as the page's Print button.
            bCanPrint = true;
        }

        protected override void Print(bool bPrompt)
        {
            this.PrintClicked?.Invoke(this, EventArgs.Empty);
        }

        protected override void CanPrintPreview(out bool bCanPrint)
        {
            bCanPrint = true;
        }

        protected override void PrintPreview()
        {
            this.PrintPreviewClicked?.Invoke(this, EventArgs.Empty);
        }

        private void pnlParent_OnLoadUIPage(object sender, EventArgs e)
        {
            this.LoadUIPage?.Invoke(this, EventArgs.Empty);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            this.SaveClicked?.Invoke(this, EventArgs.Empty);
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            this.PrintClicked?.Invoke(this, EventArgs.Empty);
        }

        private void btnPrintPreview_Click(object sender, EventArgs e)
        {
            this.PrintPreviewClicked?.Invoke(this, EventArgs.Empty);
        }

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            // RequestStatus starts as true, so with no handler attached the host may exit; a
            // handler refuses by setting it to false.
            FuncArgs args = new FuncArgs { RequestStatus = true };
            this.CanExitRequested?.Invoke(this, args);
            vbCanExit = args.RequestStatus;
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            // Unlike CanExitTest, no starting value is set here, so with no handler the answer is
            // whatever a new FuncArgs holds.
            FuncArgs args = new FuncArgs();
            this.TestActiveRequested?.Invoke(this, args);
            return args.RequestStatus;
        }

        void IECMTestPageOperation2.StartTest()
        {
            // The interface's StartTest and StopTest go through the protected overrides, so both
            // routes raise the same event.
            this.StartTest();
        }

        void IECMTestPageOperation2.StopTest()
        {
            this.StopTest();
        }

        /// <summary>
        /// Runs a change of the page on its own thread: the model reports from the monitors' thread.
        /// </summary>
        private void OnUIThread(MethodInvoker change)
        {
            // From another thread the change is queued with BeginInvoke and the caller does not
            // wait. Only the status, monitor value and results grid updates come through here; the
            // other ITestView setters touch controls directly and expect the page's thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(change);
                return;
            }
            change();
        }

        private void ClosePreview()
        {
            if (this.previewForm != null)
            {
                this.previewForm.Close();
                this.previewForm = null;
            }
        }

        /// <summary>
        /// A report file that cannot be written is shown on the error display.
        /// </summary>
        private void WriteReport(string filePath, string text)
        {
            try
            {
                // WriteAllText replaces any existing file at the path.
                File.WriteAllText(filePath, text);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                // Only I/O and access errors are caught; any other exception reaches the caller.
                // With no error display, the failure is not shown.
                errorDisplay?.ShowError(ex);
            }
        }

        #endregion

        #region ITestView

        public void UpdateStatusArea(string status)
        {
            this.OnUIThread(delegate { this.rtbStatus.Text = status; });
        }

        public void InitializeUI(string statusHeader, string monitorsHeader)
        {
            this.gbxStatus.Text = statusHeader;
            this.gbxMonitors.Text = monitorsHeader;
        }

        public void SetTitle(string title)
        {
            this.lblTitle.Text = title;
            this.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            this.lblSubtitle.Text = subTitle;
        }

        public void PopulateMonitorGrid(int row, string displayName, string unit)
        {
            this.gridMonitors[row, TestConstants.NameColumnIndex] = displayName;
            this.gridMonitors[row, TestConstants.UnitsColumnIndex] = unit;
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            this.OnUIThread(delegate
            {
                // The row is checked when the queued change runs, not when it was queued, so a row
                // past the current count is skipped without error.
                if (row < this.gridMonitors.Rows.Count)
                {
                    this.gridMonitors[row, TestConstants.ValueColumnIndex] = value;
                }
            });
        }

        /// <summary>
        /// The instructions are shown in their frame on the page.
        /// </summary>
        public DialogResult DisplayInformationMessage(string InformationMsgContent, string InformationMsgTitle)
        {
            this.gbxInstructions.Text = InformationMsgTitle;
            this.lblInstructions.Text = InformationMsgContent;
            // No dialog is shown and the result is always OK; the text stays in the instructions
            // frame until the next call.
            return DialogResult.OK;
        }

        public void SetMonitorGridRowCount(int rowCount)
        {
            // The count includes header row 0, so a rowCount of 5 gives parameter rows 1 to 4.
            this.gridMonitors.Rows.Count = rowCount;
        }

        /// <summary>
        /// The header row of both grids.
        /// </summary>
        public void UpdateGridHeader(string parameter, string value, string unit)
        {
            // Both grids share the same three columns and keep their header in row 0.
            foreach (C1.Win.C1FlexGrid.C1FlexGrid grid in new[] { this.gridMonitors, this.gridResults })
            {
                grid[0, TestConstants.NameColumnIndex] = parameter;
                grid[0, TestConstants.ValueColumnIndex] = value;
                grid[0, TestConstants.UnitsColumnIndex] = unit;
            }
        }

        public void SetResultsGridRowCount(int rowCount)
        {
            this.OnUIThread(delegate { this.gridResults.Rows.Count = rowCount; });
        }

        public void PopulateResultsGrid(int row, string displayName, string value, string unit)
        {
            this.OnUIThread(delegate
            {
                // With a row count of 3, rows 1 and 2 are written and a call for row 3 is dropped.
                if (row < this.gridResults.Rows.Count)
                {
                    this.gridResults[row, TestConstants.NameColumnIndex] = displayName;
                    this.gridResults[row, TestConstants.ValueColumnIndex] = value;
                    this.gridResults[row, TestConstants.UnitsColumnIndex] = unit;
                }
            });
        }

        public string SaveReportPath(string fileName)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.FileName = fileName;
                dialog.DefaultExt = TestConstants.FileExtension;
                dialog.Filter = "CSV (*.csv)|*.csv|Text (*.txt)|*.txt";
                // A cancelled dialog gives null. DefaultExt is added when a name is typed without
                // an extension.
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
            }
        }

        public void ReportOnSave(string filePath, StringBuilder header, StringBuilder installVerification, StringBuilder testRecord)
        {
            // The three sections are joined by one line break each, so header "H", verification
            // "I" and record "T" are written as H, newline, I, newline, T.
            this.WriteReport(filePath, header.ToString() + Environment.NewLine + installVerification + Environment.NewLine + testRecord);
        }

        public void SaveAutoReport(string filePath, StringBuilder report)
        {
            this.WriteReport(filePath, report.ToString());
        }

        /// <summary>
        /// Opens the print preview of the result summary; its Print button prints it.
        /// </summary>
        public void PrintPreviewReport(StringBuilder header, StringBuilder installVerification, StringBuilder testRecord)
        {
            // Only one preview is open at a time, because an earlier one is closed before the new
            // one is built.
            this.ClosePreview();

            // The document is built in preview mode and the title label's text names it. Each
            // Paragraph assignment adds the next block, in the order header, install verification,
            // test record.
            VSPrinter printer = new VSPrinter { Preview = true, AutoSize = true, DocName = this.lblTitle.Text };
            printer.StartDoc();
            printer.Paragraph = header.ToString();
            printer.Paragraph = installVerification.ToString();
            printer.Paragraph = testRecord.ToString();
            printer.EndDoc();

            Panel pages = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = SystemColors.AppWorkspace };
            pages.Controls.Add(printer);
            Button print = new Button { Text = "Print", Location = new Point(8, 6) };
            // The preview's Print button prints the document built above and leaves the preview
            // open.
            print.Click += delegate { printer.PrintDoc(); };
            Button close = new Button { Text = "Close", Location = new Point(88, 6) };
            Panel buttons = new Panel { Dock = DockStyle.Top, Height = 36 };
            buttons.Controls.AddRange(new Control[] { print, close });

            Form preview = new Form { Text = this.lblTitle.Text, ClientSize = new Size(760, 560), StartPosition = FormStartPosition.CenterParent };
            close.Click += delegate { preview.Close(); };
            preview.Controls.Add(pages);
            preview.Controls.Add(buttons);
            // The field is cleared only if it still refers to this form, so a stale preview
            // closing cannot wipe the reference to a newer one; after the user closes the preview,
            // UnLoad does not close it again.
            preview.FormClosed += delegate { if (this.previewForm == preview) { this.previewForm = null; } };
            this.previewForm = preview;
            // The preview is modeless and owned by the page, so the page stays usable while it is
            // open.
            preview.Show(this);
        }

        #endregion
    }
}
