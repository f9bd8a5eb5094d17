/*
 * Serves as a WinForms test page that the shell drives and that forwards each shell call (helper,
 * init, start, stop, unload, load) as an event to the presenter it creates, while the presenter
 * calls back through the ITestView methods to fill the title, status box and monitor grid. Each
 * event is raised with a null check, so an event with no handler does nothing. The status text and
 * monitor values may be set from another thread and are posted to the page's thread; the other
 * view methods run on the calling thread.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AftSCRSystemCleaningTest
{
    /// <summary>
    /// The test's page: title, status area and monitor grid (name, value, units); the shell starts
    /// and stops the test through the page's test operations. Its events go to the presenter it
    /// makes.
    /// </summary>
    [Guid("D0606DCF-EB67-4A93-B35D-1B8F52EF79A7")]
    [ComVisible(true)]
    [ProgId("Torlalor.AftSCRSystemCleaning2View.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, IECMTestPageOperation2, IHelpInformation, ITestView
    {
        private readonly ITestPresenter presenter;

        public TestView()
        {
            this.InitializeComponent();
            // The controls already exist when the presenter is given the page, because
            // InitializeComponent runs first.
            this.presenter = new TestPresenter(this);
        }

        public event Func<bool> CanExitRequested;

        public event Func<bool> TestActiveRequested;

        public event Action OnStartTest;

        public event Action OnStopTest;

        public event Action LoadUIPage;

        public event Action UnloadUIPage;

        public event Action<ITestModel> SetModel;

        public event Action<string, IErrorDisplay, object> Initialize;

        #region ECMTestPage

        /// <summary>
        /// The helper is the test's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            // The helper object the shell gives becomes the model and is handed on through
            // SetModel; with no handler, it is not kept anywhere.
            this.SetModel?.Invoke(this.GetDocument<ITestModel>(pUnkHelper));
        }

        protected override void Init(string regKeyPath)
        {
            // The error display and kernel come from the ECMTestPage base and travel with the
            // registry path.
            this.Initialize?.Invoke(regKeyPath, this.errorDisplay, this.Kernel);
        }

        protected override void UnLoad()
        {
            this.UnloadUIPage?.Invoke();
        }

        protected override void StartTest()
        {
            this.OnStartTest?.Invoke();
        }

        protected override void StopTest()
        {
            this.OnStopTest?.Invoke();
        }

        protected override void DisplayHelp()
        {
            // Help is shown only when the shell provides context help; otherwise the call does
            // nothing.
            IContextSensitiveHelpProvider helpProvider = this.Shell as IContextSensitiveHelpProvider;
            if (helpProvider != null)
            {
                helpProvider.ShowHelp(this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region IECMTestPageOperation2

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            // With no handler the page may always be left; otherwise the handler's answer decides.
            vbCanExit = this.CanExitRequested == null || this.CanExitRequested();
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            // With no handler the test counts as inactive, which is the reverse of the exit
            // default above.
            return this.TestActiveRequested != null && this.TestActiveRequested();
        }

        void IECMTestPageOperation2.StartTest()
        {
            // The shell's interface calls go through the protected overrides, so both routes raise
            // the same event.
            this.StartTest();
        }

        void IECMTestPageOperation2.StopTest()
        {
            this.StopTest();
        }

        #endregion

        /// <summary>
        /// The page's help topic: the page's own Guid.
        /// </summary>
        Guid IHelpInformation.GUID
        {
            get { return this.GetType().GUID; }
        }

        #region ITestView

        /// <summary>
        /// Shows the status (the ECM's, or what went wrong).
        /// </summary>
        public void UpdateStatusArea(string status)
        {
            if (this.InvokeRequired)
            {
                // From another thread the call is queued on the page's thread and returns at once,
                // before the text changes.
                this.BeginInvoke((MethodInvoker)delegate { this.UpdateStatusArea(status); });
                return;
            }

            this.rtbStatus.Text = status;
        }

        public void InitializeUI(string statusHeader, string monitorsHeader, string monitorHeaderName, string monitorHeaderValue, string monitorHeaderUnits)
        {
            this.gbxStatus.Text = statusHeader;
            this.gbxMonitors.Text = monitorsHeader;
            // Row 0 of the grid is the header row and is never used for a monitor.
            this.gridMonitors[0, NameColumn] = monitorHeaderName;
            this.gridMonitors[0, ValueColumn] = monitorHeaderValue;
            this.gridMonitors[0, UnitsColumn] = monitorHeaderUnits;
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

        public void DisplayCautionMessage(string cautionMessage, string cautionMessageHeader)
        {
            MessageBox.Show(this, cautionMessage, cautionMessageHeader, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Asks whether to go on; No is the default.
        /// </summary>
        public DialogResult DisplayWarningMessage(string startWarning, string warningHeader)
        {
            // MessageBoxDefaultButton.Button2 selects No, so pressing Enter returns
            // DialogResult.No.
            return MessageBox.Show(this, startWarning, warningHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
        }

        /// <summary>
        /// The grid's first row holds the headers, so monitor row n is grid row n + 1.
        /// </summary>
        public void PopulateMonitorGrid(int row, string displayName, string unit)
        {
            // This method is not marshalled, so call it on the page's thread after
            // SetMonitorGridRowCount has made the row.
            this.gridMonitors[row + 1, NameColumn] = displayName;
            this.gridMonitors[row + 1, UnitsColumn] = unit;
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)delegate { this.UpdateMonitorGridParameterValue(row, value); });
                return;
            }

            // For example, monitor 0 is written to grid row 1 and monitor 2 to grid row 3.
            this.gridMonitors[row + 1, ValueColumn] = value;
        }

        public void SetMonitorGridRowCount(int rowCount)
        {
            // The header row is added to the count, so three monitors give four grid rows.
            this.gridMonitors.Rows.Count = rowCount + 1;
        }

        #endregion

        private void TestView_Load(object sender, EventArgs e)
        {
            // The Load event fires once the page's handle exists, so the presenter fills in texts
            // through the view only after the layout is built.
            this.LoadUIPage?.Invoke();
        }
    }
}
