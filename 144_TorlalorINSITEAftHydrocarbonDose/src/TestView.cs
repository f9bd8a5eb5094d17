using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AftHydrocarbonDoserSysTest
{
    public interface ITestView
    {
        /// <summary>
        /// FuncArgs lets the presenter answer whether the view may exit or whether a test is
        /// active.
        /// </summary>
        event EventHandler<FuncArgs> CanExitRequested;
        event EventHandler<FuncArgs> TestActiveRequested;

        void UpdateStatusArea(string status);
        void InitializeUI(string statusHeader);
        void SetTitle(string title);
        void SetSubtitle(string subTitle);
        event EventHandler OnStartTest;
        event EventHandler OnStopTest;
        event EventHandler LoadUIPage;
        event EventHandler UnloadUIPage;
        event EventHandler<SetModelArgs> SetModel;
        event EventHandler<InitArgs> Initialize;
    }

    /// <summary>
    /// Numbers are message identifiers for localized text lookup; the MsgIdNNNN names do not match
    /// their values, so go by the value.
    /// </summary>
    internal enum MessageIDs
    {
        Title = 681,
        Subtitle = 682,
        Instructions = 683,
        StatusHeader = 351,
        InstructionsHeader = 5,
        ShowButton = 6,
        MsgId3187 = 684,
        MsgId3188 = 685,
        MsgId3189 = 686,
        MsgId3190 = 687,
        MsgId3191 = 688,
        MsgId3192 = 689,
        MsgId3193 = 690,
        MsgId3195 = 691,
        MsgId3196 = 692,
        ParameterMissing = 315,
    }

    /// <summary>
    /// The test page of the aftertreatment hydrocarbon doser system test: its title, subtitle and
    /// status area. The host starts and stops the test; the page hands every host call and request
    /// to its presenter through the view's events.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.AftHydrocarbonDoserSysTestView.1")]
    [Guid("5C1241CA-7EDB-4893-9902-6832C7018A6D")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, IECMTestPageOperation2, ITestView
    {
        /// <summary>
        /// The presenter joining this page and the model; it listens to the page's events.
        /// </summary>
        private ITestPresenter _presenter;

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

        private void TestView_Load(object sender, EventArgs e)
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

        #endregion

        #region ITestView

        /// <summary>
        /// Shows the status; the model reports from its monitor's thread as well.
        /// </summary>
        public void UpdateStatusArea(string status)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { UpdateStatusArea(status); });
                return;
            }
            rtbStatus.Text = status;
        }

        public void InitializeUI(string statusHeader)
        {
            gbxStatus.Text = statusHeader;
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

        #endregion
    }
}
