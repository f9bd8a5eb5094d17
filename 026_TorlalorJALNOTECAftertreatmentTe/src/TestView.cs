/*
 * Makes the test page the host drives through COM. Each host call (helper, init, start, stop,
 * unload, page load, can-exit and is-active queries) raises one of the page's events, so whoever
 * subscribes does the work; with no subscriber a call does nothing and the queries return their
 * defaults. The presenter built in the constructor gets the page as its ITestView, and the
 * ITestView methods only set the title, subtitle, status header and status texts.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;

namespace Torlalor.JALNOTEC.AftertreatmentTemperatureSensorTest
{
    /// <summary>
    /// The test page of the aftertreatment temperature sensor test: its title, subtitle and status
    /// area. The host starts and stops the test; the page hands every host call and request to its
    /// presenter through the view's events.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.AftertreatmentTemperatureSensorTestView.1")]
    [Guid("D3EC18F5-0B32-4D37-99C3-7ACADBEC40C1")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, IECMTestPageOperation2, ITestView
    {
        private readonly ITestPresenter presenter;

        public TestView()
        {
            InitializeComponent();
            // The presenter is created after InitializeComponent, so the controls exist before it
            // can call any ITestView method.
            presenter = new TestPresenter(this);
        }

        public event EventHandler<FuncArgs> CanExitRequested;

        public event EventHandler<FuncArgs> TestActiveRequested;

        public event EventHandler OnStartTest;

        public event EventHandler OnStopTest;

        public event EventHandler LoadUIPage;

        public event EventHandler UnloadUIPage;

        public event EventHandler<SetModelArgs> SetModel;

        public event EventHandler<InitArgs> Initialize;

        #region Page

        /// <summary>
        /// The helper is the test's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            // The host's helper object is taken as the ITestModel through GetDocument and handed
            // on in the event.
            SetModel?.Invoke(this, new SetModelArgs(GetDocument<ITestModel>(pUnkHelper)));
        }

        protected override void Init(string regKeyPath)
        {
            // Besides the registry path, the base page's error display and kernel go along, so the
            // subscriber can report errors and reach the host.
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
        }

        private void TestView_Load(object sender, EventArgs e)
        {
            LoadUIPage?.Invoke(this, EventArgs.Empty);
        }

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            // RequestStatus starts true, so with no subscriber the host is told the test may be
            // exited; a handler sets it false to refuse.
            FuncArgs args = new FuncArgs { RequestStatus = true };
            CanExitRequested?.Invoke(this, args);
            vbCanExit = args.RequestStatus;
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            // RequestStatus defaults to false here, so with no handler the host sees the test as
            // inactive.
            FuncArgs args = new FuncArgs();
            TestActiveRequested?.Invoke(this, args);
            return args.RequestStatus;
        }

        /// <summary>
        /// The interface calls route to the protected overrides, so both paths raise the same
        /// OnStartTest or OnStopTest event.
        /// </summary>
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
