/*
 * A COM test page that turns the host's calls into events, which a TestPresenter handles, and that
 * implements ITestView so the presenter can fill in and update the controls. SetHelper has to run
 * first: it creates the presenter, attaches it to every page event and hands it the model, so
 * events raised earlier reach no handler. Most updates that can come from another thread go
 * through OnUIThread. The presenter sets testInProgress and reSendOperation. These decide the
 * answers to the host's exit and activity queries and whether a chosen mode is passed on.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.Insite.AftDEFDoserPumpManualOverrideTest
{
    /// <summary>
    /// The test page of the AFT DEF doser pump manual override test: the test mode choice, the
    /// test's status, the monitor grid, the pop-ups and the status log. The host starts and stops
    /// the test; the page hands its calls to the presenter through the view's events, and the
    /// chosen test mode through the presenter's SetUserInput.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.AftDEFDoserPumpManualOverrideTestView.1")]
    [Guid("0BC417A1-46B3-48D5-BBF5-E2A604EC80F8")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class AftDEFDoserPumpManualOverrideTestView : ECMTestPage, IECMTestPageOperation2, ITestView
    {
        /// <summary>
        /// Made in SetHelper, joined to the page's events.
        /// </summary>
        private TestPresenter presenter;

        /// <summary>
        /// Brings the test's published messages to the status log.
        /// </summary>
        private EventPublisher statusLog;

        /// <summary>
        /// Set only by SetTestInProgress. It sets the default answers of CanExitTest and
        /// IsTestActive and the direction ToggleButton takes.
        /// </summary>
        private bool testInProgress;

        /// <summary>
        /// While a test runs, a newly chosen mode reaches the presenter only when this is true.
        /// </summary>
        private bool reSendOperation;

        /// <summary>
        /// At most one instance of each popup is kept here. UnLoad closes both.
        /// </summary>
        private TestPopup postSCRDSRPopup;

        private TestPopup waitEngRunPopup;

        /// <summary>
        /// Handlers may change RequestStatus before the page returns it to the host.
        /// </summary>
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
        public AftDEFDoserPumpManualOverrideTestView()
            : base()
        {
            InitializeComponent();
        }

        #region Page

        /// <summary>
        /// The helper is the test's model: the presenter is made, joined to the page's events and
        /// given the model.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            // The handlers must be attached before SetModel is raised below, or the presenter
            // would never receive the model.
            this.presenter = new TestPresenter(this);
            this.SetModel += (sender, e) => this.presenter.SetModel(e.TestSetModel);
            this.Initialize += (sender, e) => this.presenter.Init(e.RegKeyPath, e.ErrorDisplay, e.Kernel);
            this.LoadUIPage += (sender, e) => this.presenter.LoadUIPage();
            this.UnloadUIPage += (sender, e) => this.presenter.Unload();
            this.OnStartTest += (sender, e) => this.presenter.StartTest();
            this.OnStopTest += (sender, e) => this.presenter.StopTest();
            // GetDocument<ITestModel> turns the host's helper object into the model the presenter
            // works on.
            this.SetModel?.Invoke(this, new SetModelArgs(GetDocument<ITestModel>(pUnkHelper)));

            // Messages published as ErrorMessageEvent are shown in the status strip label through
            // OnStatusLog.
            this.statusLog = new EventPublisher();
            this.statusLog.Subscribe(this, typeof(ErrorMessageEvent), new EventHandler<ErrorMessageEvent>(this.OnStatusLog));
        }

        protected override void Init(string regKeyPath)
        {
            // errorDisplay and Kernel are supplied by the base page and passed through to the
            // presenter's Init.
            this.Initialize?.Invoke(this, new InitArgs(regKeyPath, errorDisplay, Kernel));
        }

        protected override void StartTest()
        {
            this.OnStartTest?.Invoke(this, EventArgs.Empty);
        }

        protected override void StopTest()
        {
            this.OnStopTest?.Invoke(this, EventArgs.Empty);
        }

        protected override void UnLoad()
        {
            this.UnloadUIPage?.Invoke(this, EventArgs.Empty);
            // Unsubscribing stops the publisher from calling OnStatusLog on a page that is being
            // unloaded.
            this.statusLog?.Unsubscribe(this, typeof(ErrorMessageEvent));
            this.ClosePopup(ref this.postSCRDSRPopup);
            this.ClosePopup(ref this.waitEngRunPopup);
            // With the presenter cleared, rbMode_CheckedChanged ignores any later radio button
            // changes.
            this.presenter = null;
        }

        private void pnlParent_OnLoadUIPage(object sender, EventArgs e)
        {
            this.LoadUIPage?.Invoke(this, EventArgs.Empty);
        }

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            // By default the page can be exited only while no test runs.
            FuncArgs args = new FuncArgs { RequestStatus = !this.testInProgress };
            this.CanExitRequested?.Invoke(this, args);
            vbCanExit = args.RequestStatus;
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            FuncArgs args = new FuncArgs { RequestStatus = this.testInProgress };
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

        /// <summary>
        /// A test mode the user chooses goes to the presenter; while the test runs only when it
        /// is to be sent to the ECM.
        /// </summary>
        private void rbMode_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton mode = (RadioButton)sender;
            // CheckedChanged fires for the button that is unchecked as well as the one that is
            // checked. Switching from mode 1 to mode 2 raises it twice, and only the rbMode2 call
            // gets past this check, so the presenter hears once.
            if (!mode.Checked || this.presenter == null || (this.testInProgress && !this.reSendOperation))
            {
                return;
            }

            // The designer sets each button's Tag to its TestMode value.
            this.presenter.SetUserInput((TestMode)mode.Tag);
        }

        private void OnStatusLog(object sender, ErrorMessageEvent e)
        {
            this.OnUIThread(delegate { this.lblStatusLog.Text = e.Message; });
        }

        /// <summary>
        /// Runs a change of the page on its own thread: the model reports from the monitors' thread.
        /// </summary>
        private void OnUIThread(MethodInvoker change)
        {
            // BeginInvoke queues the change and returns at once, so the monitor thread does not
            // wait for the UI. Queued changes run in the order they were posted.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(change);
                return;
            }
            change();
        }

        private void ClosePopup(ref TestPopup popup)
        {
            if (popup != null)
            {
                popup.Close();
                // The field is passed by ref so that it is cleared, which lets a later Display
                // call create a new popup.
                popup = null;
            }
        }

        #endregion

        #region ITestView

        public void UpdateStatusArea(string status)
        {
            this.OnUIThread(delegate { this.rtbStatus.Text = status; });
        }

        public void InitializeUI(string statusHeader, string monitorsHeader, string rButtonHeader,
                                 string radioButton1Text, string radioButton2Text, string radioButton3Text)
        {
            this.gbxStatus.Text = statusHeader;
            this.gbxMonitors.Text = monitorsHeader;
            this.gbxInputs.Text = rButtonHeader;
            this.rbMode1.Text = radioButton1Text;
            this.rbMode2.Text = radioButton2Text;
            this.rbMode3.Text = radioButton3Text;
        }

        public void SetTitle(string title)
        {
            this.lblTitle.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            this.lblSubtitle.Text = subTitle;
        }

        /// <summary>
        /// The count includes header row 0. The call is not marshalled, so it has to be made on the
        /// UI thread.
        /// </summary>
        public void SetMonitorGridRowCount(int rowCount)
        {
            this.gridMonitors.Rows.Count = rowCount;
        }

        public void UpdateGridHeader(string parameter, string value, string unit)
        {
            // Row 0 of the grid is its header row.
            this.gridMonitors[0, TestConstants.NameColumnIndex] = parameter;
            this.gridMonitors[0, TestConstants.ValueColumnIndex] = value;
            this.gridMonitors[0, TestConstants.UnitsColumnIndex] = unit;
        }

        public void PopulateMonitorGrid(int row, string displayName, string unit)
        {
            this.gridMonitors[row, TestConstants.NameColumnIndex] = displayName;
            this.gridMonitors[row, TestConstants.UnitsColumnIndex] = unit;
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            this.OnUIThread(delegate
            {
                // The row is checked when the delegate runs rather than when it was queued, so a
                // value for a row past the current count is dropped.
                if (row < this.gridMonitors.Rows.Count)
                {
                    this.gridMonitors[row, TestConstants.ValueColumnIndex] = value;
                }
            });
        }

        public void SetParameterReceivedList(int row, ref string[] data)
        {
            // A ref parameter cannot be used inside an anonymous method, so the array is copied to
            // a local that the delegate can capture.
            string[] received = data;
            this.OnUIThread(delegate
            {
                // Items fill the value column and the columns to its right, and items past the
                // last column are dropped. For example, with the value column at index 1 in a
                // three-column grid, a four-item array writes items 0 and 1 and drops items 2 and
                // 3.
                for (int index = 0; index < received.Length && TestConstants.ValueColumnIndex + index < this.gridMonitors.Cols.Count; index++)
                {
                    if (row < this.gridMonitors.Rows.Count)
                    {
                        this.gridMonitors[row, TestConstants.ValueColumnIndex + index] = received[index];
                    }
                }
            });
        }

        /// <summary>
        /// The status area holds the one datum received, the test's status.
        /// </summary>
        public void UpdateReceivedData(int row, int column, string data)
        {
            // The row and column are ignored, and every datum replaces the status text.
            this.UpdateStatusArea(data);
        }

        public void Display_PostSCRDSR_Popup(string PopUpMsgBoxtitle, string PopUPWarningBoxText, string Btn_OK)
        {
            this.OnUIThread(delegate
            {
                // Any earlier popup of this kind is closed first, so only the newest message is
                // shown.
                this.ClosePopup(ref this.postSCRDSRPopup);
                this.postSCRDSRPopup = new TestPopup(PopUpMsgBoxtitle, PopUPWarningBoxText, Btn_OK);
                this.postSCRDSRPopup.Show(this);
            });
        }

        public void Close_SCRPostDSR_Popup()
        {
            this.OnUIThread(delegate { this.ClosePopup(ref this.postSCRDSRPopup); });
        }

        public void Display_WaitEngRun_Popup(string PopUpMsgBoxtitle, string PopUPWarningBoxTex)
        {
            this.OnUIThread(delegate
            {
                // A popup that is still open is kept as it is, and new text is not applied to it.
                // IsDisposed covers a popup that was closed outside this page.
                if (this.waitEngRunPopup == null || this.waitEngRunPopup.IsDisposed)
                {
                    this.waitEngRunPopup = new TestPopup(PopUpMsgBoxtitle, PopUPWarningBoxTex, null);
                    this.waitEngRunPopup.Show(this);
                }
            });
        }

        public void Close_WaitEngRun_Popup()
        {
            this.OnUIThread(delegate { this.ClosePopup(ref this.waitEngRunPopup); });
        }

        public void DisableInputArea()
        {
            this.OnUIThread(delegate { this.gbxInputs.Enabled = false; });
        }

        public void EnableInputArea()
        {
            this.OnUIThread(delegate { this.gbxInputs.Enabled = true; });
        }

        /// <summary>
        /// The page shows the test's panel under its menu name.
        /// </summary>
        public void LoadTestVIPanel(string menuName)
        {
            // Sets the page's Text to the menu name.
            this.Text = menuName;
        }

        public void ToggleButton()
        {
            // This calls the page's own StartTest or StopTest, which raise the events the
            // presenter handles.
            if (this.testInProgress)
            {
                this.StopTest();
            }
            else
            {
                this.StartTest();
            }
        }

        /// <summary>
        /// A test that starts sends a changed test mode to the ECM.
        /// </summary>
        public void SetTestInProgress(bool inProgress)
        {
            // A start also turns on re-sending, so a mode chosen during the test is passed on
            // until SetReSendOperation(false) stops it. Stopping clears both flags.
            this.testInProgress = inProgress;
            this.reSendOperation = inProgress;
        }

        public void SetReSendOperation(bool reSend)
        {
            // Lets the presenter switch off forwarding of mode changes for the rest of a running
            // test, or switch it back on.
            this.reSendOperation = reSend;
        }

        #endregion
    }
}
