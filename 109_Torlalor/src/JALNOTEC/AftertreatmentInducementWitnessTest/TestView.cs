/*
 * Acts as the host's ECM test page and hands each host call (helper, init, load, start, stop,
 * unload, exit and activity queries) to a presenter it creates, by raising the events the
 * presenter subscribes to in its constructor. Choices made in the input controls go straight to
 * the presenter's methods. The presenter drives the controls back through the ITestView members.
 * The host's calls are expected in order: SetHelper gives the presenter its model and Init its
 * texts and error display, both of which the presenter uses once the page loads. The start check
 * reads the controls' selections and reports the outcome back through EnableStartButton or
 * DisableStartButton.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.AftertreatmentInducementWitnessTest;
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;

namespace Torlalor.JALNOTEC.AftertreatmentInducementWitnessTest
{
    /// <summary>
    /// The test page of the aftertreatment inducement witness test: title, subtitle, status area,
    /// the inputs (test mode, test time, inducement type and severity) and the monitor grid
    /// (parameter, value, unit). The host starts and stops the test; the page hands every host
    /// call, request and choice to its presenter.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.AftertreatmentInducementWitnessTestView.1")]
    [Guid("E3617E62-6956-4714-AA55-3E48764ED29D")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, IECMTestPageOperation2, ITestView
    {
        private readonly ITestPresenter presenter;

        public TestView()
        {
            InitializeComponent();
            // Created after the controls exist; its constructor subscribes to the events below, so
            // every host call forwarded through them reaches it from here on.
            presenter = new TestPresenter(this);
        }

        public event Func<bool> CanExitRequested;

        public event Func<bool> TestActiveRequested;

        public event Action OnStartTest;

        public event Action OnStopTest;

        public event Action LoadUIPage;

        public event Action UnloadUIPage;

        public event Action<ITestModel> SetModel;

        public event Action<string, IErrorDisplay, object> Initialize;

        #region Page

        /// <summary>
        /// The helper is the test's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            // With no subscriber the model is dropped; with one, the presenter keeps it for every
            // later call.
            SetModel?.Invoke(GetDocument<ITestModel>(pUnkHelper));
        }

        /// <summary>
        /// The host's error display goes on as the JALNOTEC one the contract names.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            // A display that already has the JALNOTEC interface is used as is, a non-null one
            // without it is wrapped, and null stays null, in which case the presenter shows no
            // errors at all.
            IErrorDisplay display = errorDisplay as IErrorDisplay ?? (errorDisplay == null ? null : new HostErrorDisplay(errorDisplay));
            Initialize?.Invoke(regKeyPath, display, Kernel);
        }

        protected override void StartTest()
        {
            OnStartTest?.Invoke();
        }

        protected override void StopTest()
        {
            OnStopTest?.Invoke();
        }

        protected override void UnLoad()
        {
            UnloadUIPage?.Invoke();
        }

        private void TestView_Load(object sender, EventArgs e)
        {
            // The presenter fills the page here, using the model and texts that SetHelper and Init
            // gave it earlier.
            LoadUIPage?.Invoke();
        }

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            // Without a subscriber the host may always exit; the presenter answers false while a
            // test is running.
            vbCanExit = CanExitRequested == null || CanExitRequested();
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            // Without a subscriber the test counts as not active.
            return TestActiveRequested != null && TestActiveRequested();
        }

        /// <summary>
        /// The explicit interface members run the same overrides, so the host reaches the presenter
        /// by either path.
        /// </summary>
        void IECMTestPageOperation2.StartTest()
        {
            StartTest();
        }

        void IECMTestPageOperation2.StopTest()
        {
            StopTest();
        }

        private void CmbTestMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The presenter reads SelectedIndex, where 0 is manual and 1 is full, as set by the
            // order of items in InitializeUI.
            presenter.TestModeSelected(cmbTestMode);
        }

        private void DtpTestTime_ValueChanged(object sender, EventArgs e)
        {
            presenter.TestTimeSelected(dtpTestTime);
        }

        private void CmbInducementType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The presenter looks up the severities for the chosen type and refills the severity
            // list through InitializeSeverities.
            presenter.InducementTypeSelected(cmbInducementType);
        }

        private void CmbInducementSeverity_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The presenter maps this index into its severity list; an index outside it, such as
            // -1 with nothing chosen, is sent to the model as -1.
            presenter.InducementSeveritySelected(cmbInducementSeverity);
        }

        #endregion

        #region ITestView

        public void UpdateStatusArea(string status)
        {
            rtbStatus.Text = status;
        }

        public void InitializeUI(string statusHeader, string monitorsHeader, string cmbBoxTestMode1, string cmbBoxTestMode2, List<string> inducementTypes, string inputsHeader,
            string inputTestMode, string inputTestTime, string inputInducementType, string inputInducementSeverity, string monitorsColumnName, string monitorsColumnValue,
            string monitorsColumnUnits)
        {
            gbxStatus.Text = statusHeader;
            gbxMonitors.Text = monitorsHeader;
            gbxInputs.Text = inputsHeader;
            lblTestMode.Text = inputTestMode;
            lblTestTime.Text = inputTestTime;
            lblInducementType.Text = inputInducementType;
            lblInducementSeverity.Text = inputInducementSeverity;
            cmbTestMode.Items.Clear();
            // The order matters: manual must be at index 0 and full at index 1, because this
            // page's start and enable checks and the presenter's TestModes.Manual test go by
            // index.
            cmbTestMode.Items.AddRange(new object[] { cmbBoxTestMode1, cmbBoxTestMode2 });
            cmbInducementType.Items.Clear();
            // Each entry is the first text key of one inducement read from the ECM, and choosing
            // one is matched back by that text.
            cmbInducementType.Items.AddRange(inducementTypes.ToArray());
            // This is the header row; the monitor rows start at RoWOfMonitorParamater1, which is
            // also the grid's initial row count.
            gridMonitors[TestConstants.MonitorGridRowIndex, TestConstants.NameColumnIndex] = monitorsColumnName;
            gridMonitors[TestConstants.MonitorGridRowIndex, TestConstants.ValueColumnIndex] = monitorsColumnValue;
            gridMonitors[TestConstants.MonitorGridRowIndex, TestConstants.UnitsColumnIndex] = monitorsColumnUnits;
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

        public void PopulateMonitorGrid(int row, string displayName, string unit)
        {
            gridMonitors[row, TestConstants.NameColumnIndex] = displayName;
            gridMonitors[row, TestConstants.UnitsColumnIndex] = unit;
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            gridMonitors[row, TestConstants.ValueColumnIndex] = value;
        }

        public void SetMonitorGridRowCount(int rowCount)
        {
            // The presenter passes the first monitor row plus the monitor count, so the header
            // rows stay and there is one row for each monitor.
            gridMonitors.Rows.Count = rowCount;
        }

        public void EnableTestMode()
        {
            cmbTestMode.Enabled = true;
        }

        public void DisableTestMode()
        {
            cmbTestMode.Enabled = false;
        }

        public void EnableTestTime()
        {
            dtpTestTime.Enabled = true;
        }

        public void DisableTestTime()
        {
            dtpTestTime.Enabled = false;
        }

        public void EnableInducementType()
        {
            cmbInducementType.Enabled = true;
        }

        public void DisableInducementType()
        {
            cmbInducementType.Enabled = false;
        }

        public void EnableInducementSeverity()
        {
            cmbInducementSeverity.Enabled = true;
        }

        public void DisableInducementSeverity()
        {
            cmbInducementSeverity.Enabled = false;
        }

        /// <summary>
        /// The start is allowed once a test mode is chosen and, for a manual test, an inducement
        /// type and severity.
        /// </summary>
        public void TestModeStartEnableCondition()
        {
            // The presenter calls this only while the test time is valid. For example, full mode
            // (index 1) allows the start at once, while manual with a type chosen but severity
            // still -1 does not.
            bool manual = cmbTestMode.SelectedIndex == 0;
            if (cmbTestMode.SelectedIndex >= 0 && (!manual || (cmbInducementType.SelectedIndex >= 0 && cmbInducementSeverity.SelectedIndex >= 0)))
            {
                presenter.EnableStartButton();
            }
            else
            {
                presenter.DisableStartButton();
            }
        }

        /// <summary>
        /// The inputs may be chosen again: the test mode and time, and the inducement type and
        /// severity for a manual test.
        /// </summary>
        public void EnableInputParameteres()
        {
            cmbTestMode.Enabled = true;
            // The time stays off until a mode has been chosen, and type and severity come back
            // only for manual, so after a full test they stay disabled.
            dtpTestTime.Enabled = cmbTestMode.SelectedIndex >= 0;
            cmbInducementType.Enabled = cmbInducementSeverity.Enabled = cmbTestMode.SelectedIndex == 0;
        }

        public void DisableInputParameteres()
        {
            // All inputs are locked while the test runs and are released by EnableInputParameteres
            // once the model reports the stop.
            cmbTestMode.Enabled = dtpTestTime.Enabled = cmbInducementType.Enabled = cmbInducementSeverity.Enabled = false;
        }

        public void InitializeSeverities(List<string> severities)
        {
            // Clearing the items drops any previous choice, so a severity has to be chosen again
            // for the new type before a manual test may start.
            cmbInducementSeverity.Items.Clear();
            cmbInducementSeverity.Items.AddRange(severities.ToArray());
        }

        public void UpdateToolTip(string toolTipMessage)
        {
            // The presenter passes an empty message for a time within the maximum and
            // TooltipMessage for one over it.
            toolTip.SetToolTip(dtpTestTime, toolTipMessage);
        }

        #endregion

        /// <summary>
        /// The host's error display (the INSITE one, which the JALNOTEC one only names again).
        /// </summary>
        private sealed class HostErrorDisplay : IErrorDisplay
        {
            /// <summary>
            /// The wrapped INSITE display; each member below forwards its call unchanged.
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
