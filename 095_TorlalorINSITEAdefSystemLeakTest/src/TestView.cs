using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AdefSystemLeakTestVer2
{
    /// <summary>
    /// The test's page: title, Start and Stop, the time the doser has to prime, the status area
    /// and the monitor grid. It makes its presenter, hands it the page's life through its events,
    /// and is kept in the add-in view cache while it is open.
    /// </summary>
    [ProgId("Torlalor.ADEFSystemLeakTest2View.1")]
    [Guid("EA8BA535-FCF2-4196-A8E1-2992B52677BB")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, ITestView
    {
        #region Fields
        private readonly ITestPresenter presenter;
        private int elapsedSeconds;
        private bool unloading;
        #endregion

        #region Events
        public event Action OnStartTest;
        public event Action OnStopTest;
        public event Action LoadUIPage;
        public event Action UnloadUIPage;
        public event Action<ITestModel> SetModel;
        public event Action<string, IErrorDisplay, object> Initialize;
        public event Func<bool> CanExitRequested;
        public event Func<bool> TestActiveRequested;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor; public for COM registration.
        /// </summary>
        public TestView()
        {
            InitializeComponent();
            btnStart.Text = TestResources.ResourceManager.GetString("StartButton");
            btnStop.Text = TestResources.ResourceManager.GetString("StopButton");
            lblTimer.Text = TestResources.ResourceManager.GetString(MessageIDs.TimerLabel.ToString());
            presenter = new TestPresenter(this);
            Initialize += presenter.Init;
            SetModel += presenter.SetModel;
            LoadUIPage += presenter.LoadUIPage;
            UnloadUIPage += presenter.Unload;
            AddInViewCache.Add(TestConstants.ViewguidID, this);
        }
        #endregion

        #region Overridden Methods
        protected override void Init(string regKeyPath)
        {
            Initialize?.Invoke(regKeyPath, errorDisplay, Kernel);
        }

        /// <summary>
        /// The helper is the test's logic; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            SetModel?.Invoke(GetDocument<ITestModel>(pUnkHelper));
        }

        protected override void UnLoad()
        {
            unloading = true;
            UnloadUIPage?.Invoke();
            AddInViewCache.Remove(TestConstants.ViewguidID, this);
        }

        /// <summary>
        /// The host starts and stops the test as Start and Stop do.
        /// </summary>
        protected override void StartTest()
        {
            OnStartTest?.Invoke();
        }

        protected override void StopTest()
        {
            OnStopTest?.Invoke();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region ITestView Members
        public void UpdateTimeRemainingArea()
        {
            TimeSpan remaining = TimeSpan.FromSeconds(TestConstants.PrimedTimeLimit - elapsedSeconds);
            lblTimeRemaining.Text = string.Format(CultureInfo.CurrentCulture, "{0} {1}", remaining.ToString(@"mm\:ss"),
                TestResources.ResourceManager.GetString(MessageIDs.TimerUnits.ToString()));
            prgTime.Value = Math.Min(elapsedSeconds, prgTime.Maximum);
        }

        public void StartProgressBar()
        {
            prgTime.Value = 0;
            prgTime.Visible = true;
        }

        public void StopProgressBar()
        {
            prgTime.Value = 0;
        }

        /// <summary>
        /// The test runs: the countdown starts, Stop takes the place of Start.
        /// </summary>
        public void StartTimer()
        {
            elapsedSeconds = 0;
            UpdateTimeRemainingArea();
            StartProgressBar();
            tmrTest.Start();
            btnStart.Enabled = false;
            btnStop.Enabled = true;
        }

        /// <summary>
        /// No test runs: the countdown stops, Start takes the place of Stop.
        /// </summary>
        public void StopTimer()
        {
            tmrTest.Stop();
            StopProgressBar();
            btnStart.Enabled = true;
            btnStop.Enabled = false;
        }

        /// <summary>
        /// A second of the run: when the doser's time is up, the presenter ends the test.
        /// </summary>
        public void Timing()
        {
            elapsedSeconds++;
            UpdateTimeRemainingArea();
            if (elapsedSeconds >= TestConstants.PrimedTimeLimit)
            {
                StopTimer();
                presenter.TimeCompleted();
            }
        }

        public void UpdateStatusArea(string status)
        {
            rtbStatus.Text = status;
        }

        public void InitializeUI(string statusHeader, string monitorsHeader, string moinitorHeaderParameter, string moinitorHeaderValue, string moinitorHeaderUnits)
        {
            gbxStatus.Text = statusHeader;
            gbxMonitors.Text = monitorsHeader;
            grdMonitors[0, TestConstants.NameColumnIndex] = moinitorHeaderParameter;
            grdMonitors[0, TestConstants.ValueColumnIndex] = moinitorHeaderValue;
            grdMonitors[0, TestConstants.UnitsColumnIndex] = moinitorHeaderUnits;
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
        /// Rows are counted below the grid's heading row.
        /// </summary>
        public void PopulateMonitorGrid(int row, string displayName, string unit)
        {
            grdMonitors[row + grdMonitors.Rows.Fixed, TestConstants.NameColumnIndex] = displayName;
            grdMonitors[row + grdMonitors.Rows.Fixed, TestConstants.UnitsColumnIndex] = unit;
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            grdMonitors[row + grdMonitors.Rows.Fixed, TestConstants.ValueColumnIndex] = value;
        }

        public void SetMonitorGridRowCount(int rowCount)
        {
            grdMonitors.Rows.Count = rowCount + grdMonitors.Rows.Fixed;
        }

        /// <summary>
        /// Closes the page, unless it is already being unloaded.
        /// </summary>
        public void CloseTest()
        {
            DisableTimer();
            if (!unloading)
            {
                Close();
            }
        }

        public void DisableTimer()
        {
            tmrTest.Stop();
        }

        /// <summary>
        /// Start as given; Stop only while a test runs, which StartTimer shows.
        /// </summary>
        public void ControlActions(bool enable)
        {
            btnStart.Enabled = enable;
            btnStop.Enabled = false;
        }

        public void TestCompleted()
        {
            StopTimer();
        }
        #endregion

        #region Form Events
        private void TestView_Load(object sender, EventArgs e)
        {
            LoadUIPage?.Invoke();
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            OnStartTest?.Invoke();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            OnStopTest?.Invoke();
        }

        private void tmrTest_Tick(object sender, EventArgs e)
        {
            Timing();
        }
        #endregion
    }
}
