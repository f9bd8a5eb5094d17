using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AftertreatmentSCRPerformanceTest
{
    /// <summary>
    /// The test page of the Aftertreatment SCR Performance Test: title, instructions and caution,
    /// the test's status and the monitor grid. The host starts and stops the test; the page hands
    /// every host call and request to its controller through the view's events.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.AftertreatmentSCRPerformanceTestView.1")]
    [Guid("0215E005-66E7-48D1-8084-CF19621332E6")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class AftertreatmentSCRPerformanceTestView : ECMTestPage, IECMTestPageOperation2, IAftertreatmentSCRPerformanceTestView
    {
        /// <summary>
        /// The controller joining this page and the model; it listens to the page's events.
        /// </summary>
        private IAftertreatmentSCRPerformanceTestController controller;

        public event Func<bool> ExecuteCallbackForCanExitTest;

        public event Func<bool> ExecuteCallbackForIsTestActive;

        public event Action OnStartTest;

        public event Action OnStopTest;

        public event Action LoadUIPage;

        public event Action Unload;

        public event Action<IAftertreatmentSCRPerformanceTestModel> SetModel;

        public event Action<string, IErrorDisplay, object> OnInit;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public AftertreatmentSCRPerformanceTestView()
            : base()
        {
            InitializeComponent();
        }

        #region Page

        /// <summary>
        /// The helper is the test's model; the controller made here gets it.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            this.controller = new AftertreatmentSCRPerformanceTestController(this);
            this.SetModel?.Invoke(GetDocument<IAftertreatmentSCRPerformanceTestModel>(pUnkHelper));
        }

        protected override void Init(string regKeyPath)
        {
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
            this.controller = null;
        }

        private void pnlParent_OnLoadUIPage(object sender, EventArgs e)
        {
            this.LoadUIPage?.Invoke();
        }

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            vbCanExit = this.ExecuteCallbackForCanExitTest == null || this.ExecuteCallbackForCanExitTest();
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            return this.ExecuteCallbackForIsTestActive != null && this.ExecuteCallbackForIsTestActive();
        }

        void IECMTestPageOperation2.StartTest()
        {
            this.StartTest();
        }

        void IECMTestPageOperation2.StopTest()
        {
            this.StopTest();
        }

        #endregion

        #region IAftertreatmentSCRPerformanceTestView

        public void UpdateStatusArea(string status)
        {
            // The model reports from the monitor's thread as well.
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)delegate { this.UpdateStatusArea(status); });
                return;
            }
            this.rtbStatus.Text = status;
        }

        public void InitializeUI(string statusHeader, string monitorsHeader)
        {
            this.gbxStatus.Text = statusHeader;
            this.gbxMonitors.Text = monitorsHeader;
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
        /// The caution stays on the page, under its header.
        /// </summary>
        public void DisplayCautionMessage(string cautionMessage, string cautionMessageHeader)
        {
            this.gbxInstructions.Text = cautionMessageHeader;
            this.rtbInstructions.Text = cautionMessage;
        }

        /// <summary>
        /// Asks the user to confirm: OK or Cancel.
        /// </summary>
        public DialogResult DisplayWarningMessage(string startWarning, string warningHeader)
        {
            return MessageBox.Show(this, startWarning, warningHeader, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
        }

        public void PopulateMonitorGrid(int row, string displayName, string unit)
        {
            if (row >= this.gridMonitors.Rows.Count)
            {
                this.gridMonitors.Rows.Count = row + 1;
            }
            this.gridMonitors[row, SCRPerformanceTestConstants.NameColumnIndex] = displayName;
            this.gridMonitors[row, SCRPerformanceTestConstants.UnitsColumnIndex] = unit;
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)delegate { this.UpdateMonitorGridParameterValue(row, value); });
                return;
            }
            this.gridMonitors[row, SCRPerformanceTestConstants.ValueColumnIndex] = value;
        }

        public void SetGridHeader(string Name, string Value, string Unit)
        {
            this.gridMonitors[SCRPerformanceTestConstants.HeaderRow, SCRPerformanceTestConstants.NameColumnIndex] = Name;
            this.gridMonitors[SCRPerformanceTestConstants.HeaderRow, SCRPerformanceTestConstants.ValueColumnIndex] = Value;
            this.gridMonitors[SCRPerformanceTestConstants.HeaderRow, SCRPerformanceTestConstants.UnitsColumnIndex] = Unit;
        }

        #endregion
    }
}
