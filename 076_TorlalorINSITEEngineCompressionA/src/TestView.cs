namespace Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Torlalor.INSITE.CNL.Errors;
    using Torlalor.INSITE.CNL.Help;
    using Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest.View;
    using Torlalor.INSITE.CNL.SpecialFeatures;
    using ECMTESTAPILib;
    using C1.Win.C1FlexGrid;

	/// <summary>
	/// The user interface component of the Engine Compression And Air Handling System Test.
	/// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [DesignerCategory("Form")]
    [ComVisible(true)]
    [Guid("4DB49DF0-712A-4DC2-93AB-3126F54C86E9")]
    [ProgId("Torlalor.EngineCompressionAndAirHandlingSystemTestView.1")]
    public sealed partial class TestView : ECMTestPage, IHelpInformation, IECMTestPageOperation2, IECMTestPageOperation, ITestView
    {
        #region Member Variables
        private ITestPresenter _presenter;
        private PageState _pageState;
        private IContainer components;        
        private IErrorDisplay _ErrorDisplay;
        /// <summary>
        /// The only assignment in this file is in DisplayWarningPopUp. CloseWarningPopUpDialog
        /// tests for null because it may be called before any pop-up has been shown.
        /// </summary>
        private WarningPopUpMessage _WarningPopUpMessage;
        private IContextSensitiveHelpProvider _context;
        private RichTextBox richTextBoxStatus;
        private GroupBox groupBoxStatus;
        private GroupBox groupBoxResults;
        private C1FlexGrid flexGridResults;
        private GroupBox groupBoxMonitors;
        private C1FlexGrid flexGridMonitors;
        #endregion  
        #region Events
        /// <summary>
        /// Event handler to check if application can close.
        /// </summary>
        public event Func<bool> CanExitRequested;

        /// <summary>
        /// Event handler to check if Test is active or not.
        /// </summary>
        public event Func<bool> TestActiveRequested;

        /// <summary>
        /// Event handler to start test.
        /// </summary>
        public event Action OnStartTest;

        /// <summary>
        /// Event handler to stop test.
        /// </summary>
        public event Action OnStopTest;

        /// <summary>
        /// Event handler to Load UI page.
        /// </summary>
        public event Action LoadUIPage;

        /// <summary>
        /// Event handler to Unload UI page.
        /// </summary>
        public event Action UnloadUIPage;

        /// <summary>
        /// Event handler to Set model.
        /// </summary>
        public event Action<ITestModel> SetModel;

        /// <summary>
        /// Event handler to Set Initialize.
        /// </summary>
        public event Action<string, IErrorDisplay, object> Initialize;

        /// <summary>
        /// Event handler to Update Instruction Area.
        /// </summary>
        public event Action UpdateInstructionArea;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public TestView()
        {
            // This creates the grids, status box and group boxes. It must run before any method
            // here touches those fields, or the fields are still null.
            InitializeComponent();            
            // Nothing made the page's presenter: the page makes it, and its events go to it.
            _presenter = new TestPresenter(this);
        }
        #endregion

        #region Interface Methods
        /// <summary>
        /// CanExit test.
        /// </summary>
        /// <param name="vbCanExit">Flag to represent whether application can exit.</param>
        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit) { vbCanExit = !CanExitRequested.Invoke(); }

        /// <summary>
        /// System Check if Test is active.
        /// </summary>
        /// <returns>True/False.</returns>
        bool IECMTestPageOperation2.IsTestActive() => TestActiveRequested.Invoke();

        /// <summary>
        /// Invokes this when start button is clicked.
        /// </summary>
        void IECMTestPageOperation2.StartTest() => OnStartTest.Invoke();

        /// <summary>
        /// Invokes this when stop button is clicked.
        /// </summary>
        void IECMTestPageOperation2.StopTest() => OnStopTest.Invoke();

        /// <summary>
        /// This GUID identifies this test to the help system.
        /// </summary>
        Guid IHelpInformation.GUID { get { return MapHelpFile.EngineCompressionAndAirHandlingSystemTest; } }
        #endregion

        #region Methods
        /// <summary>
        /// Method to initialize UI controls. 
        /// </summary>
        /// <param name="statusHeader">Status header.</param>
        /// <param name="monitorsHeader">Monitor header.</param>
        public void InitializeUI(string statusHeader, string monitorsHeader) { _presenter.ProcessEvent(TestState.Idle); }

        /// <summary>
        /// Method to populate monitor grid. 
        /// </summary>
        /// <param name="row">Row count.</param>
        /// <param name="displayName">Parameter name.</param>
        /// <param name="unit">Unit.</param>
        public void PopulateMonitorGrid(int row, string displayName, string unit)
        {
            flexGridMonitors.Rows.Add();
            // The target row is always the last row after Add, whatever row argument is passed.
            // Each call therefore appends below the rows already present, so the call order
            // decides the row order on screen.
            int InsertRow = flexGridMonitors.Rows.Count - 1;
            // Column 0 takes the name and column 2 the unit. Column 1 is left blank here and is
            // filled later by UpdateMonitorGridParameterValue, which writes to row + 1.
            flexGridMonitors.SetData(InsertRow, 0, displayName);
            flexGridMonitors.SetData(InsertRow, 2, unit);
        }

        /// <summary>
        /// Method to populate Result grid. 
        /// </summary>
        /// <param name="row">Row count.</param>
        /// <param name="displayName">Parameter name.</param>
        /// <param name="result">Test result.</param>
        public void PopulateResultGrid(int row, string displayName, string result)
        {
            flexGridResults.Rows.Add();
            int InsertRow = flexGridResults.Rows.Count - 1;
            // Column 0 holds the cylinder name and column 1 its result, matching the captions set
            // in SetResultsGridColumnHeader.
            flexGridResults.SetData(InsertRow, 0, displayName);
            flexGridResults.SetData(InsertRow, 1, result);
        }

        /// <summary>
        /// Method to update monitor grid value.      
        /// </summary>
        /// <param name="row">Row count.</param>
        /// <param name="value">Monitor value.</param>
        public void UpdateMonitorGridParameterValue(int row, string value) { flexGridMonitors.SetData(row + 1, 1, value); }

        /// <summary>
        /// Method to set title on test page.
        /// </summary>
        /// <param name="title">Title.</param>
        public void SetTitle(string title) 
        { 
            // The font is replaced before the text is assigned, so the title appears in 12 point
            // bold. Assigning Text discards everything shown before.
            richTextBoxStatus.Font = new Font(richTextBoxStatus.Font.FontFamily, 12, FontStyle.Bold); 
            richTextBoxStatus.Text = title; 
        }

        /// <summary>
        /// Method to set sub title on test page.
        /// </summary>
        /// <param name="subTitle">sub title.</param>
        public void SetSubtitle(string subTitle) 
        { 
            // The font drops back to 10 point regular before the subtitle is appended. The line
            // break prefix keeps the subtitle on its own line below the title.
            richTextBoxStatus.Font = new Font(richTextBoxStatus.Font.FontFamily, 10, FontStyle.Regular);
            richTextBoxStatus.AppendText(Torlalor.INSITE.CNL.Alert.LineBreak + subTitle); 
        }

        /// <summary>
        /// Method to set PopUp dialog title.
        /// </summary>
        /// <param name="popUpTitle">Title</param>
        public void SetPopUpDialogTitle(string popUpTitle) { _WarningPopUpMessage.WarningPopUpMessageTitle = popUpTitle; }

        /// <summary>
        /// Method to set time remaining label.
        /// </summary>
        /// <param name="timeLabel">label.</param>
        public void SetTimeRemaingLabel(string timeLabel) { _WarningPopUpMessage.WarningPopUpMessageLabel = timeLabel; }

        /// <summary>
        /// Method to set time remaining value.
        /// </summary>
        /// <param name="remainingTime">time.</param>
        public void SetTimeRemaingValue(object remainingTime) { _WarningPopUpMessage.WarningPopUpMessageTimerValue = Convert.ToInt32(remainingTime); }

        /// <summary>
        /// Method to set PopUp dialog title and text.
        /// </summary>
        /// <param name="title">Title.</param>
        /// <param name="popUpText">Text.</param>
        public void SetPopUpDialogText(string title, string popUpText)
        {
            // The box is rebuilt from empty as the title, a newline, then the text. For example,
            // "A" and "B" give "A" + Environment.NewLine + "B". Any earlier title or status lines
            // are removed.
            richTextBoxStatus.Clear();
            richTextBoxStatus.Text = title;
            richTextBoxStatus.Text = richTextBoxStatus.Text + Environment.NewLine;
            richTextBoxStatus.Text = richTextBoxStatus.Text + popUpText;
        }

        /// <summary>
        /// Method to set Abort button text.
        /// </summary>
        /// <param name="abortButtonText">Text.</param>
        public void SetAbortButtonText(string abortButtonText) => _WarningPopUpMessage.WarningPopUpMessageButtonText = abortButtonText;

        /// <summary>
        /// Method to update error status.
        /// </summary>
        /// <param name="status">Status.</param>
        public void UpdateStatusArea(string status) { richTextBoxStatus.AppendText(Torlalor.INSITE.CNL.Alert.LineBreak + status); }

        /// <summary>
        /// Method to set Monitor Grid Row Count.
        /// </summary>
        /// <param name="rowCount">Row count.</param>
        public void SetMonitorGridRowCount(int rowCount) { flexGridMonitors.Rows.Count = rowCount; }

        /// <summary>
        /// Method to set result grid row count.
        /// </summary>
        /// <param name="rowCount">Row count.</param>
        public void SetResultGridRowCount(int rowCount) { flexGridResults.Rows.Count = rowCount; }

        /// <summary>
        /// Method to display warning pop up.
        /// </summary>
        /// <param name="isTimerDisplayed">Flag for Is timer display.</param>
        /// <param name="timerValue">time.</param>
        public void DisplayWarningPopUp(bool isTimerDisplayed, int timerValue = 0)
        {
            // Each call builds a fresh pop-up and keeps it in the field, so the title, label,
            // timer and button setters and CloseWarningPopUpDialog act on the most recent
            // instance. ShowDialog blocks this call until the pop-up is closed, and it is owned by
            // this page so CenterParent centres it over the page.
            _WarningPopUpMessage = new WarningPopUpMessage(isTimerDisplayed, timerValue) { StartPosition = FormStartPosition.CenterParent };
            _WarningPopUpMessage.ShowDialog(this);
        }

        /// <summary>
        /// Method to close Warning PopUp Dialog.
        /// </summary>
        public void CloseWarningPopUpDialog() { if (_WarningPopUpMessage != null) { _WarningPopUpMessage.Close(); } }

        /// <summary>
        /// Method to display scrollbar.
        /// </summary>
        public void DisplayScrollBar() { richTextBoxStatus.ScrollBars = RichTextBoxScrollBars.Vertical; }

        /// <summary>
        /// Method to set monitor grid columnt header fro product.
        /// </summary>
        /// <param name="parameterText">Parameter text.</param>
        /// <param name="valueText">Value text.</param>
        /// <param name="unitText">Unit text.</param>
        public void SetMonitorsGridColumnHeader(string parameterText, string valueText, string unitText)
        {
            // Caption indexes 0, 1 and 2 line up with the columns PopulateMonitorGrid and
            // UpdateMonitorGridParameterValue write: name, value and unit.
            flexGridMonitors.Cols[0].Caption = parameterText;
            flexGridMonitors.Cols[1].Caption = valueText;
            flexGridMonitors.Cols[2].Caption = unitText;
        }

        /// <summary>
        /// Method to set result grid columnt header fro product.
        /// </summary>
        /// <param name="cylinderText">Cylinder text.</param>
        /// <param name="resultsText">Results text.</param>
        public void SetResultsGridColumnHeader(string cylinderText, string resultsText)
        {
            // Caption indexes 0 and 1 line up with the name and result columns written by
            // PopulateResultGrid.
            flexGridResults.Cols[0].Caption = cylinderText;
            flexGridResults.Cols[1].Caption = resultsText;
        }

        /// <summary>
        /// Method to dispaly warning message.
        /// </summary>
        /// <param name="warningMsgContent">Content of the Warning message.</param>
        /// <param name="warningMsgTitle">Title of the Warning message.</param>
        /// <returns>Dialog result.</returns>
        public DialogResult DisplayWarningMessage(string warningMsgContent, string warningMsgTitle) { return MessageBox.Show(warningMsgContent, warningMsgTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Information); }
        #endregion

        #region Overrides
        /// <summary>
        /// Overriding SetHelper.
        /// </summary>
        /// <param name="pUnkHelper">Helper method.</param>
        protected override void SetHelper(object pUnkHelper)
        {
            _context = (IContextSensitiveHelpProvider)pUnkHelper;
            // The helper is the test's model too; the page handed it to no one.
            SetModel.Invoke((ITestModel)pUnkHelper);
        }

        /// <summary>
        /// Overriding DisplayHelp.
        /// </summary>
        protected override void DisplayHelp() { _context.DisplayTopicInHelpViewer("EngCompAndAirHandlingSysCheckTstDlg.htm"); }

        /// <summary>
        /// Overriding initialize.
        /// </summary>
        /// <param name="regKeyPath">Registry path for item.</param>
        protected override void Init(string regKeyPath)
        {
            // The field was never set: it takes the error display the host gave the page.
            _ErrorDisplay = errorDisplay;
            Initialize.Invoke(regKeyPath, _ErrorDisplay, _context);
        }

        /// <summary>
        /// Invokes this when start test is done.
        /// </summary>
        protected override void StartTest() { _presenter.ProcessEvent(TestState.Active); }

        /// <summary>
        /// Invokes this when stop test is done.
        /// </summary>
        protected override void StopTest() { _presenter.ProcessEvent(TestState.Idle); }

        /// <summary>
        /// Invokes this when UI is unloaded.
        /// </summary>
        protected override void UnLoad() { UnloadUIPage(); }
        #endregion

        #region Dispose
        /// <summary>
        /// Dispose the component.
        /// </summary>
        /// <param name="disposing">Dispose method.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. The base class then releases the
            // form's own handle and child controls.
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }
        #endregion
    }
}
