using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;

namespace Torlalor.JALNOTEC.ShutOffValveSolenoidActuatorTest
{
    /// <summary>
    /// The test page: the mode choice, Start Test and Stop Test, the monitor parameters and the
    /// alert line. The host creates it by its ProgId; it makes the presenter and hands it the host's
    /// calls (the host's Start and Stop as well). The presenter makes its view itself (LoadUIPage,
    /// new TestView(presenter)): that view shows on the page the presenter was made for.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.ShutOffValveSolenoidActuatorTestView.1")]
    [Guid("0E27A5C4-3B1D-4E8F-9C62-5D0B7F2A9E14")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, IECMTestPageOperation2, ITestView
    {
        /// <summary>
        /// The page each presenter was made for.
        /// </summary>
        private static readonly ConditionalWeakTable<ITestPresenter, TestView> Pages = new ConditionalWeakTable<ITestPresenter, TestView>();

        private readonly ITestPresenter presenter;

        /// <summary>
        /// The page shown: this one, or the one the presenter was made for.
        /// </summary>
        private readonly TestView page;

        private ITestModel model;

        public TestView()
        {
            InitializeComponent();
            page = this;
            presenter = new TestPresenter(this);
            Pages.Add(presenter, this);
        }

        public TestView(ITestPresenter presenter)
        {
            this.presenter = presenter;
            if (!Pages.TryGetValue(presenter, out page))
            {
                InitializeComponent();
                page = this;
            }
        }

        #region Page

        protected override void SetHelper(object pUnkHelper)
        {
            model = GetDocument<ITestModel>(pUnkHelper);
            presenter.SetModel(model);
        }

        protected override void Init(string regKeyPath)
        {
            presenter.Init(regKeyPath, errorDisplay, Kernel);
        }

        protected override void StartTest()
        {
            presenter.StartTest();
        }

        protected override void StopTest()
        {
            presenter.StopTest();
        }

        protected override void UnLoad()
        {
            presenter.Unload();
            Pages.Remove(presenter);
        }

        private void TestView_Load(object sender, EventArgs e)
        {
            presenter.LoadUIPage();
        }

        private void cboMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            presenter.GetTestMode(cboMode.SelectedIndex);
        }

        private void btnStartTest_Click(object sender, EventArgs e)
        {
            presenter.StartTest();
        }

        private void btnStopTest_Click(object sender, EventArgs e)
        {
            presenter.StopTest();
        }

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            vbCanExit = !IsTestActive();
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            return IsTestActive();
        }

        void IECMTestPageOperation2.StartTest()
        {
            StartTest();
        }

        void IECMTestPageOperation2.StopTest()
        {
            StopTest();
        }

        private bool IsTestActive()
        {
            return model != null && model.State == TestState.Started;
        }

        #endregion

        #region ITestView

        public void DisplayAlert(string message)
        {
            page.lblAlert.Text = message;
        }

        public void DisplaySectionMonitorValue(string name, string value)
        {
            ListViewItem row = null;
            foreach (ListViewItem item in page.lvMonitors.Items)
            {
                if (item.Text == name)
                {
                    row = item;
                }
            }
            if (row == null)
            {
                row = page.lvMonitors.Items.Add(name);
                row.SubItems.Add(string.Empty);
            }
            row.SubItems[1].Text = value;
        }

        public void EnableStartButton()
        {
            page.btnStartTest.Enabled = true;
        }

        public void DisableStartButton()
        {
            page.btnStartTest.Enabled = false;
        }

        #endregion
    }
}
