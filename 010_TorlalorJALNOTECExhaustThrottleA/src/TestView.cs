/*
 * Hands every host call on the test page to its TestPresenter and shows what the presenter sends
 * back. The host's page callbacks and the IECMTestPageOperation2 calls each raise one of the
 * view's events, and the presenter subscribes to all of them in its constructor. The host's
 * queries about exiting or an active test come back through FuncArgs, which the handler fills in.
 * The ITestView methods only write texts into the labels, the status box and the monitor grid.
 */
using System;
using System.Runtime.InteropServices;
using ECMTESTAPILib;
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;

namespace Torlalor.JALNOTEC.ExhaustThrottleAutoZeroTest
{
    /// <summary>
    /// The test page of the exhaust throttle auto-zero test: its title, subtitle, status area and
    /// monitor grid (parameter, value, unit). The host starts and stops the test; the page hands
    /// every host call and request to its presenter through the view's events.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.ExhaustThrottleAutoZeroTestView.1")]
    [Guid("9D315BB5-62F1-4C61-8114-8DDD0591E080")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, IECMTestPageOperation2, ITestView
    {
        private readonly ITestPresenter presenter;

        public TestView()
        {
            InitializeComponent();
            // The presenter subscribes here, before any host call arrives; an event with no
            // handler is raised to no one and so does nothing.
            presenter = new TestPresenter(this);
        }

        public event EventHandler<FuncArgs> CanExitRequested;

        public event EventHandler<FuncArgs> TestActiveRequested;

        public event EventHandler OnStartTest;

        public event EventHandler OnStopTest;

        public event EventHandler LoadUIPage;

        public event EventHandler UnloadUIPage;

        public event EventHandler<SetModelArgs> SetModel;

        public event EventHandler<InitArgs> Initialize;

        #region Page

        /// <summary>
        /// The helper is the test's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            // SetHelper must come before Init, because the presenter's Init subscribes to the
            // model's events without checking for a null model.
            SetModel?.Invoke(this, new SetModelArgs(GetDocument<ITestModel>(pUnkHelper)));
        }

        /// <summary>
        /// The host's error display goes on as the JALNOTEC one.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            // A host display that already has the JALNOTEC interface is passed on as it is; any
            // other display is wrapped in HostErrorDisplay. Null stays null, and the presenter
            // then shows no errors.
            IErrorDisplay display = errorDisplay as IErrorDisplay ?? (errorDisplay == null ? null : new HostErrorDisplay(errorDisplay));
            Initialize?.Invoke(this, new InitArgs(regKeyPath, display, Kernel));
        }

        protected override void StartTest()
        {
            OnStartTest?.Invoke(this, EventArgs.Empty);
        }

        protected override void StopTest()
        {
            OnStopTest?.Invoke(this, EventArgs.Empty);
        }

        protected override void UnLoad()
        {
            UnloadUIPage?.Invoke(this, EventArgs.Empty);
        }

        private void TestView_Load(object sender, EventArgs e)
        {
            // This handler is wired to Load in InitializeComponent, so the presenter fills the
            // page when the form first loads.
            LoadUIPage?.Invoke(this, EventArgs.Empty);
        }

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            // The answer starts as true, so the host may exit when no one answers; the presenter
            // sets it to whether the test is not running.
            FuncArgs args = new FuncArgs { RequestStatus = true };
            CanExitRequested?.Invoke(this, args);
            vbCanExit = args.RequestStatus;
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            // The answer starts as false, so with no handler the test is reported inactive.
            FuncArgs args = new FuncArgs();
            TestActiveRequested?.Invoke(this, args);
            return args.RequestStatus;
        }

        void IECMTestPageOperation2.StartTest()
        {
            // Calls through the interface go through the same overrides, so both routes raise the
            // same events.
            StartTest();
        }

        void IECMTestPageOperation2.StopTest()
        {
            StopTest();
        }

        #endregion

        #region ITestView

        public void UpdateStatusArea(string status)
        {
            rtbStatus.Text = status;
        }

        public void InitializeUI(string statusHeader, string monitorsHeader)
        {
            gbxStatus.Text = statusHeader;
            gbxMonitors.Text = monitorsHeader;
        }

        public void SetTitle(string title)
        {
            // The title goes to the form's caption and to the title label.
            Text = title;
            lblTitle.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            lblSubtitle.Text = subTitle;
        }

        public void PopulateMonitorGrid(int row, string displayName, string unit)
        {
            // The row must already exist; the presenter first sets the row count to
            // FirstMonitorRow plus the number of monitors.
            gridMonitors[row, TestConstants.NameColumnIndex] = displayName;
            gridMonitors[row, TestConstants.UnitsColumnIndex] = unit;
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            gridMonitors[row, TestConstants.ValueColumnIndex] = value;
        }

        public void SetMonitorGridRowCount(int rowCount)
        {
            // Rows below FirstMonitorRow hold the header set up in InitializeComponent, so the
            // count should never drop below it.
            gridMonitors.Rows.Count = rowCount;
        }

        public void UpdateGridHeader(string parameter, string value, string unit)
        {
            gridMonitors[TestConstants.HeaderRow, TestConstants.NameColumnIndex] = parameter;
            gridMonitors[TestConstants.HeaderRow, TestConstants.ValueColumnIndex] = value;
            gridMonitors[TestConstants.HeaderRow, TestConstants.UnitsColumnIndex] = unit;
        }

        #endregion

        /// <summary>
        /// The host's error display (the INSITE one, which the JALNOTEC one only names again).
        /// </summary>
        private sealed class HostErrorDisplay : IErrorDisplay
        {
            /// <summary>
            /// Every call is passed unchanged to this wrapped display.
            /// </summary>
            private readonly Torlalor.INSITE.CNL.Errors.IErrorDisplay display;

            public HostErrorDisplay(Torlalor.INSITE.CNL.Errors.IErrorDisplay display)
            {
                this.display = display;
            }

            public void Show(string message, string title)
            {
                display.Show(message, title);
            }

            public void ShowError(object error)
            {
                display.ShowError(error);
            }

            public void Clear()
            {
                display.Clear();
            }
        }
    }
}
