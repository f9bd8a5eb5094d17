/*
 * A COM-visible page hosted by the ECM test shell, built on the controls of its designer half,
 * that pairs itself with a presenter made in its constructor. When the shell hands over the
 * helper, the page takes it as the test's model, attaches five handlers to its events and
 * re-raises each as one of its own events, which the presenter listens to. The shell's start and
 * stop operations become OnStartTest and OnStopTest, bracketed by PreRunOperation and
 * PostRunOperation. The presenter writes back through the ITestView methods: texts, speed command
 * boxes, the monitor grid, the running icon and the progress bar. SetHelper has to run before
 * UnLoad, which detaches from the model it stored.
 */
using System;
using System.Runtime.InteropServices;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.ThermalManagementSystemManualDeaeration
{
    /// <summary>
    /// The test's page: title, status area (with the running icon and progress bar), the pumps'
    /// speed commands and the monitor grid of their speed feedbacks; the shell starts and stops
    /// the test through the page's test operations. It hands the model's events on to the
    /// presenter it makes.
    /// </summary>
    [Guid("86BD1DA6-BF74-4638-93D5-776D39B724EE")]
    [ComVisible(true)]
    [ProgId("Torlalor.ThermalManagementSystemManualDeaerationTestView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, IECMTestPageOperation2, ITestView
    {
        /// <summary>
        /// Made once, in the constructor, and handed this page; the page calls it directly only on
        /// Load.
        /// </summary>
        private readonly ITestPresenter presenter;
        /// <summary>
        /// Null until SetHelper runs; UnLoad dereferences it without a check.
        /// </summary>
        private ITestModel model;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public TestView()
        {
            this.InitializeComponent();
            // The controls already exist here, because InitializeComponent runs first.
            this.presenter = new TestPresenter(this);
        }

        public event EventHandler<FuncArgs> CanExitRequested;

        public event EventHandler<FuncArgs> TestActiveRequested;

        public event EventHandler OnStartTest;

        public event EventHandler OnStopTest;

        public event EventHandler LoadUIPage;

        public event EventHandler UnloadUIPage;

        public event EventHandler<SetModelArgs> SetModel;

        public event EventHandler<InitArgs> Initialize;

        /// <summary>
        /// The presenter's name of Initialize (the page's Init method takes the plain name).
        /// </summary>
        event EventHandler<InitArgs> ITestView.Init
        {
            // Both accessors forward to Initialize, so a handler added through ITestView.Init is
            // raised by the Init override.
            add { this.Initialize += value; }
            remove { this.Initialize -= value; }
        }

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> RunOperation;

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler<EventArgs> HideProgress;

        public event EventHandler<EventArgs> ShowProgress;

        public event EventHandler<FuncArgs> EnableInput;

        public event EventHandler<FuncArgs> DisableInput;

        public event EventHandler<EventArgs> PostRunOperation;

        public event EventHandler<EventArgs> PreRunOperation;

        public event EventHandler<EventArgs> Unload;

        #region ECMTestPage

        /// <summary>
        /// The helper is the test's model: it goes to the presenter, and its events are handed on.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            // The model's events are forwarded before SetModel is raised, so listeners to SetModel
            // receive a model whose events already reach them.
            this.model = this.GetDocument<ITestModel>(pUnkHelper);
            this.model.ErrorOccurred += this.OnModelErrorOccurred;
            this.model.ErrorOccurredInOperation += this.OnModelErrorOccurredInOperation;
            this.model.TestStatusUpdated += this.OnModelTestStatusUpdated;
            this.model.MonitorUpdated += this.OnModelMonitorUpdated;
            this.model.TestStopped += this.OnModelTestStopped;
            this.SetModel?.Invoke(this, new SetModelArgs(this.model));
        }

        /// <summary>
        /// The presenter gets the host's error display (keeping the last error) and the kernel.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            // A new ErrorDisplay wraps the host's display on every call; its record of the last
            // error shown lives only in that wrapper.
            this.Initialize?.Invoke(this, new InitArgs(regKeyPath, new ErrorDisplay(this.errorDisplay), this.Kernel));
        }

        protected override void UnLoad()
        {
            // Detaches exactly the five handlers SetHelper attached; after this, model events no
            // longer reach the presenter.
            this.model.ErrorOccurred -= this.OnModelErrorOccurred;
            this.model.ErrorOccurredInOperation -= this.OnModelErrorOccurredInOperation;
            this.model.TestStatusUpdated -= this.OnModelTestStatusUpdated;
            this.model.MonitorUpdated -= this.OnModelMonitorUpdated;
            this.model.TestStopped -= this.OnModelTestStopped;
            // UnloadUIPage is raised before Unload, so its listeners run first.
            this.UnloadUIPage?.Invoke(this, EventArgs.Empty);
            this.Unload?.Invoke(this, EventArgs.Empty);
        }

        protected override void StartTest()
        {
            // PostRunOperation is raised even when the start handler returns early, as it does on
            // a refused speed command, so post-run listeners run after every start attempt.
            this.PreRunOperation?.Invoke(this, EventArgs.Empty);
            this.OnStartTest?.Invoke(this, EventArgs.Empty);
            this.PostRunOperation?.Invoke(this, EventArgs.Empty);
        }

        protected override void StopTest()
        {
            // The same bracket as StartTest, so inputs and progress are handled alike for stop.
            this.PreRunOperation?.Invoke(this, EventArgs.Empty);
            this.OnStopTest?.Invoke(this, EventArgs.Empty);
            this.PostRunOperation?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region IECMTestPageOperation2

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            // Starts as true, so with no listener the shell may exit; the presenter's handler sets
            // false while the test runs.
            FuncArgs args = new FuncArgs { RequestStatus = true };
            this.CanExitRequested?.Invoke(this, args);
            vbCanExit = args.RequestStatus;
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            // Starts as false, so with no listener the test counts as inactive.
            FuncArgs args = new FuncArgs();
            this.TestActiveRequested?.Invoke(this, args);
            return args.RequestStatus;
        }

        void IECMTestPageOperation2.StartTest()
        {
            // The shell's interface call takes the same path as the override, bracket events
            // included.
            this.StartTest();
        }

        void IECMTestPageOperation2.StopTest()
        {
            this.StopTest();
        }

        #endregion

        #region ITestView

        public void UpdateStatusArea(string status)
        {
            // Replaces the whole status text; earlier text is not kept.
            this.rtbStatus.Text = status;
        }

        public void InitializeUI(string statusHeader, string monitorsHeader, string inputsHeader)
        {
            this.gbxStatus.Text = statusHeader;
            this.gbxMonitors.Text = monitorsHeader;
            this.gbxInputs.Text = inputsHeader;
        }

        public void SetTitle(string title)
        {
            // The page's own Text and the title label both show the title.
            this.Text = title;
            this.lblTitle.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            this.lblSubtitle.Text = subTitle;
        }

        public void SetInputParameters(string pump1, string pump2, string pump3, string pump5, string pump1Unit, string pump2Unit, string pump3Unit, string pump5Unit)
        {
            this.lblPump1.Text = pump1;
            this.lblPump2.Text = pump2;
            this.lblPump3.Text = pump3;
            this.lblPump5.Text = pump5;
            this.lblPump1Unit.Text = pump1Unit;
            this.lblPump2Unit.Text = pump2Unit;
            this.lblPump3Unit.Text = pump3Unit;
            this.lblPump5Unit.Text = pump5Unit;
        }

        public void PopulateMonitorGrid(int row, string displayName, string unit)
        {
            // The value column stays empty here; UpdateMonitorGridParameterValue fills it later.
            // Row must be below the count set by SetMonitorGridRowCount.
            this.gridMonitors[row, TestConstants.NameColumnIndex] = displayName;
            this.gridMonitors[row, TestConstants.UnitsColumnIndex] = unit;
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            this.gridMonitors[row, TestConstants.ValueColumnIndex] = value;
        }

        public void SetMonitorGridRowCount(int rowCount)
        {
            // The count includes header row 0; for example, three monitors give 1 + 3 = 4 rows,
            // with values in rows 1 to 3.
            this.gridMonitors.Rows.Count = rowCount;
        }

        public void UpdateGridHeader(string parameter, string value, string unit)
        {
            // Row 0 is the grid's header row; value rows start below it.
            this.gridMonitors[0, TestConstants.NameColumnIndex] = parameter;
            this.gridMonitors[0, TestConstants.ValueColumnIndex] = value;
            this.gridMonitors[0, TestConstants.UnitsColumnIndex] = unit;
        }

        public void GetSelectedInputs(out string pump1SpeedCmd, out string pump2SpeedCmd, out string pump3SpeedCmd, out string pump5SpeedCmd)
        {
            // Returns the boxes' raw text; parsing and the 0 to 100 check happen in the presenter.
            pump1SpeedCmd = this.txtPump1.Text;
            pump2SpeedCmd = this.txtPump2.Text;
            pump3SpeedCmd = this.txtPump3.Text;
            pump5SpeedCmd = this.txtPump5.Text;
        }

        public void ChangeInputsState(bool state)
        {
            // Only the text boxes change; their name and unit labels stay enabled.
            this.txtPump1.Enabled = state;
            this.txtPump2.Enabled = state;
            this.txtPump3.Enabled = state;
            this.txtPump5.Enabled = state;
        }

        public void UpdateStartIcon(bool state)
        {
            // Shows or hides the running icon beside the status text.
            this.picRunning.Visible = state;
        }

        public void ShowProgressBar()
        {
            this.progressBar.Visible = true;
        }

        public void HideProgressBar()
        {
            this.progressBar.Visible = false;
        }

        public void RequestEnableInput()
        {
            // The handler's answer in RequestStatus is not read here; only its side effect on the
            // inputs counts.
            this.EnableInput?.Invoke(this, new FuncArgs());
        }

        #endregion

        private void TestView_Load(object sender, EventArgs e)
        {
            // The LoadUIPage event is raised before the presenter's LoadUIPage is called directly.
            this.LoadUIPage?.Invoke(this, EventArgs.Empty);
            this.presenter.LoadUIPage();
        }

        private void OnModelErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            this.ErrorOccurred?.Invoke(this, e);
        }

        private void OnModelErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            // Errors the model reports during an operation reach listeners as the RunOperation
            // event.
            this.RunOperation?.Invoke(this, e);
        }

        private void OnModelTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            this.TestStatusUpdated?.Invoke(this, e);
        }

        private void OnModelMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            this.MonitorUpdated?.Invoke(this, e);
        }

        /// <summary>
        /// The ECM ended the test: as after the stop operation.
        /// </summary>
        private void OnModelTestStopped(object sender, EventArgs e)
        {
            // Only PostRunOperation is raised, with no PreRunOperation, so the post-run step runs
            // when the ECM ends the test on its own.
            this.PostRunOperation?.Invoke(this, EventArgs.Empty);
        }
    }
}
