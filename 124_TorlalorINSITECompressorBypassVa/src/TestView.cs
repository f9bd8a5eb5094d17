/*
 * A COM-visible ECM test page that turns the host's calls and its own control events into events
 * for a presenter, and offers the setters through which status, valve position, ambient air
 * temperature and the ECM-fault indicator are shown. SetHelper has to come first: it makes the
 * presenter, subscribes it to the model, init, load, unload, start and stop events, and hands it
 * the model. Until then those events have no handlers and Init, StartTest and StopTest do nothing.
 * The Stop button's enabled state stands for a running override; CanExitTest and IsTestActive both
 * start from it.
 */
using System;
using System.Runtime.InteropServices;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.CompressorBypassValveOverrideTest
{
    /// <summary>
    /// The override's page: its status and message list, the requested valve position with the
    /// override's return value, the ambient air temperature, the ECM-fault indicator, the export
    /// folder and the buttons of the override and of its data files. The host starts and stops
    /// the override too; the page hands its calls to the presenter through the view's events.
    /// </summary>
    [Guid("B3C1E8A4-2D57-4F0B-9E61-1240C0DE0002")]
    [ComVisible(true)]
    [ProgId("Torlalor.CompressorBypassValveOverrideTestView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, IECMTestPageOperation2, ITestView
    {
        /// <summary>
        /// Made in SetHelper and dropped in UnLoad; the handlers read this field each time they
        /// run.
        /// </summary>
        private TestPresenter presenter;

        /// <summary>
        /// The helper's model; it is also handed to TestErrorDisplay so that its errors reach the
        /// host's display.
        /// </summary>
        private ITestModel model;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public TestView()
        {
            InitializeComponent();
            // The item order matters: selections are matched by index against ValvePosition
            // values, and ClosedByEcm_Click needs the ECM item to be last.
            cboValvePosition.Items.AddRange(new object[] { EventStrings.Text(MessageIDs.Closed), EventStrings.Text(MessageIDs.Open), EventStrings.ClosedByEcm });
        }

        public event EventHandler<ValvePositionUpdatedEventArgs> ValvePositionUpdated;

        public event EventHandler<FuncArgs> CanExitRequested;

        public event EventHandler<FuncArgs> TestActiveRequested;

        public event EventHandler OnStartTest;

        public event EventHandler OnStopTest;

        public event EventHandler LoadUIPage;

        public event EventHandler UnloadUIPage;

        public event EventHandler<SetModelArgs> SetModel;

        public event EventHandler<InitArgs> Initialize;

        public event ReqMonitorEventHandler ReqMonitor;

        public event ReadMonitorEventHandler ReadMonitor;

        public event SummaryFileRemoveEventHandler SummaryFileRemove;

        public event PreviousDataFileClearEventHandler DetailFileClear;

        public event ClearAllDataEventHandler ClearAllData;

        public event ShownEventHandler ViewShown;

        #region Page

        /// <summary>
        /// The helper is the test's model: the presenter is made, joined to the page's events and
        /// given the model. Its error display shows the model's errors on the host's.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            model = GetDocument<ITestModel>(pUnkHelper);
            presenter = new TestPresenter(this);
            // The lambdas read the presenter field when they are raised, not when they are
            // subscribed.
            SetModel += (sender, e) => presenter.SetModel(e.TestSetModel);
            // The kernel in InitArgs is not passed on; the presenter gets a new TestKernel, and
            // the host's display is wrapped so that the model's errors also show there.
            Initialize += (sender, e) => presenter.Init(e.RegKeyPath, new TestErrorDisplay(e.ErrorDisplay, model), new TestKernel());
            LoadUIPage += (sender, e) => presenter.LoadUIPage();
            UnloadUIPage += (sender, e) => presenter.Unload();
            OnStartTest += (sender, e) => presenter.StartTest();
            OnStopTest += (sender, e) => presenter.StopTest();
            // Raised at once, so the presenter has the model before the host calls Init.
            SetModel?.Invoke(this, new SetModelArgs(model));
        }

        protected override void Init(string regKeyPath)
        {
            // errorDisplay and Kernel come from the base page; with no SetHelper before this call,
            // nothing subscribes and the call has no effect.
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
            // Dropped only after the presenter's Unload has run.
            presenter = null;
        }

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            // The default answer is that exit is allowed only while Stop is disabled. Subscribers
            // may overwrite RequestStatus, and the host gets the final value. For example, with
            // Stop enabled the default is false.
            FuncArgs args = new FuncArgs { RequestStatus = !btnStop.Enabled };
            CanExitRequested?.Invoke(this, args);
            vbCanExit = args.RequestStatus;
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            // The default is the Stop button's state, which subscribers may overwrite before it is
            // returned.
            FuncArgs args = new FuncArgs { RequestStatus = btnStop.Enabled };
            TestActiveRequested?.Invoke(this, args);
            return args.RequestStatus;
        }

        void IECMTestPageOperation2.StartTest()
        {
            // Takes the same path as the Start button: the protected override raises OnStartTest.
            StartTest();
        }

        void IECMTestPageOperation2.StopTest()
        {
            StopTest();
        }

        #endregion

        #region ITestView

        public int SelectedRowIndex
        {
            get { return lstMessages.SelectedIndex; }
        }

        public void UpdateStatusArea(string status)
        {
            lblStatus.Text = status;
        }

        public void InitializeUI(string statusHeader, string inputGroupBoxHeader)
        {
            gbxStatus.Text = statusHeader;
            gbxInput.Text = inputGroupBoxHeader;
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

        public void SetInputParameterName(string name)
        {
            lblInputParameter.Text = name;
        }

        public void InitializeInputMode(string displayName)
        {
            lblValvePositionStatus.Text = displayName;
        }

        public void EnableComboBox(bool inputAreaComboxStatus)
        {
            cboValvePosition.Enabled = inputAreaComboxStatus;
        }

        /// <summary>
        /// Shows the message in the status area and adds it to the message list, unless it repeats
        /// the last one there.
        /// </summary>
        public void SetTestMessage(string message)
        {
            if (string.IsNullOrEmpty(message))
            {
                return;
            }

            UpdateStatusArea(message);
            // Only the list skips a repeat. If the same message arrives twice, the label is set
            // twice but the list gains one item. Equals compares the string with the item.
            if (lstMessages.Items.Count == 0 || !message.Equals(lstMessages.Items[lstMessages.Items.Count - 1]))
            {
                lstMessages.Items.Add(message);
            }
        }

        public void SetStartButtonEnabledState(bool enabled)
        {
            btnStart.Enabled = enabled;
        }

        public void SetStopButtonEnabledState(bool enabled)
        {
            btnStop.Enabled = enabled;
        }

        public void SetValvePositionStatus(string status)
        {
            lblValvePositionStatus.Text = status;
        }

        public void SetAmbientAirTemp(string temperature)
        {
            lblAmbientAirTemp.Text = temperature;
        }

        public void SelectRow(int row)
        {
            // An index outside the list, such as -1 or Count, is ignored.
            if (row >= 0 && row < lstMessages.Items.Count)
            {
                lstMessages.SelectedIndex = row;
            }
        }

        /// <summary>
        /// The details the page shows: the ambient air temperature and the ECM-fault indicator.
        /// </summary>
        public TestData GetTestDataDetails()
        {
            // Only the ambient temperature and the fault flag come from the page; the other fields
            // are empty strings.
            return new TestData
            {
                ECM = string.Empty,
                EngineSerialNumber = string.Empty,
                Cal = string.Empty,
                VIN = string.Empty,
                EngineHours = string.Empty,
                MiniumIdleHrs = string.Empty,
                AmbAirTemp = lblAmbientAirTemp.Text,
                ECMFaultActive = chkECMFaultActive.Checked ? TestConstants.FaultActive : "0"
            };
        }

        public void Open_Click()
        {
            // The enum value is used directly as the list index, so it has to match the
            // constructor's item order.
            cboValvePosition.SelectedIndex = (int)ValvePosition.Open;
        }

        public void Close_Click()
        {
            cboValvePosition.SelectedIndex = (int)ValvePosition.Close;
        }

        /// <summary>
        /// The third item of the list: closed by the ECM.
        /// </summary>
        public void ClosedByEcm_Click()
        {
            // With the three constructor items this is index 2. The change handler maps that index
            // to ValvePosition.Command.
            cboValvePosition.SelectedIndex = cboValvePosition.Items.Count - 1;
        }

        public void Reset_Click()
        {
            // Clears the selection. When an item was selected, the change handler then reports
            // NoValvePositionIsSelected.
            cboValvePosition.SelectedIndex = -1;
        }

        public void ResetECMFaultActive()
        {
            chkECMFaultActive.Checked = false;
        }

        public void SetECMFaultActive()
        {
            chkECMFaultActive.Checked = true;
        }

        public void SetExportPath(string exportPath)
        {
            lblExportPath.Text = exportPath;
        }

        #endregion

        /// <summary>
        /// The page's texts, then the presenter's load.
        /// </summary>
        private void TestView_Load(object sender, EventArgs e)
        {
            SetTitle(EventStrings.Text(MessageIDs.Title));
            SetSubtitle(EventStrings.Text(MessageIDs.Subtitle));
            InitializeUI(EventStrings.Text(MessageIDs.StatusHeader), EventStrings.Text(MessageIDs.InputHeader));
            SetInputParameterName(EventStrings.InputParameterName);
            // The page's texts are set before the presenter's load runs.
            LoadUIPage?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Once shown, the page asks for the override's state and the monitored values.
        /// </summary>
        private void TestView_Shown(object sender, EventArgs e)
        {
            ViewShown?.Invoke(this, EventArgs.Empty);
            // ViewShown is raised first, then ReqMonitor with a new FuncArgs.
            ReqMonitor?.Invoke(this, new FuncArgs());
        }

        private void cboValvePosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index is checked against Open, then Closed. A negative index gives
            // NoValvePositionIsSelected, and any other index, such as 2 for the ECM item, gives
            // Command.
            ValvePosition position = cboValvePosition.SelectedIndex == (int)ValvePosition.Open ? ValvePosition.Open
                : cboValvePosition.SelectedIndex == (int)ValvePosition.Closed ? ValvePosition.Closed
                : cboValvePosition.SelectedIndex < 0 ? ValvePosition.NoValvePositionIsSelected : ValvePosition.Command;
            ValvePositionUpdated?.Invoke(this, new ValvePositionUpdatedEventArgs(position));
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // Calls the same override the host uses, so clicking Start and the host's start take
            // one path.
            StartTest();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            StopTest();
        }

        private void btnReadMonitor_Click(object sender, EventArgs e)
        {
            ReadMonitor?.Invoke(this, new FuncArgs());
        }

        private void btnSummary_Click(object sender, EventArgs e)
        {
            // Raises SummaryFileRemove; what happens next is up to its subscribers.
            SummaryFileRemove?.Invoke(this, EventArgs.Empty);
        }

        private void btnClearDetail_Click(object sender, EventArgs e)
        {
            DetailFileClear?.Invoke(this, EventArgs.Empty);
        }

        private void btnClearAll_Click(object sender, EventArgs e)
        {
            ClearAllData?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The host's error display, which also shows the model's errors and tells of each it shows.
        /// </summary>
        private sealed class TestErrorDisplay : IErrorDisplay
        {
            /// <summary>
            /// The host's display; all showing and clearing is passed to it.
            /// </summary>
            private readonly Torlalor.INSITE.CNL.Errors.IErrorDisplay display;

            public TestErrorDisplay(Torlalor.INSITE.CNL.Errors.IErrorDisplay display, ITestModel model)
            {
                this.display = display;
                if (model != null)
                {
                    // Model errors go through ShowError, so they also raise
                    // ErrorOccuredTranslated.
                    model.ErrorOccurred += (sender, e) => ShowError(e.Error);
                    // A failed StartTest operation becomes StartOperationFailed; every other
                    // operation becomes ReadOperationFailed.
                    model.ErrorOccurredInOperation += (sender, e) => ShowError(e.RunOperation.Equals(RunOperation.StartTest) ? RunOperationEventError.StartOperationFailed : RunOperationEventError.ReadOperationFailed);
                }
            }

            public event EventHandler<ErrorOccurredEventArgs> ErrorOccuredTranslated;

            public void Show(string message, string title)
            {
                display.Show(message, title);
            }

            public void ShowError(object error)
            {
                display.ShowError(error);
                // Raised only after the host's display has been given the error, with the same
                // error object.
                ErrorOccuredTranslated?.Invoke(this, new ErrorOccurredEventArgs(error));
            }

            public void Clear()
            {
                display.Clear();
            }
        }
    }
}
