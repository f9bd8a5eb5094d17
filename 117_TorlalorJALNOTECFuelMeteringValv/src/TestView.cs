/*
 * A COM-visible ECM test page that turns the shell's page calls and its own controls' events into
 * events for a TestPresenter, and offers ITestView methods through which the presenter sets its
 * texts, buttons and injector list. The controls are built before the presenter, which is given
 * this view. SetHelper hands over the model, and Init raises Initialize and then LoadUIPage.
 * Select and Restore run the same StartTest and StopTest as the shell's Start and Stop. The
 * shell's questions (can it exit, is the test active) are answered by passing a FuncArgs to the
 * handlers and returning what they leave in it.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;

namespace Torlalor.JALNOTEC.FuelMeteringValveInjectorOverride
{
    /// <summary>
    /// The page of the fuel metering valve injector override: the test status, the ECM's
    /// injectors to choose from, and Select (start the override for those chosen) and Restore
    /// (stop it); the shell's Start and Stop do the same. It raises its events to its presenter,
    /// which it makes itself.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("1AF31EAE-BF98-4250-B0DA-1E20F065AEBE")]
    [ProgId("Torlalor.FuelMeteringValveInjectorOverrideView.1")]
    [DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, ITestView, IECMTestPageOperation2
    {
        private readonly ITestPresenter presenter;

        public TestView()
        {
            InitializeComponent();
            // The controls exist before the presenter is made, so anything the presenter sets on
            // the view has controls to land on.
            presenter = new TestPresenter(this);
        }

        #region ITestView events

        public event EventHandler<FuncArgs> CanExitRequested;

        public event EventHandler<FuncArgs> TestActiveRequested;

        public event EventHandler OnStartTest;

        public event EventHandler OnStopTest;

        public event EventHandler LoadUIPage;

        public event EventHandler UnloadUIPage;

        public event EventHandler<SetModelArgs> SetModel;

        public event EventHandler<InitArgs> Initialize;

        public event EventHandler<StartStatusArgs> StartButtonEnable;

        #endregion

        #region Page overrides

        protected override void SetHelper(object pUnkHelper)
        {
            // The shell's helper object is resolved to the test's model through GetDocument and
            // passed on; with no SetModel handler the model is dropped.
            SetModel?.Invoke(this, new SetModelArgs(GetDocument<ITestModel>(pUnkHelper)));
        }

        protected override void Init(string regKeyPath)
        {
            // Initialize comes before LoadUIPage, so the load handlers already have the registry
            // path, the error display and the kernel.
            Initialize?.Invoke(this, new InitArgs(regKeyPath, errorDisplay, Kernel));
            LoadUIPage?.Invoke(this, EventArgs.Empty);
        }

        protected override void UnLoad()
        {
            UnloadUIPage?.Invoke(this, EventArgs.Empty);
        }

        protected override void StartTest()
        {
            OnStartTest?.Invoke(this, EventArgs.Empty);
        }

        protected override void StopTest()
        {
            OnStopTest?.Invoke(this, EventArgs.Empty);
        }

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            // Exit is allowed by default: it is refused only if a handler sets RequestStatus to
            // false.
            FuncArgs args = new FuncArgs { RequestStatus = true };
            CanExitRequested?.Invoke(this, args);
            vbCanExit = args.RequestStatus;
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            // The test counts as inactive unless a handler sets RequestStatus to true.
            FuncArgs args = new FuncArgs();
            TestActiveRequested?.Invoke(this, args);
            return args.RequestStatus;
        }

        void IECMTestPageOperation2.StartTest()
        {
            // The interface calls go to the page's own overrides, so the shell, the page base and
            // the buttons all raise the same OnStartTest and OnStopTest.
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

        public void InitializeUI(string statusHeader, string injectorsHeader, string selectBtn, string restoreBtn)
        {
            gbxStatus.Text = statusHeader;
            gbxInjectors.Text = injectorsHeader;
            btnSelect.Text = selectBtn;
            btnRestore.Text = restoreBtn;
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

        /// <summary>
        /// One check box an injector the presenter counts, by its number, none checked.
        /// </summary>
        public void PopulateInjectors()
        {
            // Clearing first lets the list be rebuilt without adding a second set of boxes.
            pnlInjectors.Controls.Clear();
            // The loop runs from 1 to NumOfInjectors, which is read again on each pass. With 4 it
            // makes boxes "1" to "4"; with 0 or less the panel stays empty.
            for (int injector = 1; injector <= presenter.NumOfInjectors; injector++)
            {
                CheckBox box = new CheckBox { Text = injector.ToString(CultureInfo.InvariantCulture), AutoSize = true };
                box.CheckedChanged += OnInjectorCheckedChanged;
                pnlInjectors.Controls.Add(box);
            }
        }

        public void SetRestoreButtonState(bool state)
        {
            btnRestore.Enabled = state;
        }

        public void SetSelectButtonState(bool state)
        {
            btnSelect.Enabled = state;
        }

        /// <summary>
        /// The injectors cannot be chosen while the override runs.
        /// </summary>
        public void DisableUI(bool state)
        {
            // The argument means "disable", so true locks the check boxes and false frees them.
            pnlInjectors.Enabled = !state;
        }

        /// <summary>
        /// The state each injector is to take, in their order: tool override for those checked,
        /// normal for the others.
        /// </summary>
        public uint[] GetInjectorDetails()
        {
            // The boxes were added in injector order, so position i is injector i + 1. With four
            // boxes and 1 and 3 checked, the result is {ToolOverride, Normal, ToolOverride,
            // Normal} as uints.
            return pnlInjectors.Controls.OfType<CheckBox>()
                .Select(box => (uint)(box.Checked ? InjectorState.ToolOverride : InjectorState.Normal)).ToArray();
        }

        #endregion

        #region Control events

        private void OnInjectorCheckedChanged(object sender, EventArgs e)
        {
            // Every tick or untick reports whether at least one box is checked, so the presenter
            // can enable starting only when an injector is chosen.
            StartButtonEnable?.Invoke(this, new StartStatusArgs(pnlInjectors.Controls.OfType<CheckBox>().Any(box => box.Checked)));
        }

        private void OnSelectButtonClick(object sender, EventArgs e)
        {
            // Select starts the test the same way the shell's Start does.
            StartTest();
        }

        private void OnRestoreButtonClick(object sender, EventArgs e)
        {
            // Restore stops the test the same way the shell's Stop does.
            StopTest();
        }

        #endregion
    }
}
