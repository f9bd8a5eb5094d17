/*
 * A COM-registered test page for the host. Host calls arrive as overrides or
 * IECMTestPageOperation2 members and are raised as the view's events for the presenter. The
 * presenter is created in SetHelper, so the Shown and filter-selection handlers do nothing before
 * SetHelper and after UnLoad. The IAftertreatmentDPFRestrictionTestView members let the presenter
 * drive the controls. Status and value updates may come from any thread and are posted to the UI
 * thread. The other updates assume they are already on it.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AftertreatmentDPFRestrictionTest
{
    /// <summary>
    /// The test page of the Aftertreatment DPF Restriction Test: title, the filter condition
    /// choice, the test's status with a progress bar while it runs, and the monitor grid. The host
    /// starts and stops the test; the page hands every host call and request to its presenter
    /// through the view's events, and the filter condition chosen and its first showing to the
    /// presenter itself.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.AftertreatmentDPFRestrictionTestView.1")]
    [Guid("BCA4A5AC-A2FF-4A9D-B738-905DBBDE08E1")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class AftertreatmentDPFRestrictionTestView : ECMTestPage, IECMTestPageOperation2, IAftertreatmentDPFRestrictionTestView
    {
        /// <summary>
        /// The presenter joining this page and the model; it listens to the page's events.
        /// </summary>
        private IAftertreatmentDPFRestrictionTestPresenter presenter;

        /// <summary>
        /// Answered through CanExitTest; with no handler attached the host is told the test may be
        /// exited.
        /// </summary>
        public event Func<bool> ExecuteCallbackForCanExitTest;

        /// <summary>
        /// With no handler attached IsTestActive reports false.
        /// </summary>
        public event Func<bool> ExecuteCallbackForIsTestActive;

        public event Action OnStartTest;

        public event Action OnStopTest;

        public event Action LoadUIPage;

        public event Action Unload;

        public event Action<IAftertreatmentDPFRestrictionTestModel> SetModel;

        public event Action<string, IErrorDisplay, object> OnInit;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public AftertreatmentDPFRestrictionTestView()
            : base()
        {
            InitializeComponent();
        }

        #region Page

        /// <summary>
        /// The helper is the test's model; the presenter made here gets it.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            // Each call builds a new presenter and replaces the previous one.
            this.presenter = new AftertreatmentDPFRestrictionTestPresenter(this);
            // Raised right after the presenter is built, so only handlers attached by then, such
            // as during its construction, receive the model taken from the helper.
            this.SetModel?.Invoke(GetDocument<IAftertreatmentDPFRestrictionTestModel>(pUnkHelper));
        }

        protected override void Init(string regKeyPath)
        {
            // Hands the presenter the registry key path together with the page's errorDisplay and
            // Kernel.
            this.OnInit?.Invoke(regKeyPath, errorDisplay, Kernel);
        }

        protected override void StartTest()
        {
            this.OnStartTest?.Invoke();
        }

        protected override void StopTest()
        {
            this.OnStopTest?.Invoke();
        }

        protected override void UnLoad()
        {
            this.Unload?.Invoke();
            // From here on the null-conditional calls below no longer reach a presenter.
            this.presenter = null;
        }

        private void pnlParent_OnLoadUIPage(object sender, EventArgs e)
        {
            this.LoadUIPage?.Invoke();
        }

        private void AftertreatmentDPFRestrictionTestView_Shown(object sender, EventArgs e)
        {
            this.presenter?.ShownUIPage();
        }

        private void cmbBoxFilterCondition_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Passes the combo box itself, so the presenter reads the chosen entry from it.
            this.presenter?.FilterConditionSelected(this.cmbBoxFilterCondition);
        }

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            // Exit is refused only when a handler exists and returns false.
            vbCanExit = this.ExecuteCallbackForCanExitTest == null || this.ExecuteCallbackForCanExitTest();
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            return this.ExecuteCallbackForIsTestActive != null && this.ExecuteCallbackForIsTestActive();
        }

        void IECMTestPageOperation2.StartTest()
        {
            // The COM interface calls go through the same protected overrides as the base page, so
            // both paths raise the same events.
            this.StartTest();
        }

        void IECMTestPageOperation2.StopTest()
        {
            this.StopTest();
        }

        #endregion

        #region IAftertreatmentDPFRestrictionTestView

        public void UpdateStatusArea(string status)
        {
            if (this.InvokeRequired)
            {
                // Posts without waiting; the re-entered call runs on the UI thread, where
                // InvokeRequired is false and the text is set.
                this.BeginInvoke((MethodInvoker)delegate { this.UpdateStatusArea(status); });
                return;
            }
            this.rtbStatus.Text = status;
        }

        public void InitializeUI(string statusHeader, string monitorsHeader, string monitorParameterNameHeader, string monitorParameterValueHeader, string monitorParameterUnitHeader, string cmbBoxDesc, string cmbBoxFilterCondition1, string cmbBoxFilterCondition2)
        {
            this.gbxStatus.Text = statusHeader;
            this.gbxMonitors.Text = monitorsHeader;
            // Row 0 is the grid's header row, set up in InitializeComponent.
            this.gridMonitors[0, AftertreatmentDPFRestrictionTestConstants.NameColumnIndex] = monitorParameterNameHeader;
            this.gridMonitors[0, AftertreatmentDPFRestrictionTestConstants.ValueColumnIndex] = monitorParameterValueHeader;
            this.gridMonitors[0, AftertreatmentDPFRestrictionTestConstants.UnitsColumnIndex] = monitorParameterUnitHeader;
            this.lblFilterCondition.Text = cmbBoxDesc;
            // Cleared first so repeated calls leave exactly two entries: index 0 is the first
            // condition, index 1 the second.
            this.cmbBoxFilterCondition.Items.Clear();
            this.cmbBoxFilterCondition.Items.Add(cmbBoxFilterCondition1);
            this.cmbBoxFilterCondition.Items.Add(cmbBoxFilterCondition2);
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

        /// <summary>
        /// Asks the user to confirm: OK or Cancel.
        /// </summary>
        public DialogResult DisplayWarningMessage(string startWarning, string warningHeader)
        {
            // Button2 is the default, so pressing Enter gives Cancel rather than OK.
            return MessageBox.Show(this, startWarning, warningHeader, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
        }

        /// <summary>
        /// Not marshalled, so it must be called on the UI thread. Row 0 is the header row, so
        /// monitor rows start at 1 and must be below the count set by SetMonitorGridRowCount.
        /// </summary>
        public void PopulateMonitorGrid(int row, string displayName, string unit)
        {
            this.gridMonitors[row, AftertreatmentDPFRestrictionTestConstants.NameColumnIndex] = displayName;
            this.gridMonitors[row, AftertreatmentDPFRestrictionTestConstants.UnitsColumnIndex] = unit;
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            if (this.InvokeRequired)
            {
                // Same posting as UpdateStatusArea: the caller returns before the cell changes.
                this.BeginInvoke((MethodInvoker)delegate { this.UpdateMonitorGridParameterValue(row, value); });
                return;
            }
            this.gridMonitors[row, AftertreatmentDPFRestrictionTestConstants.ValueColumnIndex] = value;
        }

        public void EnableFilterCondition()
        {
            this.cmbBoxFilterCondition.Enabled = true;
        }

        public void DisableFilterCondition()
        {
            this.cmbBoxFilterCondition.Enabled = false;
        }

        public void EnableProgressBar()
        {
            this.progressBar.Visible = true;
        }

        public void DisableProgressBar()
        {
            this.progressBar.Visible = false;
        }

        public void SetMonitorGridRowCount(int rowCount)
        {
            // The count includes the header row: five monitors need six rows.
            this.gridMonitors.Rows.Count = rowCount;
        }

        #endregion
    }
}
