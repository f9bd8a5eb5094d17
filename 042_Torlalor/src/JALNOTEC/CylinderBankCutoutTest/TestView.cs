/*
 * Runs the cylinder bank cutout test page that a shell hosts through COM, wiring shell calls and
 * control clicks to a presenter and letting that presenter drive the page back. The constructor
 * builds the controls and then makes the presenter with the page itself. Shell calls either go
 * straight to the presenter (SetHelper, Init, UnLoad) or raise the start and stop request events.
 * The presenter writes back through the ITestView members, whose setters look up localized text
 * from StringTokens. Three fields hold the shared state: the running flag, the tab-page flag and
 * the pass mark. SetControlStates derives which controls are enabled from the running flag and the
 * bank choice.
 */
namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using ECMTESTAPILib;
    using Torlalor.JALNOTEC.CNL.Localization;
    using Torlalor.JALNOTEC.CNL.SpecialFeatures;
    using EcmTestStatus = Torlalor.INSITE.CylinderBankCutoutTest.TestStatus;

    /// <summary>
    /// The page of the cylinder bank cutout test: the test's question and cautions, the bank to
    /// cut out with its two sub-tests (deactivate cutout, mask override) and their results, the
    /// ECM's cutout status with the pass mark, and the monitored mask override response. The
    /// shell starts and stops the test; the page hands its requests to its presenter, which it
    /// makes itself.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("D53F6847-5000-448A-ABC6-02A7E6DD8D93")]
    [ProgId("Torlalor.CylinderBankCutoutTestView.1")]
    [DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, ITestView, IECMTestPageOperation2
    {
        /// <summary>
        /// The token's number is formatted with the invariant culture so it compares as a plain
        /// digit string with the parameter IDs given to UpdateMonitorValue, whatever the locale.
        /// </summary>
        private static readonly string MonitoredToken = TestTokens.CylinderCutoutMaskToken.ToString(CultureInfo.InvariantCulture);

        private readonly ITestPresenter presenter;

        private readonly LocalizedStringProvider strings = LocalizedStringProvider.FromResourceManager("Torlalor.JALNOTEC.CylinderBankCutoutTest.TestResources", typeof(TestView).Assembly);

        /// <summary>
        /// True from ITestView.StartTest until StopTest(TestResult). The shell reads it through
        /// IsTestActive, and it gates the controls.
        /// </summary>
        private bool running;
        /// <summary>
        /// Answered to the shell's CanExitTest. It starts true, the presenter sets it through
        /// ShowTabPages, and StopTest puts it back to true.
        /// </summary>
        private bool showTabPages = true;
        /// <summary>
        /// The last value passed to TestPass, read by ShowSummaryDialogue for the summary's pass
        /// mark.
        /// </summary>
        private TestPassResult passResult;

        public TestView()
        {
            InitializeComponent();
            // The presenter is made after InitializeComponent, so every control exists before the
            // presenter gets the view.
            presenter = new TestPresenter(this);
        }

        #region ITestView events

        public event EventHandler StartTestRequested;

        public event EventHandler StopTestRequested;

        public event EventHandler DeactivateCylinderCutoutRequested;

        public event EventHandler MaskOverrideCylinderCutoutRequested;

        /// <summary>
        /// Raised by a click on either bank radio button.
        /// </summary>
        public event EventHandler CynliderCutOutBankSelected;

        #endregion

        #region Page overrides

        protected override void SetHelper(object pUnkHelper)
        {
            // The model is taken from the shell's helper object and handed to the presenter.
            presenter.SetModel(GetDocument<ITestModel>(pUnkHelper));
        }

        protected override void Init(string regKeyPath)
        {
            // The base page's error display is shared by the presenter and the new kernel. The
            // page is loaded only after Init has its settings.
            presenter.Init(regKeyPath, errorDisplay, new TestKernel(strings, errorDisplay));
            presenter.LoadUIPage();
        }

        protected override void UnLoad()
        {
            presenter.Unload();
        }

        protected override void StartTest()
        {
            // Only raises the request. The running flag changes later, when ITestView.StartTest is
            // called.
            StartTestRequested?.Invoke(this, EventArgs.Empty);
        }

        protected override void StopTest()
        {
            StopTestRequested?.Invoke(this, EventArgs.Empty);
        }

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            // The shell may leave the page only while showTabPages is true.
            vbCanExit = showTabPages;
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            return running;
        }

        void IECMTestPageOperation2.StartTest()
        {
            // The explicit interface members call the protected overrides, so both entry points
            // take the same path.
            StartTest();
        }

        void IECMTestPageOperation2.StopTest()
        {
            StopTest();
        }

        #endregion

        #region ITestView

        public bool ShowTabPages
        {
            set { showTabPages = value; }
        }

        public StringTokens MessageToDisplay
        {
            set { rtbMessage.Text = strings.GetString(value); }
        }

        public BankSelectedForCutout BankSelectionForTestStart
        {
            get
            {
                // Bank one wins if both are checked. With neither checked the result is None.
                return rbBank1.Checked ? BankSelectedForCutout.BankOne : rbBank2.Checked ? BankSelectedForCutout.BankTwo : BankSelectedForCutout.None;
            }

            set
            {
                // Setting None unchecks both buttons.
                rbBank1.Checked = value == BankSelectedForCutout.BankOne;
                rbBank2.Checked = value == BankSelectedForCutout.BankTwo;
            }
        }

        public int CylindersSelectedForCutout
        {
            // Derived from the selected bank's underlying enum value less one.
            get { return (int)BankSelectionForTestStart - 1; }
        }

        public StringTokens DeactivateBankCutoutTestResult
        {
            set { lblDeactivateResult.Text = strings.GetString(value); }
        }

        public StringTokens MaskOverrideTestResult
        {
            set { lblMaskOverrideResult.Text = strings.GetString(value); }
        }

        public TestAnswers SelectedQuestion
        {
            // The index maps onto TestAnswers because InitView adds the answers in that order. An
            // empty selection would give -1.
            get { return (TestAnswers)cboQuestion.SelectedIndex; }
        }

        public bool IsPreTestCautionVerified
        {
            get { return chkPreTestCaution.Checked; }
        }

        /// <summary>
        /// Set from outside and read only by the summary dialogue.
        /// </summary>
        public bool WiresFromHarnessMayBeLoose { get; set; }

        public bool ThermalManagementIsTurnedOff { get; set; }

        public bool IsDeactivateConfirmationVerified
        {
            get { return chkDeactivateConfirmation.Checked; }
        }

        public void InitView()
        {
            Text = lblTitle.Text = strings.GetString(StringTokens.Title);
            lblSubtitle.Text = strings.GetString(StringTokens.Subtitle);
            gbxStatus.Text = strings.GetString(StringTokens.StatusHeader);
            gbxSetup.Text = strings.GetString(StringTokens.InputGroupBoxName);
            lblQuestion.Text = strings.GetString(StringTokens.Question);
            // Clearing first keeps a repeated InitView from adding duplicate answers. The Add
            // order must match the TestAnswers values.
            cboQuestion.Items.Clear();
            cboQuestion.Items.Add(strings.GetString(StringTokens.AnswerRunTest));
            cboQuestion.Items.Add(strings.GetString(StringTokens.AnswerQuit));
            cboQuestion.SelectedIndex = (int)TestAnswers.RunTest;
            lblCaution.Text = strings.GetString(StringTokens.PreTestCaution);
            chkPreTestCaution.Text = strings.GetString(StringTokens.PreTestCautionVerified);
            gbxCutout.Text = strings.GetString(StringTokens.CutoutHeader);
            rbBank1.Text = strings.GetString(StringTokens.DropDownCylinderBank1);
            rbBank2.Text = strings.GetString(StringTokens.DropDownCylinderBank2);
            chkDeactivateConfirmation.Text = strings.GetString(StringTokens.DeactivateConfirmation);
            btnDeactivate.Text = strings.GetString(StringTokens.DeactivateCutOut);
            btnMaskOverride.Text = strings.GetString(StringTokens.MaskOverride);
            gbxMonitors.Text = strings.GetString(StringTokens.MonitorsHeader);
            grid.Cols[TestConstants.NameColumnIndex].Caption = strings.GetString(StringTokens.MonitorHeaderParameter);
            grid.Cols[TestConstants.ValueColumnIndex].Caption = strings.GetString(StringTokens.MonitorHeaderValue);
            grid.Cols[TestConstants.UnitsColumnIndex].Caption = strings.GetString(StringTokens.MonitorHeaderUnits);
            // The parameter name and empty units are fixed here. Only the value cell changes
            // later.
            grid[MonitorRow, TestConstants.NameColumnIndex] = strings.GetString(StringTokens.MaskOverrideResponse);
            grid[MonitorRow, TestConstants.UnitsColumnIndex] = string.Empty;
            ClearMonitorValueDisplay();
            MessageToDisplay = StringTokens.Instructions;
            DeactivateBankCutoutTestResult = StringTokens.NA;
            MaskOverrideTestResult = StringTokens.NA;
            lblTestStatus.Text = strings.GetString(StringTokens.NA);
            // Goes through TestPass so the stored pass mark and its label both start at NotRun.
            TestPass(TestPassResult.NotRun);
            // With running still false, the bank and sub-test controls start disabled.
            SetControlStates();
        }

        void ITestView.StartTest()
        {
            // Set before SetControlStates so the question and caution lock and the bank buttons
            // open.
            running = true;
            SetControlStates();
        }

        /// <summary>
        /// Back to the test's start: the shell may leave the page again.
        /// </summary>
        public void StopTest(TestResult result)
        {
            running = false;
            showTabPages = true;
            rtbMessage.Text = strings.GetString(result);
            SetControlStates();
        }

        public void ShowErrorMessage(ErrorType errorType, StringTokens errorID)
        {
            // Before the shell has set an error display, the message is dropped.
            if (errorDisplay != null)
            {
                errorDisplay.Show(strings.GetString(errorID), strings.GetString(errorType));
            }
        }

        /// <summary>
        /// The bank, the cautions, both sub-tests' results and the pass mark; the run then ends.
        /// </summary>
        public void ShowSummaryDialogue()
        {
            // Uses the checked radio button's text, or NA when no bank was chosen.
            string bank = rbBank1.Checked ? rbBank1.Text : rbBank2.Checked ? rbBank2.Text : strings.GetString(StringTokens.NA);
            // The summary format receives, in order: the bank, the wires and thermal answers as
            // Yes or No, both sub-test result labels, and the pass mark text.
            string summary = string.Format(CultureInfo.CurrentCulture, strings.GetString(StringTokens.Summary), bank,
                strings.GetString(WiresFromHarnessMayBeLoose ? StringTokens.Yes : StringTokens.No),
                strings.GetString(ThermalManagementIsTurnedOff ? StringTokens.Yes : StringTokens.No),
                lblDeactivateResult.Text, lblMaskOverrideResult.Text, strings.GetString(passResult));
            MessageBox.Show(this, summary, strings.GetString(StringTokens.SummaryTitle), MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Runs after the modal box is closed, so the run ends with the Completed message and
            // the controls reset.
            StopTest(TestResult.Completed);
        }

        public void ShowPreparationDialog(bool verified)
        {
            // A verified confirmation shows the preparation text; otherwise the box asks for the
            // confirmation. The box is captioned with the deactivate button's text.
            MessageBox.Show(this, strings.GetString(verified ? StringTokens.DeactivatePreparation : StringTokens.DeactivateConfirmationRequired),
                btnDeactivate.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void EnableCutOutTestsBasedOnSelection()
        {
            // Re-evaluates the enabled states after a bank is chosen.
            SetControlStates();
        }

        public void CylinderCutoutTestStatusUpdate(TestStatus status)
        {
            // Only ACTIVE and INACTIVE have their own text. Any other ECM status shows NA.
            StringTokens text = status.Status == EcmTestStatus.ACTIVE ? StringTokens.CutoutActive
                : status.Status == EcmTestStatus.INACTIVE ? StringTokens.CutoutInactive : StringTokens.NA;
            lblTestStatus.Text = strings.GetString(text);
        }

        public void TestPass(TestPassResult result)
        {
            passResult = result;
            lblPassMark.Text = strings.GetString(result);
        }

        public void UpdateMonitorValue(string parameterId, string value)
        {
            // Values for any other parameter ID are ignored. The comparison is ordinal string
            // equality.
            if (parameterId == MonitoredToken)
            {
                grid[MonitorRow, TestConstants.ValueColumnIndex] = value;
            }
        }

        public void ClearMonitorValueDisplay()
        {
            grid[MonitorRow, TestConstants.ValueColumnIndex] = string.Empty;
        }

        #endregion

        /// <summary>
        /// The monitor's row, under the grid's header.
        /// </summary>
        private int MonitorRow
        {
            // The designer sets one fixed header row, so the grid row is MonitorGridRowIndex plus
            // 1.
            get { return grid.Rows.Fixed + TestConstants.MonitorGridRowIndex; }
        }

        /// <summary>
        /// The question and cautions are answered before the test starts; the bank is chosen while
        /// it runs, and the sub-tests are offered once a bank is chosen.
        /// </summary>
        private void SetControlStates()
        {
            // Example: running with bank two checked offers both sub-tests. Running with no bank
            // leaves them disabled. When not running, only the question and caution are enabled.
            bool cutoutsOffered = running && BankSelectionForTestStart != BankSelectedForCutout.None;
            cboQuestion.Enabled = chkPreTestCaution.Enabled = !running;
            rbBank1.Enabled = rbBank2.Enabled = running;
            chkDeactivateConfirmation.Enabled = btnDeactivate.Enabled = btnMaskOverride.Enabled = cutoutsOffered;
        }

        #region Control events

        private void OnBankClick(object sender, EventArgs e)
        {
            CynliderCutOutBankSelected?.Invoke(this, EventArgs.Empty);
        }

        private void OnDeactivateButtonClick(object sender, EventArgs e)
        {
            DeactivateCylinderCutoutRequested?.Invoke(this, EventArgs.Empty);
        }

        private void OnMaskOverrideButtonClick(object sender, EventArgs e)
        {
            MaskOverrideCylinderCutoutRequested?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
