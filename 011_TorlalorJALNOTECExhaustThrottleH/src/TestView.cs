using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;

namespace Torlalor.JALNOTEC.ExhaustThrottleHysteresisTest
{
    /// <summary>
    /// The test page of the exhaust throttle service hysteresis test: its title, subtitle and
    /// status area. The host starts and stops the test; the page hands every host call and request
    /// to its presenter through the view's events.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.ExhaustThrottleHysteresisTestView.1")]
    [Guid("D53B2592-CBF7-4E41-8BD8-CDC04F566AB6")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, IECMTestPageOperation2, ITestView
    {
        private readonly ITestPresenter presenter;

        public TestView()
        {
            InitializeComponent();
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
            SetModel?.Invoke(GetDocument<ITestModel>(pUnkHelper));
        }

        /// <summary>
        /// The host's error display goes on as the JALNOTEC one the contract names.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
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
            LoadUIPage?.Invoke();
        }

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            vbCanExit = CanExitRequested == null || CanExitRequested();
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            return TestActiveRequested != null && TestActiveRequested();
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

        /// <summary>
        /// The host's error display (the INSITE one, which the JALNOTEC one only names again).
        /// </summary>
        private sealed class HostErrorDisplay : IErrorDisplay
        {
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
