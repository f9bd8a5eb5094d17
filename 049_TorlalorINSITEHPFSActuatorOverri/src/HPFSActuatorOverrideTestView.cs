/*
 * Shows the test as a COM-visible ECMTestPage. The shell calls the page's overrides, and the page
 * raises matching events that the presenter it builds handles. The presenter pushes texts and
 * values back through the interface methods. The form's Load raises LoadUIPage, and the Show and
 * Apply buttons raise their own events. The presenter reads the model while loading, so the helper
 * has to be set before the page loads.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.HPFSActuatorOverrideTest
{
    /// <summary>
    /// The test's page: title, the precondition (instructions and Show), the status, the power
    /// mode choice with Apply and the monitor grid (name, value, units). The shell starts and stops
    /// the test through the page's test operations; the page's events go to the presenter it makes.
    /// </summary>
    [Guid("4DF2BF09-55C1-45E7-B1D9-D438FC1A6287")]
    [ComVisible(true)]
    [ProgId("Torlalor.HPFSActuatorOverrideTestView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class HPFSActuatorOverrideTestView : ECMTestPage, IHPFSActuatorOverrideTestView
    {
        private readonly IHPFSActuatorOverrideTestPresenter presenter;

        public HPFSActuatorOverrideTestView()
        {
            InitializeComponent();
            // The presenter's constructor subscribes to all eight events below, so the page needs
            // no other wiring; this runs after InitializeComponent.
            presenter = new HPFSActuatorOverrideTestPresenter(this);
        }

        /// <summary>
        /// The presenter takes the error display as object and casts it back; if the cast yields
        /// null, errors appear only in the status area.
        /// </summary>
        public event Action<string, IErrorDisplay, object> OnInit;

        public event Action<IHPFSActuatorOverrideTestModel> SetModel;

        public event Action LoadUIPage;

        public event Action OnStartTest;

        public event Action OnStopTest;

        public event Action<int> OnApply;

        public event Action OnShowPrecondition;

        public event Action OnUnload;

        #region ECMTestPage

        /// <summary>
        /// The helper is the test's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            // The model reaches the presenter only through this; the presenter then subscribes to
            // the model's events.
            SetModel?.Invoke(GetDocument<IHPFSActuatorOverrideTestModel>(pUnkHelper));
        }

        protected override void Init(string regKeyPath)
        {
            OnInit?.Invoke(regKeyPath, errorDisplay, Kernel);
        }

        protected override void UnLoad()
        {
            // The presenter marks the page as gone, so that reports it has already queued are
            // dropped, and it unsubscribes from the model.
            OnUnload?.Invoke();
        }

        protected override void StartTest()
        {
            OnStartTest?.Invoke();
        }

        protected override void StopTest()
        {
            OnStopTest?.Invoke();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region IHPFSActuatorOverrideTestView

        public void SetTitle(string title)
        {
            // Sets the page's own caption as well as the title label.
            Text = title;
            lblTitle.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            lblSubtitle.Text = subTitle;
        }

        public void SetInstructions(string instructionsHeader, string instructions, string showButtonText)
        {
            gbxPrecondition.Text = instructionsHeader;
            lblInstructions.Text = instructions;
            btnShow.Text = showButtonText;
        }

        public void InitializeUI(string statusHeader, string powerModeHeader, string monitorsHeader, string applyButtonText)
        {
            gbxStatus.Text = statusHeader;
            gbxPowerMode.Text = powerModeHeader;
            gbxMonitors.Text = monitorsHeader;
            btnApply.Text = applyButtonText;
        }

        public void SetPowerModes(string[] powerModes)
        {
            RadioButton[] buttons = PowerModeButtons;
            // Bounded by both lengths, so extra names or buttons are left as they are; the
            // presenter passes three names for the three buttons.
            for (int mode = 0; mode < buttons.Length && mode < powerModes.Length; mode++)
            {
                buttons[mode].Text = powerModes[mode];
            }
        }

        public void UpdateStatusArea(string status)
        {
            rtbStatus.Text = status;
        }

        public void PopulateMonitorGrid(int row, string displayName, string unit)
        {
            // Row 0 is the header, so the presenter passes list index + 1: the first token goes to
            // row 1, and Rows.Count grows from 1 to 2.
            if (gridMonitors.Rows.Count <= row)
            {
                gridMonitors.Rows.Count = row + 1;
            }
            gridMonitors[row, HPFSActuatorOverrideTestConstants.NameColumnIndex] = displayName;
            gridMonitors[row, HPFSActuatorOverrideTestConstants.UnitsColumnIndex] = unit;
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            // Does not grow the grid, so the row must already have been filled by
            // PopulateMonitorGrid.
            gridMonitors[row, HPFSActuatorOverrideTestConstants.ValueColumnIndex] = value;
        }

        #endregion

        private RadioButton[] PowerModeButtons
        {
            // A new array is built on each read, in the order low, medium, high, which matches the
            // presenter's names and the model's modes 0, 1 and 2.
            get { return new[] { rdoLow, rdoMedium, rdoHigh }; }
        }

        private void HPFSActuatorOverrideTestView_Load(object sender, EventArgs e)
        {
            LoadUIPage?.Invoke();
        }

        private void btnShow_Click(object sender, EventArgs e)
        {
            OnShowPrecondition?.Invoke();
        }

        /// <summary>
        /// Apply: the position of the chosen power mode, -1 with none chosen.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            // FindIndex gives -1 when no button is checked; with Medium checked it gives 1. The
            // presenter shows the chosen mode only for 0 to 2.
            OnApply?.Invoke(Array.FindIndex(PowerModeButtons, button => button.Checked));
        }
    }
}
