/*
 * Hosts the air handling performance test inside a shell as a COM-visible page and passes the
 * shell's life cycle on to a presenter. For each host call (SetHelper, Init, StartTest, StopTest,
 * UnLoad), the page first raises the matching event and then calls the presenter. The presenter
 * draws the page through the ITestView members: the grid, the buttons, the status text and the
 * pop-ups. Through IKernel the page also gives the presenter its texts, the connection's target
 * and the host's error display. The page keeps at most one pop-up open, held in popUp.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.JALNOTEC.AirHandlingPerformanceTest;

namespace Torlalor.INSITE.AirHandlingPerformanceTest
{
    /// <summary>
    /// The test's page: title, status area, the parameter grid and Start and Stop; the shell also
    /// starts and stops the test through the page's test operations. The page hands its presenter
    /// the model, its texts, the connection's target and the host's error display (as the page's
    /// kernel), and raises its life cycle to it.
    /// </summary>
    [Guid("0E4C8B21-7F3A-4D6B-A068-5B2F9C1D7E30")]
    [ComVisible(true)]
    [ProgId("Torlalor.AirHandlingPerformanceTestView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, ITestView, IKernel
    {
        private readonly ITestPresenter presenter;
        /// <summary>
        /// Created on the first ILocalizedStringProvider request and reused for every later one.
        /// </summary>
        private ILocalizedStringProvider strings;
        /// <summary>
        /// The open pop-up, or null; ShowPopUp replaces it and ClosePopUpDialog closes and clears
        /// it.
        /// </summary>
        private Form popUp;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public TestView()
        {
            InitializeComponent();
            // The controls already exist when the presenter is given the page, because
            // InitializeComponent runs first.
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

        public event EventHandler<SetModelArgs> SubscribeSetModelEventHandler;

        public event EventHandler SubscribeInitEventHandler;

        public event EventHandler SubscribeLoadEventHandler;

        public event EventHandler SubscribeShutDownEventHandler;

        public event EventHandler SubscribeHideEventHandler;

        C1FlexGrid ITestView.flxTestParameters
        {
            get { return gridParameters; }
        }

        Button ITestView.btnStart
        {
            get { return buttonStart; }
        }

        Button ITestView.btnStop
        {
            get { return buttonStop; }
        }

        ViewResources ITestView.ResourceManager
        {
            // Each read builds a new ViewResources from the page and the HelpLabel text.
            get { return new ViewResources(this, TestResources.ResourceManager.GetString("HelpLabel")); }
        }

        #region ECMTestPage

        /// <summary>
        /// The helper is the test's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            SetModelArgs args = new SetModelArgs(GetDocument<ITestModel>(pUnkHelper));
            // SetModel subscribers get the args before the presenter has the model, and
            // SubscribeSetModelEventHandler subscribers get them after.
            SetModel?.Invoke(this, args);
            presenter.SetModel(args.TestSetModel);
            SubscribeSetModelEventHandler?.Invoke(this, args);
        }

        protected override void Init(string regKeyPath)
        {
            // The `as` cast gives null here when the host's display is not of the JALNOTEC error
            // display type.
            Initialize?.Invoke(this, new InitArgs(regKeyPath, errorDisplay as Torlalor.JALNOTEC.CNL.Errors.IErrorDisplay, Kernel));
            // The presenter gets the host's display wrapped as its own IErrorDisplay, and the page
            // as its kernel.
            presenter.Init(regKeyPath, new PageErrorDisplay(errorDisplay), this);
        }

        protected override void UnLoad()
        {
            UnloadUIPage?.Invoke(this, EventArgs.Empty);
            SubscribeShutDownEventHandler?.Invoke(this, EventArgs.Empty);
            // Closes the pop-up here so that it does not stay open after the page unloads.
            ClosePopUpDialog();
        }

        protected override void StartTest()
        {
            // Subscribers run before the presenter starts the test; the Start button comes through
            // here as well.
            OnStartTest?.Invoke(this, EventArgs.Empty);
            presenter.StartTest();
        }

        protected override void StopTest()
        {
            OnStopTest?.Invoke(this, EventArgs.Empty);
            presenter.StopTest();
        }

        #endregion

        #region IKernel

        /// <summary>
        /// The presenter's services: the test's texts, the target (the connection's type) and the
        /// error display.
        /// </summary>
        object IKernel.GetService(Type serviceType)
        {
            if (serviceType == typeof(ILocalizedStringProvider))
            {
                // The provider is created once, with version 1.0, and its string table is pointed
                // at TestResources, so every lookup reads the test's resx.
                if (strings == null)
                {
                    strings = (ILocalizedStringProvider)CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0));
                    strings.StringTable = TestResources.ResourceManager;
                }

                return strings;
            }

            if (serviceType == typeof(TargetInfo))
            {
                // Helper must be an ECMPropertyPageHelper, otherwise this cast throws.
                ECMPropertyPageHelper helper = (ECMPropertyPageHelper)Helper;
                // The target is the connection's type, passed on as its integer value.
                return new TargetInfo((int)helper.ECMServices.Connections.Get(helper.ConnectionId).ConnectionType);
            }

            // Each error display request gets a new wrapper, and any other service type gets null.
            return serviceType == typeof(IErrorDisplay) ? new PageErrorDisplay(errorDisplay) : null;
        }

        #endregion

        #region ITestView

        public void UpdateStatusArea(string status)
        {
            rtbStatus.Text = status;
        }

        public void InitializeUI(string statusHeader, string monitorsHeader)
        {
            gbxStatus.Text = statusHeader;
            gbxMonitors.Text = monitorsHeader;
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
        /// The row must already exist: UpdateGridHeader writes row 0, so with two parameters in
        /// rows 1 and 2, SetMonitorGridRowCount must first have set at least 3 rows.
        /// </summary>
        public void PopulateMonitorGrid(int row, string displayName, string unit)
        {
            gridParameters[row, TestConstants.NameColumnIndex] = displayName;
            gridParameters[row, TestConstants.UnitsColumnIndex] = unit;
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            gridParameters[row, TestConstants.ValueColumnIndex] = value;
        }

        public void SetMonitorGridRowCount(int rowCount)
        {
            // Changing the count adds or removes rows at the end of the grid.
            gridParameters.Rows.Count = rowCount;
        }

        public void UpdateGridHeader(string parameter, string value, string unit)
        {
            gridParameters[0, TestConstants.NameColumnIndex] = parameter;
            gridParameters[0, TestConstants.ValueColumnIndex] = value;
            gridParameters[0, TestConstants.UnitsColumnIndex] = unit;
        }

        public void ClosePopUpDialog()
        {
            if (popUp != null)
            {
                popUp.Close();
                // Setting popUp to null makes a second call do nothing.
                popUp = null;
            }
        }

        public void DisplayPopUPMsgBox(string PopUpMsgBoxtitle, string PopUPWarningBoxText)
        {
            // With no button, this pop-up closes only through its title bar, the next pop-up or
            // ClosePopUpDialog.
            ShowPopUp(PopUpMsgBoxtitle, PopUPWarningBoxText, null);
        }

        public void DisplayAbortResonPopup(string title, string text, string btn)
        {
            ShowPopUp(title, text, btn);
        }

        public void ShowKeyOffMessage()
        {
            // The box is modal and uses the page's title as its caption, so this call returns only
            // when the user dismisses it.
            MessageBox.Show(this, TestResources.ResourceManager.GetString("KeyOff"), Text);
        }

        #endregion

        /// <summary>
        /// A pop-up over the page that does not hold it: the message and, when given, a button that
        /// closes it.
        /// </summary>
        private void ShowPopUp(string title, string text, string button)
        {
            // Any earlier pop-up is closed first, so only one is ever held.
            ClosePopUpDialog();
            // A fixed 400 by 160 dialog that does not appear in the taskbar.
            popUp = new Form { Text = title, Width = 400, Height = 160, FormBorderStyle = FormBorderStyle.FixedDialog, ShowInTaskbar = false };
            popUp.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, Padding = new Padding(8) });
            if (button != null)
            {
                Button close = new Button { Text = button, Dock = DockStyle.Bottom };
                // The button closes the pop-up through ClosePopUpDialog, which also clears the
                // popUp field.
                close.Click += delegate { ClosePopUpDialog(); };
                popUp.Controls.Add(close);
            }

            // Show(this) makes the page the pop-up's owner without blocking, so the caller goes on
            // at once.
            popUp.Show(this);
        }

        private void TestView_Load(object sender, EventArgs e)
        {
            // LoadUIPage subscribers run before SubscribeLoadEventHandler subscribers.
            LoadUIPage?.Invoke(this, EventArgs.Empty);
            SubscribeLoadEventHandler?.Invoke(this, EventArgs.Empty);
        }

        private void ButtonStart_Click(object sender, EventArgs e)
        {
            // Goes through StartTest, so a click raises OnStartTest and reaches the presenter just
            // as the shell's start does.
            StartTest();
        }

        private void ButtonStop_Click(object sender, EventArgs e)
        {
            StopTest();
        }

        /// <summary>
        /// The host's error display as the presenter's: its delegate shows an error.
        /// </summary>
        private sealed class PageErrorDisplay : IErrorDisplay
        {
            private readonly Torlalor.INSITE.CNL.Errors.IErrorDisplay display;

            public PageErrorDisplay(Torlalor.INSITE.CNL.Errors.IErrorDisplay display)
            {
                this.display = display;
            }

            /// <summary>
            /// Each read returns a new delegate bound to ShowError, which hands the error to the
            /// host's display.
            /// </summary>
            public Delegate ErrorDelegate
            {
                get { return new Action<object>(ShowError); }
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
