/*
 * The feature's page, backing the presenter with controls and events. The constructor lays out the
 * controls, then makes the presenter, which subscribes to this page's events. The host's
 * SetHelper, Init and UnLoad calls, the form's Load and the button clicks are raised as those
 * events. The presenter answers through the public setters, which fill the texts, the status and
 * the monitor grid, whose row 0 holds the headers. The Start/Stop button keeps a FeatureButton
 * state that the presenter sets, and each click raises start or stop according to it.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.ASCRCatalystColdSoakOverride
{
    /// <summary>
    /// The feature's page: title, instructions (with Show, which shows them whole), the Start/Stop
    /// and Help buttons, the status area and the monitor grid (parameter, value, unit). Its events
    /// go to the presenter it makes.
    /// </summary>
    [Guid("5C0E2B7A-74A1-4D6B-9C3E-0074A5C7D002")]
    [ComVisible(true)]
    [ProgId("Torlalor.ASCRCatalystColdSoakOverrideView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class ASCRCatalystColdSoakOverrideView : ECMPropertyPage, IASCRCatalystColdSoakOverrideView, IHelpInformation
    {
        private readonly IASCRCatalystColdSoakOverridePresenter presenter;
        /// <summary>
        /// Starts as Start, which matches what the presenter sets on load. btnStartStop_Click reads
        /// it to choose which event to raise.
        /// </summary>
        private FeatureButton buttonState = FeatureButton.Start;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public ASCRCatalystColdSoakOverrideView()
        {
            // The controls must exist before the presenter is made, since the presenter's later
            // calls write to them. The presenter subscribes in its own constructor, so every event
            // below has a listener from the next line on.
            this.InitializeComponent();
            this.presenter = new ASCRCatalystColdSoakOverridePresenter(this);
        }

        public event Action OnStartFeature;

        public event Action OnStopFeature;

        public event Action OnLoadUIPage;

        public event Action OnUnload;

        public event Action<IASCRCatalystColdSoakOverrideModel> SetModel;

        public event Action<string, IErrorDisplay, object> OnInit;

        Guid IHelpInformation.GUID
        {
            get { return this.GetType().GUID; }
        }

        #region ECMPropertyPage

        /// <summary>
        /// The helper is the feature's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            // GetDocument casts the host's helper object to the model interface. LoadUIPage
            // dereferences the model, so the helper has to be set before the form loads.
            this.SetModel?.Invoke(this.GetDocument<IASCRCatalystColdSoakOverrideModel>(pUnkHelper));
        }

        protected override void Init(string regKeyPath)
        {
            // Passes the base page's error display and kernel on. The presenter keeps the error
            // display and creates its string provider here, and it needs both before any text or
            // error is shown.
            this.OnInit?.Invoke(regKeyPath, this.errorDisplay, this.Kernel);
        }

        protected override void UnLoad()
        {
            // The presenter stops a running feature and drops its model subscriptions. A later
            // call does nothing, because it clears its model.
            this.OnUnload?.Invoke();
        }

        protected override void DisplayHelp()
        {
            // Help is shown only when the shell offers context-sensitive help; otherwise the Help
            // button has no effect.
            IContextSensitiveHelpProvider helpProvider = this.Shell as IContextSensitiveHelpProvider;
            if (helpProvider != null)
            {
                helpProvider.ShowHelp(this);
            }
        }

        #endregion

        #region IASCRCatalystColdSoakOverrideView

        public void UpdateStatusArea(string status)
        {
            this.rtbStatus.Text = status;
        }

        public void SetGroupBoxHeader(string instructionsHeader, string statusHeader, string monitorsHeader, string showButtonText)
        {
            this.gbxInstructions.Text = instructionsHeader;
            this.gbxStatus.Text = statusHeader;
            this.gbxMonitors.Text = monitorsHeader;
            this.btnShow.Text = showButtonText;
        }

        public void SetInstructions(string instructions)
        {
            this.rtbInstructions.Text = instructions;
        }

        public void SetTitle(string title)
        {
            // Also sets the form's caption, which ShowKeyOffMessage uses as its title.
            this.Text = title;
            this.lblTitle.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            this.lblSubtitle.Text = subTitle;
        }

        public void SetButtonText(string helpButtonText, string startButtonText)
        {
            this.btnHelp.Text = helpButtonText;
            this.btnStartStop.Text = startButtonText;
        }

        /// <summary>
        /// Changes only the Start/Stop text, leaving Help as it is. The presenter calls it on each
        /// start and stop.
        /// </summary>
        public void SetButtonText(string buttonText)
        {
            this.btnStartStop.Text = buttonText;
        }

        /// <summary>
        /// What the Start/Stop button does next: start the feature, or stop it.
        /// </summary>
        public void SetButtonState(FeatureButton buttonState)
        {
            // Stores what the next click does; the caller sets the matching text separately.
            this.buttonState = buttonState;
        }

        public void DisableUI()
        {
            // Only the buttons are disabled, so status text set afterwards still shows.
            this.btnStartStop.Enabled = false;
            this.btnShow.Enabled = false;
            this.btnHelp.Enabled = false;
        }

        /// <summary>
        /// Tells the user to turn the key off.
        /// </summary>
        public void ShowKeyOffMessage()
        {
            // Reads the resource directly instead of going through the presenter's string
            // provider.
            MessageBox.Show(this, ASCRCatalystColdSoakOverrideResources.ResourceManager.GetString("KeyOffMessage"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public void UpdateMonitorGrid(int row, string displayName, string unit)
        {
            // Grows the grid so the row exists. For example, with 2 rows and row 2, Rows.Count
            // becomes 3.
            if (row >= this.gridMonitors.Rows.Count)
            {
                this.gridMonitors.Rows.Count = row + 1;
            }

            this.gridMonitors[row, 0] = displayName;
            this.gridMonitors[row, 2] = unit;
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            // Has no growth check, so the row must already exist. UpdateMonitorGrid ensures this
            // for each row the presenter fills.
            this.gridMonitors[row, 1] = value;
        }

        public void SetUpMonitorGrid(string monitorGridHeaderName, string monitorGridHeaderValue, string monitorGridHeaderUnits)
        {
            // Row 0 is the header row; monitor rows start at FirstMonitorRow.
            this.gridMonitors[0, 0] = monitorGridHeaderName;
            this.gridMonitors[0, 1] = monitorGridHeaderValue;
            this.gridMonitors[0, 2] = monitorGridHeaderUnits;
        }

        #endregion

        private void ASCRCatalystColdSoakOverrideView_Load(object sender, EventArgs e)
        {
            this.OnLoadUIPage?.Invoke();
        }

        private void btnStartStop_Click(object sender, EventArgs e)
        {
            // The presenter switches the state to Stop only when the model reports Running, so a
            // refused start leaves the button on Start.
            if (this.buttonState == FeatureButton.Start)
            {
                this.OnStartFeature?.Invoke();
            }
            else
            {
                this.OnStopFeature?.Invoke();
            }
        }

        /// <summary>
        /// Shows the instructions whole, as the box on the page may cut them off.
        /// </summary>
        private void btnShow_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, this.rtbInstructions.Text, this.gbxInstructions.Text, MessageBoxButtons.OK);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            this.DisplayHelp();
        }
    }
}
