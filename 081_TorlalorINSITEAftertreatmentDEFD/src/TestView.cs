/*
 * Hosts the test page as a COM object and turns each host call into one of the view's events,
 * which the presenter built in the constructor subscribes to. The host's SetHelper hands over the
 * model and Init hands over the error display. The panel's load event fills the page, and UnLoad
 * raises UnloadUIPage so the presenter detaches before it is dropped. The ITestView methods are
 * what the presenter calls back to write the subtitle, status, grid and pop-ups; those that check
 * InvokeRequired re-run themselves on the UI thread.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AftertreatmentDEFDoserAccuracyTest
{
    /// <summary>
    /// The test page of the DEF doser accuracy test: the subtitle, the test's status and the
    /// monitor grid. The host starts and stops the test; the page hands every host call and
    /// request to its presenter through the view's events.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.AftertreatmentDEFDoserAccuracyTestView.1")]
    [Guid("D1E003C9-B11A-4D92-8170-EB51C9FD8F58")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, IECMTestPageOperation2, ITestView
    {
        /// <summary>
        /// The presenter joining this page and the model; it listens to the page's events.
        /// </summary>
        private ITestPresenter presenter;

        public event EventHandler<FuncArgs> CanExitRequested;

        public event EventHandler<FuncArgs> TestActiveRequested;

        public event EventHandler OnStartTest;

        public event EventHandler OnStopTest;

        public event EventHandler LoadUIPage;

        public event EventHandler UnloadUIPage;

        public event EventHandler<SetModelArgs> SetModel;

        public event EventHandler<InitArgs> Initialize;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public TestView()
        {
            InitializeComponent();
            // The presenter's constructor subscribes to every event declared above; before that,
            // each ?.Invoke below finds no handler and does nothing.
            presenter = new TestPresenter(this);
        }

        #region Page

        /// <summary>
        /// The helper is the test's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            // The presenter ignores a null model and keeps any model it already had.
            SetModel?.Invoke(this, new SetModelArgs(GetDocument<ITestModel>(pUnkHelper)));
        }

        protected override void Init(string regKeyPath)
        {
            Initialize?.Invoke(this, new InitArgs(regKeyPath, errorDisplay, Kernel));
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
            // Raised before dropping the presenter: its handler unsubscribes it from these events
            // and from the model, so nothing reaches it afterwards.
            UnloadUIPage?.Invoke(this, EventArgs.Empty);
            presenter = null;
        }

        private void pnlParent_OnLoadUIPage(object sender, EventArgs e)
        {
            // Filling the grid reads the model, so this relies on SetHelper having delivered one
            // beforehand.
            LoadUIPage?.Invoke(this, EventArgs.Empty);
        }

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            var args = new FuncArgs();
            // With no handler, RequestStatus stays at its default; the presenter sets it true
            // unless the model is preconditioning or running.
            CanExitRequested?.Invoke(this, args);
            vbCanExit = args.RequestStatus;
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            var args = new FuncArgs { RequestStatus = false };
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
                // BeginInvoke queues the update on the UI thread and returns at once; the call
                // repeats there, where InvokeRequired is false.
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

        public void SetSubtitle(string subTitle)
        {
            lblSubtitle.Text = subTitle;
        }

        public void PopulateMonitorGrid(int row, string displayName, string unit)
        {
            // Rows start at 1 because the presenter keeps the first row for the header; the value
            // column is written separately by UpdateMonitorGridParameterValue.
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
        /// Asks the user; the button types are those of MessageBoxButtons (OKCancel, YesNo).
        /// </summary>
        public DialogResult ShowPopUp(ButtonType type, string startWarning, string warningHeader)
        {
            if (InvokeRequired)
            {
                // Invoke, unlike BeginInvoke, waits for the dialog to close so the caller gets the
                // user's answer; after preconditioning, the presenter doses on Yes and stops
                // otherwise.
                return (DialogResult)Invoke((Func<DialogResult>)delegate { return ShowPopUp(type, startWarning, warningHeader); });
            }
            return MessageBox.Show(this, startWarning, warningHeader, (MessageBoxButtons)type, MessageBoxIcon.Warning);
        }

        public void SetMonitorGridRowCount(int rowCount)
        {
            // The presenter passes the supported monitors' count plus one for the header row, so 3
            // monitors give 4 rows.
            gridMonitors.Rows.Count = rowCount;
        }

        public void UpdateGridHeader(string parameter, string value, string unit)
        {
            gridMonitors[TestConstants.HeaderRow, TestConstants.NameColumnIndex] = parameter;
            gridMonitors[TestConstants.HeaderRow, TestConstants.ValueColumnIndex] = value;
            gridMonitors[TestConstants.HeaderRow, TestConstants.UnitsColumnIndex] = unit;
        }

        #endregion
    }
}
