using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.IgnitionSystemOverrideTest
{
    /// <summary>
    /// The test's page: status area, the list of the ECM's ignition coils, each set to ToolOverride
    /// or Normal (Select All and Restore All set them all), and the test's log; the shell starts and
    /// stops the test through the page's test operations. Its events go to the presenter it makes.
    /// </summary>
    [Guid("6B1D2F40-0590-4C3A-9E59-0590C0590002")]
    [ComVisible(true)]
    [ProgId("Torlalor.IgnitionSystemOverrideTestView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, IECMTestPageOperation2, ITestView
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

        public event EventHandler<FuncArgs> TestActiveRequested;

        public event EventHandler OnStartTest;

        public event EventHandler OnStopTest;

        public event EventHandler LoadUIPage;

        public event EventHandler UnloadUIPage;

        public event EventHandler<SetModelArgs> SetModel;

        public event EventHandler<InitArgs> Initialize;

        public event EventHandler<StartStatusArgs> StartButtonEnable;

        private event EventHandler<FuncArgs> Request;

        private event EventHandler UpdateTestModel;

        public RichTextBox LoggerPane
        {
            get { return this.rtbLog; }
        }

        /// <summary>
        /// The presenter's handler of the start button's state, taken once.
        /// </summary>
        public EventHandler<StartStatusArgs> StartStatusEventHandler
        {
            set
            {
                this.StartButtonEnable -= value;
                this.StartButtonEnable += value;
            }
        }

        public EventHandler<FuncArgs> RequestEventHandler
        {
            set
            {
                this.Request -= value;
                this.Request += value;
            }
        }

        /// <summary>
        /// The answer to the page's last request.
        /// </summary>
        public FuncArgs RequestStatus { private get; set; }

        public EventHandler UpdateTestModelEventHandler
        {
            set
            {
                this.UpdateTestModel -= value;
                this.UpdateTestModel += value;
            }
        }

        #region ECMTestPage

        /// <summary>
        /// The helper is the test's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            this.SetModel?.Invoke(this, new SetModelArgs(this.GetDocument<ITestModel>(pUnkHelper)));
        }

        protected override void Init(string regKeyPath)
        {
            this.Initialize?.Invoke(this, new InitArgs(regKeyPath, this.errorDisplay, this.Kernel));
        }

        protected override void UnLoad()
        {
            this.UnloadUIPage?.Invoke(this, EventArgs.Empty);
        }

        protected override void StartTest()
        {
            this.OnStartTest?.Invoke(this, EventArgs.Empty);
        }

        protected override void StopTest()
        {
            this.OnStopTest?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region IECMTestPageOperation2

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            FuncArgs args = new FuncArgs { RequestStatus = true };
            this.CanExitRequested?.Invoke(this, args);
            vbCanExit = args.RequestStatus;
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            FuncArgs args = new FuncArgs();
            this.TestActiveRequested?.Invoke(this, args);
            return args.RequestStatus;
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

        #region ITestView

        public void UpdateStatusArea(string status)
        {
            this.rtbStatus.Text = status;
        }

        public void InitializeUI(string statusHeader, string ignitionCoilHeader, string selectAllBtn, string restoreAllBtn)
        {
            this.gbxStatus.Text = statusHeader;
            this.gbxCoils.Text = ignitionCoilHeader;
            this.btnSelectAll.Text = selectAllBtn;
            this.btnRestoreAll.Text = restoreAllBtn;
        }

        public void SetSubtitle(string subTitle)
        {
            this.lblSubtitle.Text = subTitle;
        }

        /// <summary>
        /// A row a coil, coil n in row n - 1, each in Normal.
        /// </summary>
        public void LoadIgnitionCoils(int numberOfCoil)
        {
            this.gridCoils.Rows.Clear();
            for (int coil = 1; coil <= numberOfCoil; coil++)
            {
                this.gridCoils.Rows.Add(coil.ToString(), IgnitionCoilState.Normal.ToString());
            }
        }

        public void SetRestoreButtonState(bool state)
        {
            this.btnRestoreAll.Enabled = state;
        }

        public void SetSelectButtonState(bool state)
        {
            this.btnSelectAll.Enabled = state;
        }

        /// <summary>
        /// While a test runs the coils are not changed.
        /// </summary>
        public void DisableUI(bool state)
        {
            this.gridCoils.Enabled = !state;
            this.btnSelectAll.Enabled = !state;
            this.btnRestoreAll.Enabled = !state;
        }

        /// <summary>
        /// The numbers of the coils set to ToolOverride.
        /// </summary>
        public uint[] GetIgnitionCoilDetails()
        {
            List<uint> coils = new List<uint>();
            foreach (DataGridViewRow row in this.gridCoils.Rows)
            {
                if (IgnitionCoilState.ToolOverride.ToString().Equals(row.Cells[1].Value))
                {
                    coils.Add((uint)(row.Index + 1));
                }
            }

            return coils.ToArray();
        }

        public void ShowWaitDialog(string title, string message)
        {
            this.UseWaitCursor = true;
            this.UpdateStatusArea(message);
        }

        public void CloseWaitDialog()
        {
            this.UseWaitCursor = false;
        }

        #endregion

        private void SetAllCoils(IgnitionCoilState state)
        {
            foreach (DataGridViewRow row in this.gridCoils.Rows)
            {
                row.Cells[1].Value = state.ToString();
            }
        }

        private void TestView_Load(object sender, EventArgs e)
        {
            this.LoadUIPage?.Invoke(this, EventArgs.Empty);
        }
    }
}
