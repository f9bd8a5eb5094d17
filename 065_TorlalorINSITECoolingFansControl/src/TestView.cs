using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.MessageLogger;
using ECMTESTAPILib;

namespace Torlalor.INSITE.CoolingFansControlTest
{
    /// <summary>
    /// StartBtnState defines eventArgs
    /// </summary>
    public class StartStatusArgs : EventArgs
    {
        #region Instance Variables

        /// <summary>
        /// Defines the variable startBtnState.
        /// </summary>
        private bool startBtnState;
        #endregion Instance Variables
        #region Properties

        /// <summary>
        /// Gets the value of startStatusArgs.
        /// </summary>
        public bool StartStatusArgs1 { get { return startBtnState; } }
        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StartStatusArgs"/> class.
        /// </summary>
        public StartStatusArgs(bool status)
            : base()
        {
            // True requests that the start button be enabled, false that it be disabled.
            startBtnState = status;
        }

        #endregion Constructors
    }

#if TESTMODE_COPY_LEFT_OUT
    // A second TestMode: the contract's (CoolingFansControl.cs: NoTestSelected, OnSelected,
    // OffSelected), which ITestView's SelectedSet1Value and SelectedSet2Value name, is built.
    /// <summary>
    /// TestMode maintains value for Mode
    /// </summary>
    public enum TestMode
    {
        /// <summary>
        /// Defines the value for Manual Mode
        /// </summary>
        Manual,
        /// <summary>
        /// Defines the fixed value for set to enabled mode value
        /// </summary>
        Set_to_Enabled,
        /// <summary>
        /// Defines the fixed value for set to disabled mode value
        /// </summary>
        Set_to_Disabled
    }
#endif

