/*
 * Turns the host's page calls and the control events into raised events, and shows what its
 * listeners send back. The presenter is made with the view itself, once the controls exist. Query
 * calls from the host pass a FuncArgs whose RequestStatus any listener may change. Status, monitor
 * values and input enabling may be called from another thread, so they are posted to the UI thread
 * with BeginInvoke. The click time is kept in seconds and shown in the picker as minutes and
 * seconds.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;

namespace Torlalor.JALNOTEC.AftertreatmentSCRAirSupplyValveClickTestRightBank
{
    /// <summary>
    /// The page of the aftertreatment SCR air supply valve click test (right bank): the click time
    /// picker with Start and Stop, the test status and the monitor grid. It raises its events to
    /// its presenter, which it makes itself.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("E27AA7AA-14C8-4720-903E-37552140C08F")]
    [ProgId("Torlalor.AftertreatmentSCRAirSupplyValveClickTestRightBankView.1")]
    [DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, ITestView, IECMTestPageOperation2
    {
        private readonly ITestPresenter presenter;

        // The click time shown in the picker, in seconds (UpdateClickTime, SetInputParameterValue)
        private int clickTime;

        private ToolTip toolTip;

        public TestView()
        {
            InitializeComponent();
            // Made after InitializeComponent, so the picker, buttons and grid already exist when
            // the presenter is handed this view.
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
            // GetDocument turns the host's helper object into the model, which goes out through
            // SetModel; with no listener it is dropped.
            SetModel?.Invoke(this, new SetModelArgs(GetDocument<ITestModel>(pUnkHelper)));
        }

        protected override void Init(string regKeyPath)
        {
            // Initialize goes out before LoadUIPage, so listeners have the registry path, error
            // display and kernel before the page loads.
            Initialize?.Invoke(this, new InitArgs(regKeyPath, errorDisplay, Kernel));
            LoadUIPage?.Invoke(this, EventArgs.Empty);
        }

        protected override void UnLoad()
        {
            UnloadUIPage?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Starts the test with the click time the picker shows.
        /// </summary>
        protected override void StartTest()
        {
            // The picker is handed over before OnStartTest is raised, so the start uses the click
            // time the picker shows at that moment. Both the Start button and the host's StartTest
            // come through here.
            presenter.GetInputParameterValue(dtpClickTime);
            OnStartTest?.Invoke(this, EventArgs.Empty);
        }

        protected override void StopTest()
        {
            OnStopTest?.Invoke(this, EventArgs.Empty);
        }

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            // RequestStatus starts true, so with no listener the page lets the host exit. A
            // listener can set it to false to keep the page open.
            FuncArgs args = new FuncArgs { RequestStatus = true };
            CanExitRequested?.Invoke(this, args);
            vbCanExit = args.RequestStatus;
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            // RequestStatus starts at false, so with no listener the test reads as inactive.
            FuncArgs args = new FuncArgs();
            TestActiveRequested?.Invoke(this, args);
            return args.RequestStatus;
        }

        void IECMTestPageOperation2.StartTest()
        {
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
            if (InvokeRequired)
            {
                // BeginInvoke queues the call on the UI thread and returns at once, so the text
                // changes a little later, in call order.
                BeginInvoke((MethodInvoker)delegate { UpdateStatusArea(status); });
                return;
            }
            rtbStatus.Text = status;
        }

        public void InitializeUI(string statusHeader, string monitorsHeader, string inputGroupBoxHeader)
        {
            gbxStatus.Text = statusHeader;
            gbxMonitors.Text = monitorsHeader;
            gbxInput.Text = inputGroupBoxHeader;
        }

        public void SetTitle(string title)
        {
            Text = title;
            lblTitle.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            lblSubtitle.Text = subTitle;
        }

        /// <summary>
        /// The tooltip of the Start button.
        /// </summary>
        public void UpdateToolTip(string toolTipMessage)
        {
            // Before InitToolTip, or after DisposeToolTip, there is no tooltip and the message is
            // dropped.
            if (toolTip != null)
            {
                toolTip.SetToolTip(btnStart, toolTipMessage);
            }
        }

        public void SetInputParameterName(string name)
        {
            lblInputParameter.Text = name;
        }

        /// <summary>
        /// Shows the click time the view holds (UpdateClickTime) in the picker, as minutes and
        /// seconds.
        /// </summary>
        public void SetInputParameterValue()
        {
            // Keeps the picker's date and sets its time of day to clickTime seconds. For 90
            // seconds this gives 00:01:30, which the mm:ss format shows as 01:30.
            dtpClickTime.Value = dtpClickTime.Value.Date.AddSeconds(clickTime);
        }

        /// <summary>
        /// The click time can be picked, and Start used, only while no test runs; Stop only while
        /// one does.
        /// </summary>
        public void EnableInputParameter(bool isEnable)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { EnableInputParameter(isEnable); });
                return;
            }
            dtpClickTime.Enabled = isEnable;
            btnStart.Enabled = isEnable;
            // Stop is always set to the opposite of Start and the picker, so only one of the two
            // buttons is usable at a time.
            btnStop.Enabled = !isEnable;
        }

        public void SetMonitorGridRowCount(int rowCount)
        {
            gridMonitors.Rows.Count = rowCount;
        }

        public void UpdateGridHeader(string parameter, string value, string unit)
        {
            gridMonitors[TestConstants.HeaderRow, TestConstants.NameColumnIndex] = parameter;
            gridMonitors[TestConstants.HeaderRow, TestConstants.ValueColumnIndex] = value;
            gridMonitors[TestConstants.HeaderRow, TestConstants.UnitsColumnIndex] = unit;
        }

        public void PopulateMonitorGrid(int row, string displayName, string unit)
        {
            // The value cell is left empty here. UpdateMonitorGridParameterValue fills it once
            // values arrive.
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

        /// <summary>
        /// Keeps the click time, in seconds, for SetInputParameterValue.
        /// </summary>
        public void UpdateClickTime(int clicktTime)
        {
            clickTime = clicktTime;
        }

        public void InitToolTip()
        {
            // Any earlier tooltip is disposed first, so calling this again does not leave a
            // tooltip behind.
            DisposeToolTip();
            toolTip = new ToolTip();
        }

        public void DisposeToolTip()
        {
            if (toolTip != null)
            {
                toolTip.Dispose();
                // Nulling the field makes UpdateToolTip skip it. It also lets Dispose call this
                // method again without disposing the tooltip twice.
                toolTip = null;
            }
        }

        #endregion

        #region Control events

        private void OnStartButtonClick(object sender, EventArgs e)
        {
            StartTest();
        }

        private void OnStopButtonClick(object sender, EventArgs e)
        {
            StopTest();
        }

        private void OnClickTimeValueChanged(object sender, EventArgs e)
        {
            // Every change in the picker goes to the presenter, including the change that
            // SetInputParameterValue causes.
            presenter.ClickTimeSelected(dtpClickTime);
        }

        #endregion
    }
}
