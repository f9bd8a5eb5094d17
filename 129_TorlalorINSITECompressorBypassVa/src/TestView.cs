/*
 * Passes each call from the host (helper, init, unload, start, stop, can-exit, is-active) to the
 * presenter as an event, and gives the presenter setters for the title, the status area and the
 * monitor grid. The presenter subscribes in the constructor, and SetHelper must come before Init,
 * because Init subscribes to the model's events. The form's Load event raises LoadUIPage, which
 * fills the page from the model.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.CompressorBypassValveTest
{
    /// <summary>
    /// The test's page: title, status area and monitor grid (parameter, value, unit); the shell
    /// starts and stops the test through the page's test operations. Its events go to the
    /// presenter it makes.
    /// </summary>
    [Guid("2493E342-CC94-4017-823A-71CB63566CAB")]
    [ComVisible(true)]
    [ProgId("Torlalor.CompressorBypassValveTestView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, IECMTestPageOperation2, ITestView
    {
        private readonly ITestPresenter presenter;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public TestView()
        {
            this.InitializeComponent();
            // This is made after InitializeComponent. Its constructor subscribes to every event
            // below, so each event raised from here on reaches it.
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
            // The presenter keeps this model. Its Init and LoadUIPage both use it, so it has to
            // arrive first.
            this.SetModel?.Invoke(this.GetDocument<ITestModel>(pUnkHelper));
        }

        protected override void Init(string regKeyPath)
        {
            // The presenter casts errorDisplay to IErrorDisplay and keeps it for every error the
            // model reports.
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

        #endregion

        #region IECMTestPageOperation2

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            // With no subscriber, exit is allowed. With the presenter, exit is allowed only while
            // the model's state is not Running.
            vbCanExit = this.CanExitRequested == null || this.CanExitRequested();
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            // With no subscriber, this reports that no test is active.
            return this.TestActiveRequested != null && this.TestActiveRequested();
        }

        void IECMTestPageOperation2.StartTest()
        {
            // Both host paths go through the same protected overrides, so a start always raises
            // OnStartTest. The presenter ignores a start while the test is running.
            this.StartTest();
        }

        void IECMTestPageOperation2.StopTest()
        {
            this.StopTest();
        }

        #endregion

        #region ITestView

        /// <summary>
        /// Shows the status (the ECM's, or what went wrong).
        /// </summary>
        public void UpdateStatusArea(string status)
        {
            this.rtbStatus.Text = status;
        }

        public void InitializeUI(string statusHeader, string monitorsHeader)
        {
            this.gbxStatus.Text = statusHeader;
            this.gbxMonitors.Text = monitorsHeader;
        }

        public void UpdateGridHeader(string parameter, string value, string unit)
        {
            // The header row's cells get the parameter, value and unit texts. The designer gives
            // the grid FirstMonitorRow rows, so the header rows come before the monitors.
            this.gridMonitors[TestConstants.HeaderRow, TestConstants.NameColumnIndex] = parameter;
            this.gridMonitors[TestConstants.HeaderRow, TestConstants.ValueColumnIndex] = value;
            this.gridMonitors[TestConstants.HeaderRow, TestConstants.UnitsColumnIndex] = unit;
        }

        public void SetTitle(string title)
        {
            // The window's caption and the title label show the same text.
            this.Text = title;
            this.lblTitle.Text = title;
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
            this.gridMonitors[row, TestConstants.ValueColumnIndex] = value;
        }

        public void SetMonitorGridRowCount(int rowCount)
        {
            // The presenter passes FirstMonitorRow plus the monitor count. With three monitors,
            // the monitor at list index 2 lands on row FirstMonitorRow + 2.
            this.gridMonitors.Rows.Count = rowCount;
        }

        /// <summary>
        /// Tells the user something the test needs first (Battery Conservation enabled).
        /// </summary>
        public void DisplayPopup(string message, string title)
        {
            // The message box is modal, with an OK button only. After it closes, the presenter
            // returns without starting the test.
            MessageBox.Show(this, message, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        #endregion

        private void TestView_Load(object sender, EventArgs e)
        {
            // InitializeComponent hooks up this handler. The presenter reads the model here, so
            // the model must already be set.
            this.LoadUIPage?.Invoke();
        }
    }
}
