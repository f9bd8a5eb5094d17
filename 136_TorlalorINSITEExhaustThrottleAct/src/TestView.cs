/*
 * Serves as the host's exhaust throttle actuator test page and turns each host call into a view
 * event that the presenter created in the constructor can handle. Host answers come back through
 * FuncArgs: the page raises an event, a handler sets RequestStatus, and the page returns that
 * value. The status text and the monitor values can arrive from any thread and are marshalled onto
 * the page's thread. Titles, headers and grid rows are set directly, so they must be set from the
 * page's own thread.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    /// <summary>
    /// The page of the exhaust throttle actuator test: its title and subtitle, the status area and
    /// the monitor grid; the host starts and stops the test. It raises its events to its
    /// presenter, which it makes itself, and only displays what it is given.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("3F0C6D1E-9B2A-4E57-8C41-136E7A0C1D02")]
    [ProgId("Torlalor.ExhaustThrottleActuatorTestView.1")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, ITestView, IECMTestPageOperation2
    {
        private readonly ITestPresenter presenter;

        public TestView()
        {
            InitializeComponent();
            // The presenter is created after InitializeComponent so that every control exists
            // before the presenter receives the view.
            presenter = new TestPresenter(this);
        }

        #region ITestView events

        public event EventHandler<FuncArgs> CanExitRequested;

        public event EventHandler<FuncArgs> TestActiveRequested;

        public event EventHandler OnStartTest;

        public event EventHandler OnStopTest;

        public event EventHandler LoadUIPage;

        public event EventHandler UnloadUIPage;

        public event EventHandler<SetModelArgs> SetModel;

        public event EventHandler<InitArgs> Initialize;

        #endregion

        #region Page overrides

        protected override void SetHelper(object pUnkHelper)
        {
            // The host's helper object is handed over typed as the model through GetDocument.
            SetModel?.Invoke(this, new SetModelArgs(GetDocument<ITestModel>(pUnkHelper)));
        }

        protected override void Init(string regKeyPath)
        {
            // Initialize is raised before LoadUIPage, so handlers already have the registry path,
            // error display and kernel when the page loads.
            Initialize?.Invoke(this, new InitArgs(regKeyPath, errorDisplay, Kernel));
            LoadUIPage?.Invoke(this, EventArgs.Empty);
        }

        protected override void UnLoad()
        {
            UnloadUIPage?.Invoke(this, EventArgs.Empty);
        }

        protected override void StartTest()
        {
            OnStartTest?.Invoke(this, EventArgs.Empty);
        }

        protected override void StopTest()
        {
            OnStopTest?.Invoke(this, EventArgs.Empty);
        }

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            FuncArgs args = new FuncArgs();
            CanExitRequested?.Invoke(this, args);
            // The invoke is synchronous, so a handler's RequestStatus is already set when it is
            // read here.
            vbCanExit = args.RequestStatus;
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            // The value starts at false, so the page reports itself inactive when no handler
            // answers.
            FuncArgs args = new FuncArgs { RequestStatus = false };
            TestActiveRequested?.Invoke(this, args);
            return args.RequestStatus;
        }

        void IECMTestPageOperation2.StartTest()
        {
            // The explicit interface calls go through the same overrides, so either entry point
            // raises the same events.
            StartTest();
        }

        void IECMTestPageOperation2.StopTest()
        {
            StopTest();
        }

        #endregion

        #region ITestView

        /// <summary>
        /// The status, shown on the page's thread whatever thread reports it.
        /// </summary>
        public void UpdateStatusArea(string status)
        {
            if (InvokeRequired)
            {
                // BeginInvoke only queues the call and returns. The repeated call runs on the
                // page's thread, where InvokeRequired is false.
                BeginInvoke((MethodInvoker)delegate { UpdateStatusArea(status); });
                return;
            }
            rtbStatus.Text = status;
        }

        public void InitializeUI(string statusHeader, string monitorsHeader)
        {
            gbxStatus.Text = statusHeader;
            gbxMonitors.Text = monitorsHeader;
        }

        public void SetTitle(string title)
        {
            lblTitle.Text = title;
            // The page's own caption is set as well as the label.
            Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            lblSubtitle.Text = subTitle;
        }

        public void PopulateMonitorGrid(int row, string displayName, string unit)
        {
            // Row 0 holds the headings, so data rows start at 1. Three parameters need
            // SetMonitorGridRowCount(4) first.
            gridMonitors[row, TestConstants.NameColumnIndex] = displayName;
            gridMonitors[row, TestConstants.UnitsColumnIndex] = unit;
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { UpdateMonitorGridParameterValue(row, value); });
                return;
            }
            gridMonitors[row, TestConstants.ValueColumnIndex] = value;
        }

        public void SetMonitorGridRowCount(int rowCount)
        {
            gridMonitors.Rows.Count = rowCount;
        }

        /// <summary>
        /// The grid's heading row (row 0).
        /// </summary>
        public void UpdateGridHeader(string parameter, string value, string unit)
        {
            gridMonitors[0, TestConstants.NameColumnIndex] = parameter;
            gridMonitors[0, TestConstants.ValueColumnIndex] = value;
            gridMonitors[0, TestConstants.UnitsColumnIndex] = unit;
        }

        #endregion
    }
}
