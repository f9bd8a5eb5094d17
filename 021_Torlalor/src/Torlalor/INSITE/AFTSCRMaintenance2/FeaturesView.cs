using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AFTSCRMaintenance2
{
    /// <summary>
    /// Main view of the feature: the replaced component to choose, the reset and help buttons and
    /// the status area. The presenter made here listens to the view's events.
    /// </summary>
    [ProgId("Torlalor.AFTSCRMaintenance2View.1")]
    [Guid("C4763984-989A-49AE-84EA-1A2F8723B48A")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class FeaturesView : ECMPropertyPage, IFeaturesView, IHelpInformation
    {
        #region Fields
        private IFeaturesPresenter featurePresenter;
        private ILocalizedStringProvider localizedStrings;
        #endregion

        #region Events
        public event EventHandler OnLoadUIPage;
        public event EventHandler OnUnload;
        public event EventHandler<ModelArgs> SetModel;
        public event EventHandler<InitArgs> OnInit;
        public event EventHandler OnResetButtonClicked;
        public event EventHandler OnSetResetButtonStateChange;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor; public for COM registration.
        /// </summary>
        public FeaturesView()
        {
            InitializeComponent();
            featurePresenter = new FeaturesPresenter(this);
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Reads the page's texts from the feature's resource table, then hands the registry key,
        /// the error display and the kernel to the presenter.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            localizedStrings = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            localizedStrings.StringTable = FeaturesResources.ResourceManager;
            OnInit?.Invoke(this, new InitArgs(regKeyPath, errorDisplay, Kernel));
        }

        /// <summary>
        /// The helper is the feature's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            SetModel?.Invoke(this, new ModelArgs(GetDocument<IFeaturesModel>(pUnkHelper)));
        }

        /// <summary>
        /// Called before the page is closed.
        /// </summary>
        protected override void UnLoad()
        {
            OnUnload?.Invoke(this, EventArgs.Empty);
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

        #region IHelpInformation Members
        /// <summary>
        /// The page's help topic: the page's own Guid.
        /// </summary>
        Guid IHelpInformation.GUID
        {
            get { return GetType().GUID; }
        }
        #endregion

        #region IFeaturesView Members
        public void SetTitle(string title)
        {
            Text = title;
            lblTitle.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            lblSubtitle.Text = subTitle;
        }

        public void SetResetButtonText(string resetButtonText)
        {
            btnReset.Text = resetButtonText;
        }

        public void SetButtonState(bool state)
        {
            btnReset.Enabled = state;
        }

        public string GetComboBoxSelection()
        {
            return cboReplacementOptions.SelectedItem as string;
        }

        /// <summary>
        /// Sets the text of the status area.
        /// </summary>
        public void UpdateStatusArea(string status)
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)delegate { UpdateStatusArea(status); });
                return;
            }
            rtbStatus.Text = status;
        }

        public void SetHelpButtonText(string helpButtonText)
        {
            btnHelp.Text = helpButtonText;
        }

        /// <summary>
        /// Fills the combo box with the replaceable components, none chosen.
        /// </summary>
        public void AddComboBoxItems()
        {
            cboReplacementOptions.Items.Clear();
            foreach (ReplacementType type in Enum.GetValues(typeof(ReplacementType)))
            {
                if (type != ReplacementType.None)
                {
                    cboReplacementOptions.Items.Add(localizedStrings.GetLocalizedString(type.ToString()));
                }
            }
            cboReplacementOptions.SelectedIndex = -1;
        }

        public void SetStatusText(string statusText)
        {
            gbxStatus.Text = statusText;
        }

        public void SetResetOptionsText(string resetOptionsText)
        {
            lblResetOptions.Text = resetOptionsText;
        }

        /// <summary>
        /// Asks the user to cycle the key to complete the reset.
        /// </summary>
        public void ShowKeyOffMessage()
        {
            MessageBox.Show(this, localizedStrings.GetLocalizedString("KeyOffMessage"), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

        #region Form Events
        private void FeaturesView_Load(object sender, EventArgs e)
        {
            OnLoadUIPage?.Invoke(this, EventArgs.Empty);
        }

        private void cboReplacementOptions_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnSetResetButtonStateChange?.Invoke(this, EventArgs.Empty);
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            OnResetButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            DisplayHelp();
        }
        #endregion
    }
}
