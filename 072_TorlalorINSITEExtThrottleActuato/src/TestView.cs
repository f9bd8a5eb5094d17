/*
 * Connects the shell's test page calls to a TestPresenter it creates, wiring each page event to
 * the presenter's matching method in the constructor. The presenter drives the page back through
 * ITestView: the title texts, the test mode drop-down, the status area and an install notice. The
 * exit and active checks are answered from the model's CurrentTestState, which the page keeps
 * after SetHelper, rather than from the presenter. From construction until UnLoad, the page also
 * subscribes to two published error IDs and writes each published message into the status area.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.ExtThrottleActuatorInstallCalibrateTest
{
    /// <summary>
    /// The test's page: title, the test mode choice (Install or Calibrate) and the status area;
    /// the shell starts and stops the test through the page's test operations. Its events go to
    /// the presenter it makes, and the errors the presenter publishes are shown in the status area.
    /// </summary>
    [Guid("6E2A7C41-0B5D-4F73-9C18-0720A5D3E002")]
    [ComVisible(true)]
    [ProgId("Torlalor.ExtThrottleActuatorInstallCalibrateTestView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, IECMTestPageOperation2, ITestView
    {
        /// <summary>
        /// The constructor subscribes to these IDs and UnLoad unsubscribes from them, both from
        /// this one array, so an ID added here is released as well.
        /// </summary>
        private static readonly int[] PublishedErrors = { (int)EventIDs.ErrorOccurred, (int)EventIDs.ComboBoxBadSelectedItem };

        private readonly ITestPresenter presenter;
        private readonly EventPublisher publishedErrors = new EventPublisher();
        /// <summary>
        /// Null until SetHelper runs; the exit and active checks read its test state.
        /// </summary>
        private ITestModel model;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public TestView()
        {
            this.InitializeComponent();
            this.presenter = new TestPresenter(this);
            // Every event gets its handler here, before the shell can call into the page, so the
            // null-conditional raises below reach the presenter once the constructor has finished.
            this.SetModel += this.presenter.SetModel;
            this.Initialize += this.presenter.Init;
            this.LoadUIPage += this.presenter.LoadUIPage;
            this.UnloadUIPage += this.presenter.Unload;
            this.OnStartTest += this.presenter.StartTest;
            this.OnStopTest += this.presenter.StopTest;
            // Before a model is set, no test counts as active and exit is allowed; once it is set,
            // only the Running state marks the test active and blocks exit.
            this.TestActiveRequested += () => this.model != null && this.model.CurrentTestState == TestState.Running;
            this.CanExitRequested += () => this.model == null || this.model.CurrentTestState != TestState.Running;
            foreach (int eventId in PublishedErrors)
            {
                // Each ID is routed to OnErrorPublished with this page as the subscriber; UnLoad
                // unsubscribes with the same page and ID.
                this.publishedErrors.Subscribe(this, eventId, new EventHandler<string>(this.OnErrorPublished));
            }
        }

        public event Func<bool> CanExitRequested;

        public event Func<bool> TestActiveRequested;

        public event Action OnStartTest;

        public event Action OnStopTest;

        public event Action LoadUIPage;

        public event Action UnloadUIPage;

        public event Action<ITestModel> SetModel;

        public event Action<string, IErrorDisplay, object> Initialize;

        public int SelectedTestMode
        {
            // SelectedIndex is -1 while nothing is chosen, as right after
            // PopulateTestModeDropDownList.
            get { return this.cmbTestMode.SelectedIndex; }
        }

        #region ECMTestPage

        /// <summary>
        /// The helper is the test's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            // The model is stored before SetModel is raised, so the exit and active checks can
            // already see it.
            this.model = this.GetDocument<ITestModel>(pUnkHelper);
            this.SetModel?.Invoke(this.model);
        }

        protected override void Init(string regKeyPath)
        {
            this.Initialize?.Invoke(regKeyPath, this.errorDisplay, this.Kernel);
        }

        protected override void UnLoad()
        {
            // The presenter's Unload runs while the error subscriptions are still in place; they
            // are dropped only afterwards.
            this.UnloadUIPage?.Invoke();
            foreach (int eventId in PublishedErrors)
            {
                this.publishedErrors.Unsubscribe(this, eventId);
            }
        }

        protected override void StartTest()
        {
            this.OnStartTest?.Invoke();
        }

        protected override void StopTest()
        {
            this.OnStopTest?.Invoke();
        }

        #endregion

        #region IECMTestPageOperation2

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            vbCanExit = this.CanExitRequested == null || this.CanExitRequested();
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            return this.TestActiveRequested != null && this.TestActiveRequested();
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

        public void DisplayInstallRequired(string messageText, string popupHeader)
        {
            // The message box is modal and owned by the page, so the caller waits until OK is
            // clicked.
            MessageBox.Show(this, messageText, popupHeader, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void UpdateStatusArea(string status)
        {
            this.rtbStatus.Text = status;
        }

        public void InitializeUI(string statusHeader, string inputsHeader, string testModeLabelText)
        {
            this.gbxStatus.Text = statusHeader;
            this.gbxInputs.Text = inputsHeader;
            this.lblTestMode.Text = testModeLabelText;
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
        /// The modes to choose from, in TestMode order; none is chosen yet.
        /// </summary>
        public void PopulateTestModeDropDownList(List<string> TestModeList)
        {
            // Clearing the list first keeps repeated calls from doubling the entries.
            this.cmbTestMode.Items.Clear();
            this.cmbTestMode.Items.AddRange(TestModeList.ToArray());
        }

        public TestMode GetSelectedTestMode()
        {
            // The index maps straight onto TestMode values, so the list must follow the enum's
            // order: index 1, for example, becomes (TestMode)1, and -1 becomes Unknown.
            return this.SelectedTestMode < 0 ? TestMode.Unknown : (TestMode)this.SelectedTestMode;
        }

        public string GetSOPMessage(string key)
        {
            // ResourceManager.GetString returns null for a key the resources lack, so a missing
            // text is shown as its key.
            return TestResources.ResourceManager.GetString(key) ?? key;
        }

        bool ITestView.IsDisposed()
        {
            // Exposes the control's IsDisposed property as the interface's method.
            return this.IsDisposed;
        }

        #endregion

        private void OnErrorPublished(object sender, string message)
        {
            // A message published after the page is disposed is dropped rather than written to the
            // disposed status box.
            if (!this.IsDisposed)
            {
                this.UpdateStatusArea(message);
            }
        }

        private void TestView_Load(object sender, EventArgs e)
        {
            // The designer code hooks this method to the page's Load event; raising LoadUIPage
            // then runs the presenter's LoadUIPage.
            this.LoadUIPage?.Invoke();
        }
    }
}
