using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.VGT2ElectronicActuatorInstallAndCalibration
{
    /// <summary>
    /// The test's page: the procedure (install or calibrate, and retry), Start Test and Stop Test,
    /// the status area, the progress and the results table. The shell starts and stops the test
    /// through the page's test operations too. The page drives the presenter it makes.
    /// </summary>
    [Guid("0540A7C2-5E31-4B9D-8F26-4C1E9B05A002")]
    [ComVisible(true)]
    [ProgId("Torlalor.VGT2ElectronicActuatorInstallAndCalibrationView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, ITestView
    {
        private readonly ITestPresenter presenter;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public TestView()
        {
            this.InitializeComponent();
            this.presenter = new TestPresenter(this);
        }

        public event EventHandler<FuncArgs> CanExitRequested;

        public event EventHandler<FuncArgs> CanBackRequested;

        public event EventHandler<FuncArgs> TestActiveRequested;

        public event EventHandler OnStartTest;

        public event EventHandler OnStopTest;

        public event EventHandler LoadUIPage;

        public event EventHandler UnloadUIPage;

        public event EventHandler<SetModelArgs> SetModel;

        public event EventHandler<InitArgs> Initialize;

        /// <summary>
        /// Install 0, Calibrate 1, none 2 (TestMode).
        /// </summary>
        public int SelectedTestMode
        {
            get { return this.rbInstall.Checked ? TestConstants.InstallSelected : this.rbCalibrate.Checked ? TestConstants.CalibrateSelected : (int)TestMode.NoTestSelected; }
        }

        public bool IsRetrySelected
        {
            get { return this.chkRetry.Checked; }
        }

        public C1FlexGrid IACUserTable
        {
            get { return this.gridResults; }
        }

        #region ECMTestPage

        /// <summary>
        /// The helper is the test's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            this.presenter.SetModel(this.GetDocument<ITestModel>(pUnkHelper));
        }

        /// <summary>
        /// The presenter gets the error display and kernel, then checks the connection.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            this.presenter.Init(regKeyPath, this.errorDisplay, this.Kernel);
            this.presenter.CheckPreCondition();
        }

        protected override void UnLoad()
        {
            this.presenter.Unload();
        }

        protected override void StartTest()
        {
            this.presenter.StartTest();
        }

        protected override void StopTest()
        {
            this.presenter.StopTest();
        }

        #endregion

        #region ITestView

        public void UpdateStatusArea(string status)
        {
            this.rtbStatus.Text = status;
        }

        public void InitializeUI(string statusHeader, string monitorsHeader)
        {
            this.gbxStatus.Text = statusHeader;
            this.gbxResults.Text = monitorsHeader;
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

        public void UpdateInputGridHeader(string parameter, string value, string procedure)
        {
            this.gridResults[0, TestConstants.NameColumnIndex] = parameter;
            this.gridResults[0, TestConstants.ValueColumnIndex] = value;
            this.gbxProcedure.Text = procedure;
        }

        /// <summary>
        /// The procedures' names, separated by commas, in the order of TestMode.
        /// </summary>
        public void PopulateTestModeDropDownList(string TestModeList)
        {
            string[] names = TestModeList.Split(new[] { TestConstants.Comma }, StringSplitOptions.None);
            this.rbInstall.Text = names[TestConstants.InstallSelected];
            this.rbCalibrate.Text = names[TestConstants.CalibrateSelected];
        }

        public void ResetStatus()
        {
            this.rtbStatus.Clear();
        }

        void ITestView.ShowProgressBar()
        {
            this.pnlProgress.Visible = true;
        }

        void ITestView.CloseProgressBar()
        {
            this.pnlProgress.Visible = false;
        }

        public void UpdateProgressBar(VGT2ProgressColor color)
        {
            this.pbProgress.ForeColor = color == VGT2ProgressColor.VGT2FillRed ? Color.Red : color == VGT2ProgressColor.VGT2FillYellow ? Color.Yellow : Color.Green;
        }

        public void UpdateProgressBar(string progress)
        {
            this.lblProgress.Text = progress;
        }

        public void ClearResults()
        {
            for (int row = 1; row < this.gridResults.Rows.Count; row++)
            {
                this.gridResults[row, TestConstants.NameColumnIndex] = null;
                this.gridResults[row, TestConstants.ValueColumnIndex] = null;
            }
        }

        public void SetInstallOptionState(bool state)
        {
            this.rbInstall.Enabled = state;
        }

        public void SetCalibrateOptionState(bool state)
        {
            this.rbCalibrate.Enabled = state;
        }

        public void SetRetryOptionState(bool state)
        {
            this.chkRetry.Enabled = state;
        }

        public void SetStartButtonState(bool state)
        {
            this.btnStart.Enabled = state;
        }

        public void SetStopButtonState(bool state)
        {
            this.btnStop.Enabled = state;
        }

        /// <summary>
        /// A message the technician has to see, with its error code.
        /// </summary>
        public void DisplayMessage(string message, int errorCode)
        {
            this.errorDisplay.Show(message, errorCode.ToString("X8", System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// A completed step leaves the progress at its colour and stops its run.
        /// </summary>
        public void ChangeTestStatus(TestStatus status)
        {
            this.pbProgress.Style = status == TestStatus.Completed ? ProgressBarStyle.Continuous : ProgressBarStyle.Marquee;
        }

        #endregion

        private void BtnStart_Click(object sender, EventArgs e)
        {
            this.presenter.StartTest();
        }

        private void BtnStop_Click(object sender, EventArgs e)
        {
            this.presenter.StopTest();
        }
    }
}
