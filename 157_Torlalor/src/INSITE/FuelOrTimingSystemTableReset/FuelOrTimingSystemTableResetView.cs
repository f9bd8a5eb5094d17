using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ADDINFACTORYAPILib.Interfaces;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.JALNOTEC.FuelOrTimingSystemTableReset;

namespace Torlalor.INSITE.FuelOrTimingSystemTableReset
{
    /// <summary>
    /// The feature's page: its instructions, the replaced component to choose, the Reset and Help
    /// buttons and the feature status the ECM reports. The presenter made here listens to the
    /// page's events; the helper the host gives is the feature's model.
    /// </summary>
    [ProgId("Torlalor.FuelOrTimingSystemTableResetView.1")]
    [Guid("7E0F5A43-2C1B-4D0C-9F3E-157A1D2B6C80")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class FuelOrTimingSystemTableResetView : ECMPropertyPage, IFuelOrTimingSystemTableResetView, IHelpInformation
    {
        /// <summary>
        /// The components the user may choose, in the order the combo box lists them, and the
        /// table each one's replacement resets: 1 the fuel table, 0 the timing table (the number
        /// the presenter reads the reset type from).
        /// </summary>
        private static readonly ResourceStringIDs[] Components =
        {
            ResourceStringIDs.TimingComponent, ResourceStringIDs.CrankComponent,
            ResourceStringIDs.RailPressureSensor, ResourceStringIDs.PressureControlValve
        };

        private static readonly string[] Tables = { "0", "0", "1", "1" };

        private IFuelOrTimingSystemTableResetPresenter presenter;
        private ILocalizedStringProvider localizedStrings;
        private string instructionHeader;
        private bool controlEnabled = true;

        public event Action LoadUIPageEvent;
        public event Action UnloadPageEvent;
        public event Action<string, Torlalor.JALNOTEC.CNL.Errors.IErrorDisplay, object> InitEvent;
        public event Action<string> ResetButtonClickedEvent;

        /// <summary>
        /// Constructor; public for COM registration.
        /// </summary>
        public FuelOrTimingSystemTableResetView()
        {
            InitializeComponent();
            presenter = new FuelOrTimingSystemTableResetPresenter(this);
        }

        #region Overridden Methods

        /// <summary>
        /// Reads the page's texts from the feature's string table.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            IDataService strings = (IDataService)SFAPI.GetParameter((int)ECMPropertyPageHelper.InjectedParameters.StringTableParameter);
            localizedStrings = new LocalizedStringProvider { StringTable = strings.GetStringTable(FuelOrTimingSystemTableResetConstants.ResourceFileName) };

            SetTitle(GetText(ResourceStringIDs.Title));
            SetSubtitle(GetText(ResourceStringIDs.Subtitle));
            SetInstructionHeaderAndText(GetText(ResourceStringIDs.instructionTitle), GetText(ResourceStringIDs.Instructions));
            SetButtonText(GetText(ResourceStringIDs.HelpButtonText), GetText(ResourceStringIDs.showButtonText));
            lblComponent.Text = localizedStrings.GetString("ReplacedComponent");
            btnReset.Text = localizedStrings.GetString("ResetButtonText");
            gbxStatus.Text = localizedStrings.GetString("StatusTitle");
            SetComboboxValues();
            InitEvent?.Invoke(regKeyPath, errorDisplay as Torlalor.JALNOTEC.CNL.Errors.IErrorDisplay, Kernel);
        }

        /// <summary>
        /// The helper is the feature's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            presenter.SetModel(GetDocument<IFuelOrTimingSystemTableResetModel>(pUnkHelper));
        }

        protected override void UnLoad()
        {
            UnloadPageEvent?.Invoke();
        }

        protected override void DisplayHelp()
        {
            IContextSensitiveHelpProvider helpProvider = Shell as IContextSensitiveHelpProvider;
            if (helpProvider != null)
            {
                helpProvider.ShowHelp(this);
            }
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

        /// <summary>
        /// The page's help topic: the page's own Guid.
        /// </summary>
        Guid IHelpInformation.GUID
        {
            get { return GetType().GUID; }
        }

        private string GetText(ResourceStringIDs id)
        {
            return localizedStrings.GetString(id.ToString());
        }

        #region IFuelOrTimingSystemTableResetView Members

        public void SetTitle(string title)
        {
            Text = title;
            lblTitle.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            lblSubtitle.Text = subTitle;
        }

        public void SetButtonText(string helpButtonText, string showButtonText)
        {
            btnHelp.Text = helpButtonText;
            btnShow.Text = showButtonText;
        }

        public void SetInstructionHeaderAndText(string instructionHeader, string instructions)
        {
            this.instructionHeader = instructionHeader;
            gbxInstructions.Text = instructionHeader;
            rtbInstructions.Text = instructions;
        }

        /// <summary>
        /// Fills the combo box with the components, none chosen.
        /// </summary>
        public void SetComboboxValues()
        {
            cboComponent.Items.Clear();
            foreach (ResourceStringIDs component in Components)
            {
                cboComponent.Items.Add(GetText(component));
            }
            cboComponent.SelectedIndex = -1;
        }

        public void DisableResetButton()
        {
            btnReset.Enabled = false;
        }

        public void UpdateStatusArea(string status)
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)delegate { UpdateStatusArea(status); });
                return;
            }
            txtStatus.Text = status;
        }

        public DialogResult questionPopUp(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (InvokeRequired)
            {
                return (DialogResult)Invoke((Func<DialogResult>)(() => questionPopUp(message, title, buttons, icon)));
            }
            return MessageBox.Show(this, message, title, buttons, icon);
        }

        /// <summary>
        /// Lets the user choose a component and reset (Reset once a component is chosen), or not.
        /// </summary>
        public void EnableControl(bool enable)
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)delegate { EnableControl(enable); });
                return;
            }
            controlEnabled = enable;
            cboComponent.Enabled = enable;
            btnReset.Enabled = enable && cboComponent.SelectedIndex >= 0;
        }

        /// <summary>
        /// Shows a monitored value: the feature status goes to the status area.
        /// </summary>
        public void UpdateParamValue(string parameterId, string value)
        {
            if (parameterId == ResetTokens.StatusToken)
            {
                UpdateStatusArea(value);
            }
        }

        #endregion

        #region Form Events

        private void FuelOrTimingSystemTableResetView_Load(object sender, EventArgs e)
        {
            LoadUIPageEvent?.Invoke();
        }

        private void cboComponent_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnReset.Enabled = controlEnabled && cboComponent.SelectedIndex >= 0;
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            ResetButtonClickedEvent?.Invoke(Tables[cboComponent.SelectedIndex]);
        }

        private void btnShow_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, rtbInstructions.Text, instructionHeader, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            DisplayHelp();
        }

        #endregion
    }
}