    /// <summary>
    /// This class inherits ECMTestPage and implements common ECMTestPage functionality.
    /// </summary>
    [System.Runtime.InteropServices.Guid("E4E2B4EB-39CA-49C6-999C-25307219CFB2")]
    [System.Runtime.InteropServices.ProgId("Torlalor.CoolingFansControlTestView.1")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public sealed partial class TestView : ECMTestPage, IHelpInformation, ECMTESTAPILib.IECMTestPageOperation2, IECMTestPageOperation, ITestView
    {
        #region Instance Variables

        /// <summary>
        /// Define the presenter for this test page that's handle the page's business logic.
        /// </summary>
        private ITestPresenter _presenter;
        /// <summary>
        /// Defines the error display
        /// </summary>
        private IErrorDisplay _eDisplay;
        /// <summary>
        /// Defines the variable "_help"
        /// </summary>
        private IContextSensitiveHelpProvider _help;
        /// <summary>
        /// To pass the event to presenter
        /// </summary>
        public event EventHandler<InitArgs> Initialize
        {
            // Subscribers to Initialize are stored in _startTest, raised by Init.
            add { _startTest += value; }
            remove { _startTest -= value; }
        }
        /// <summary>
        /// To pass the event to presenter
        /// </summary>
        public event EventHandler<SetModelArgs> SetModel
        {
            // Subscribers to SetModel are stored in _setModel, raised by SetHelper.
            add { _setModel += value; }
            remove { _setModel -= value; }
        }
        /// <summary>
        /// To pass the event to presenter
        /// </summary>
        public event EventHandler<FuncArgs> CanExitRequested;
        /// <summary>
        /// To pass the event to presenter
        /// </summary>
        public event EventHandler<FuncArgs> TestActiveRequested;
        /// <summary>
        /// To pass the event 
        /// </summary>
        public event EventHandler OnStartTest;
        /// <summary>
        /// For passing the event to presenter
        /// </summary>
        public event EventHandler OnStopTest;
        /// <summary>
        /// To pass the event to presenter
        /// </summary>
        public event EventHandler LoadUIPage;
        /// <summary>
        /// To pass the event to presenter
        /// </summary>
        public event EventHandler UnloadUIPage;
        /// <summary>
        /// To pass the event to presenter
        /// </summary>
        public event EventHandler<StartStatusArgs> StartButtonEnable
        {
            // StartButtonEnable handlers share the public _startBtnState field, so code outside
            // this class can also add, replace or invoke them directly.
            add { _startBtnState += value; }
            remove { _startBtnState -= value; }
        }
        /// <summary>
        /// Defines the object
        /// </summary>
        private object _rawDataLock;
        /// <summary>
        /// Defines the variable "_startTest"
        /// </summary>
        private EventHandler<InitArgs> _startTest;
        /// <summary>
        /// Defines the variable "_setModel"
        /// </summary>
        private EventHandler<SetModelArgs> _setModel;
        private CellStyle _disabledStyle;
        /// <summary>
        /// Holds the handlers of the StartButtonEnable event
        /// </summary>
        public EventHandler<StartStatusArgs> _startBtnState;
        /// <summary>
        /// These hold the selected fan modes reported through SelectedSet1Value and
        /// SelectedSet2Value.
        /// </summary>
        private TestMode combobox1value;
        private TestMode combobox2value;

        #endregion Instance Variables

        #region Constructors



        /// <summary>
        /// Initializes a new instance of the <see cref="TestView" /> class.
        /// </summary>
        public TestView()
            : base()
        {
            InitializeComponent();
            combobox1value = TestMode.NoTestSelected;
            combobox2value = TestMode.NoTestSelected;
            _presenter = new TestPresenter(this);
        }

        #endregion Constructors


        #region IECMTestPageOperation2 Members
        #region Methods

        /// <summary>
        /// The presenter answers whether the test can be exited (CanExitRequested).
        /// </summary>
        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            FuncArgs args = new FuncArgs();
            EventHandler<FuncArgs> handler = CanExitRequested;
            if (null != handler)
                handler(this, args);
            vbCanExit = args.RequestStatus;
        }

        /// <summary>
        /// The presenter answers whether the test is active (TestActiveRequested).
        /// </summary>
        bool ECMTESTAPILib.IECMTestPageOperation2.IsTestActive()
        {
            FuncArgs args = new FuncArgs();
            EventHandler<FuncArgs> handler = TestActiveRequested;
            if (null != handler)
                handler(this, args);
            return args.RequestStatus;
        }

        /// <summary>
        /// The explicit COM StartTest and StopTest forward to OnStartTest and OnStopTest.
        /// </summary>
        void IECMTestPageOperation2.StartTest()
        {
            StartTest();
        }

        void IECMTestPageOperation2.StopTest()
        {
            StopTest();
        }
        #endregion Methods
        #endregion ECMTESTAPILib.IECMTestPageOperation2 Members

        #region IHelpInformation Members


        /// <summary>
        /// This fixed GUID identifies the page to the help system and must stay constant for help
        /// lookups to resolve.
        /// </summary>
        Guid IHelpInformation.GUID { get { return new Guid("2C3F0CA0-C4B3-46ab-B697-BA9028774E7F"); } }
        #endregion IHelpInformation Members

        #region Event Handlers
        /// <summary>
        /// Called when the help button has been pressed for this page
        /// </summary>
        /// <param name="sender">The sender from the help button click event</param>
        /// <param name="e">Holds the event data for the help button click event</param>
        private void HelpProviderHelpButtonPressed(object sender, EventArgs e)
        {
            DisplayHelp();
        }
        #endregion Events Handlers

        #region Methods

        public void UpdateStatusArea(string status)
        {
            rtbStatus.Text = status;
        }

        /// <summary>
        /// Creates the context-sensitive help provider for this page.
        /// </summary>
        /// <param name="pUnkHelper"></param>
        protected override void SetHelper(object pUnkHelper)
        {
            // The help provider is rebuilt each time the host supplies a helper object; a repeated
            // call leaves the earlier provider's button handler attached.
            _help = new ContextSensitiveHelpProvider(pUnkHelper, ApplicationHelpProvider.CurrentApplicationHelpProvider, Localizer.Tool.CoolingFansControlTest);
            _help.HelpButtonPressed += HelpProviderHelpButtonPressed;

            // The helper is the test's model; it goes to the presenter.
            EventHandler<SetModelArgs> setModel = _setModel;
            if (null != setModel)
                setModel(this, new SetModelArgs(GetDocument<ITestModel>(pUnkHelper)));
        }

        /// <summary>
        /// Called to Display help window.
        /// </summary>
        protected override void DisplayHelp()
        {
            // Help is shown only after SetHelper has run; before that a help request is ignored.
            if (_help != null)
                _help.Show();
        }

        /// <summary>
        /// Initializes the page, disables the start button and notifies the presenter that the page has loaded.
        /// </summary>
        /// <param name="regKeyPath">The Registry Key Path</param>
        protected override void Init(string regKeyPath)
        {

            // The error display is created per Init call and bound to this page as its manager
            // before any presenter event fires.
            _eDisplay = new ErrorDisplay();
            _eDisplay.SetManager(this);
            _rawDataLock = new object();
            EventHandler<InitArgs> initialize = _startTest;
            if (null != initialize)
                initialize(this, new InitArgs(regKeyPath, _eDisplay, Kernel));
            // Copying the handler field to a local before the null test means a subscriber removed
            // between the check and the call cannot cause a null invocation.
            EventHandler<StartStatusArgs> _dispatchStartTest = _startBtnState;

            if (null != _dispatchStartTest)
            {
                // The page always starts with the start button disabled; subscribers receive false
                // here and must enable it later through their own logic.
                StartStatusArgs eventArgs = new StartStatusArgs(false);

                _dispatchStartTest(this, eventArgs);
            }

            // LoadUIPage is raised only after the error display, the lock object and the
            // start-button notification are set up, so a handler can rely on all three existing.
            EventHandler _loadUIPage = LoadUIPage;
            if (null != _loadUIPage)
                _loadUIPage(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Called to start the test.
        /// </summary>
        protected override void StartTest()
        {
            EventHandler onStartTest = OnStartTest;
            if (null != onStartTest)
                onStartTest(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Called to stop the test.
        /// </summary>
        protected override void StopTest()
        {
            EventHandler onStopTest = OnStopTest;
            if (null != onStopTest)
                onStopTest(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// To pass the event to the presenter
        /// </summary> 
        protected override void UnLoad()
        {
            // Copy to a local for the same reason as in Init, so an unsubscribe during unload
            // cannot null the delegate after the check.
            EventHandler _unloadUIPage = UnloadUIPage;
            if (null != _unloadUIPage)
                _unloadUIPage(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Releases the unmanaged resources allocated by the component and optionally releases the managed resources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components is created by the designer and may be null when no designer
                // components were added.
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // The base dispose must run in both paths so the control's own handle and resources
            // are released.
            base.Dispose(disposing);
        }
        #endregion Methods

        #region ITestView Members
        /// <summary>
        /// The mode picked for cooling fan set 1 (set by its combo box: NoTestSelected until one
        /// is picked).
        /// </summary>
        public TestMode SelectedSet1Value
        {
            get
            {
                return combobox1value;
            }
        }

        /// <summary>
        /// The mode picked for cooling fan set 2, as for set 1.
        /// </summary>
        public TestMode SelectedSet2Value
        {
            get
            {
                return combobox2value;
            }
        }

        public void InitializeUI(string statusHeader, string inputHeader, string nameHeader, string valueHeader)
        {
            gbxStatus.Text = statusHeader;
            gbxInputs.Text = inputHeader;
            inputGrid[TestConstants.HeaderRow, TestConstants.NameColumnIndex] = nameHeader;
            inputGrid[TestConstants.HeaderRow, TestConstants.ValueColumnIndex] = valueHeader;
        }

        /// <summary>
        /// Both combo boxes offer the two texts; a selection's index is its TestMode (OnSelected 0,
        /// OffSelected 1), none NoTestSelected (-1).
        /// </summary>
        public void SetComboValues(string comboboxValue1, string comboboxValue2)
        {
            foreach (ComboBox combo in new[] { cmbSet1, cmbSet2 })
            {
                combo.Items.Clear();
                combo.Items.AddRange(new object[] { comboboxValue1, comboboxValue2 });
            }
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

        #endregion ITestview Members

        public void PopulateInputGrid(int row, string displayName)
        {
            inputGrid[row, TestConstants.NameColumnIndex] = displayName;
        }

        /// <summary>
        /// A callback method for the inputGrid's BeforeColEdit event
        /// </summary>
        /// <param name="sender">The object that raised the event</param>
        /// <param name="e">The event data</param>
        private void inputGrid_BeforeColEdit(object sender, RowColEventArgs e)
        {
            // The grid's cells are not typed in: a fan set's mode is picked in its combo box.
            e.Cancel = true;
        }

        /// <summary>
        /// A fan set's combo box: its selection is the set's mode, shown in its value cell.
        /// </summary>
        private void cmbSet_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox combo = (ComboBox)sender;
            int row = combo == cmbSet1 ? TestConstants.Cooling_Fan_Set_1_Row : TestConstants.Cooling_Fan_Set_2_Row;
            if (combo == cmbSet1)
                combobox1value = (TestMode)combo.SelectedIndex;
            else
                combobox2value = (TestMode)combo.SelectedIndex;
            inputGrid[row, TestConstants.ValueColumnIndex] = combo.SelectedItem;
        }


    }


}
