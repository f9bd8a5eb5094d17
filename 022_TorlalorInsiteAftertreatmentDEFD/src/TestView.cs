using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.Insite.AftertreatmentDEFDoserAirValveOverrideTest
{
    /// <summary>
    /// The test page of the AFT DEF Doser Air Valve Override Test: the valve mode to command, the
    /// test's status and the monitor grid; a warning window while the ECM waits for the engine.
    /// The host starts and stops the test; the page hands every host call and request to its
    /// presenter through the view's events, and the chosen valve mode to the presenter.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.AftertreatmentDEFDoserAirValveOverrideTestView.1")]
    [Guid("5A46893D-4447-463C-9FAC-E8E2BDFD19E6")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, IECMTestPageOperation2, ITestView
    {
        /// <summary>
        /// The presenter joining this page and the model; it listens to the page's events.
        /// </summary>
        private ITestPresenter _presenter;

        /// <summary>
        /// The warning window while it is shown.
        /// </summary>
        private Form _warning;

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
            _presenter = new TestPresenter(this);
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
            UnloadUIPage?.Invoke(this, EventArgs.Empty);
            _presenter = null;
        }

        private void pnlParent_OnLoadUIPage(object sender, EventArgs e)
        {
            LoadUIPage?.Invoke(this, EventArgs.Empty);
        }

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            FuncArgs args = new FuncArgs { RequestStatus = true };
            CanExitRequested?.Invoke(this, args);
            vbCanExit = args.RequestStatus;
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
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

        /// <summary>
        /// The user chose a valve mode.
        /// </summary>
        private void rbMode_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton mode = (RadioButton)sender;
            if (mode.Checked && _presenter != null)
            {
                _presenter.SetUserInput((TestMode)mode.Tag);
            }
        }

        #endregion

        #region ITestView

        public void UpdateStatusArea(string status)
        {
            // The model reports from the monitors' thread as well.
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { UpdateStatusArea(status); });
                return;
            }
            rtbStatus.Text = status;
        }

        public void InitializeUI(string statusHeader, string monitorsHeader, string rButtonHeader, string radioButton1Text, string radioButton2Text, string radioButton3Text)
        {
            gbxStatus.Text = statusHeader;
            gbxMonitors.Text = monitorsHeader;
            gbxModes.Text = rButtonHeader;
            rbClosed.Text = radioButton1Text;
            rbOpened.Text = radioButton2Text;
            rbPartiallyOpened.Text = radioButton3Text;
        }

        public void SetSubtitle(string subTitle)
        {
            lblSubtitle.Text = subTitle;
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
        /// Shows the warning in a window of its own, under the test's title, until the user closes
        /// it or CloseWarning is called; a warning already shown takes the new text.
        /// </summary>
        public void ShowWarning(string msgText, string testTitle)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { ShowWarning(msgText, testTitle); });
                return;
            }
            if (_warning == null || _warning.IsDisposed)
            {
                _warning = CreateWarning();
                _warning.Show(this);
            }
            _warning.Text = testTitle;
            _warning.Controls[0].Text = msgText;
        }

        public void CloseWarning()
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)CloseWarning);
                return;
            }
            if (_warning != null && !_warning.IsDisposed)
            {
                _warning.Close();
            }
            _warning = null;
        }

        #endregion

        /// <summary>
        /// The warning window: its text, and OK to close it.
        /// </summary>
        private static Form CreateWarning()
        {
            Form warning = new Form
            {
                FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterParent,
                MinimizeBox = false,
                MaximizeBox = false,
                ShowInTaskbar = false,
                ClientSize = new Size(380, 120)
            };
            Label text = new Label { Location = new Point(12, 12), Size = new Size(356, 64) };
            Button ok = new Button { Text = "OK", Location = new Point(293, 86), Size = new Size(75, 23) };
            ok.Click += (sender, e) => warning.Close();
            warning.Controls.Add(text);
            warning.Controls.Add(ok);
            warning.AcceptButton = ok;
            return warning;
        }
    }
}
