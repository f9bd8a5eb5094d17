/*
 * Builds the maintenance page's controls, creates a FeaturePresenter and, in the constructor,
 * subscribes the presenter to the page's model, selection, reset-click and unload events. The host
 * first calls SetHelper, which raises SetModel with the helper's feature model. It then calls
 * Init, which fills the texts and options from the resources, raises OnInit, hands the presenter
 * the registry path, error display and the feature model's ECM, and raises OnLoadUIPage last. The
 * presenter drives the page back through its setters: the enabled flags, the button text, the
 * status area and the connection view states. A selection change or a reset click raises an event,
 * and the click carries the selected option's text.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.JALNOTEC.AFTSCRMaintenance;
using IErrorDisplay = Torlalor.JALNOTEC.CNL.Errors.IErrorDisplay;

namespace Torlalor.INSITE.AFTSCRMaintenance
{
    // In the one library, the global namespace Resources (150's) would hide the feature's resources.
    using Resources = Torlalor.Insite.AFTSCRMaintenance.Properties.Resources;

    /// <summary>
    /// The AFT SCR maintenance page: the replacement options, the inducement (status) check, the
    /// reset button and the status area. The presenter drives it; its helper is the feature
    /// model.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.AFTSCRMaintenanceView.1")]
    [Guid("F7BA5331-BFC3-4D11-B099-06E250F49E0E")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class FeatureView : ECMPropertyPage, IFeatureView
    {
        private readonly FeaturePresenter featurePresenter;

        /// <summary>
        /// Remembers the enabled state the presenter last set, so that AllowUserEdits(true) gives
        /// the button back only that state; with resetEnabled false the button stays disabled.
        /// </summary>
        private bool resetEnabled;

        /// <summary>
        /// Same role for the inducement check box: AllowUserEdits enables it only when this flag is
        /// true.
        /// </summary>
        private bool inducementCheckEnabled;

        public FeatureView()
        {
            InitializeComponent();
            // The presenter answers the page's events.
            featurePresenter = new FeaturePresenter(this);
            // These subscriptions come before any host call, so SetHelper, the first selection
            // change and UnLoad already reach the presenter.
            SetModel += featurePresenter.SetModel;
            ResetButtonChangedEvent += featurePresenter.ResetButtonChangedEvent;
            ResetButtonClickedEvent += featurePresenter.ResetButtonClicked;
            OnUnload += featurePresenter.Unload;
        }

        public event Action ResetButtonChangedEvent;

        public event Action OnLoadUIPage;

        public event Action OnUnload;

        public event Action<IFeatureModel> SetModel;

        public event Action<string, IErrorDisplay, object> OnInit;

        public event Action<string> ResetButtonClickedEvent;

        protected override void SetHelper(object pUnkHelper)
        {
            // Passes on the feature model that GetDocument<IFeatureModel> gets from the helper
            // object.
            SetModel?.Invoke(GetDocument<IFeatureModel>(pUnkHelper));
        }

        protected override void Init(string regKeyPath)
        {
            SetTitle(Resources.ResourceManager.GetString("sf_title", Resources.Culture));
            SetSubtitle(Resources.ResourceManager.GetString("sf_subtitle", Resources.Culture));
            SetResetOptionsText(Resources.ResourceManager.GetString("sf_resetoptions_text", Resources.Culture));
            SetStatusText(Resources.ResourceManager.GetString("sf_status_text", Resources.Culture));
            SetHelpButtonText(Resources.ResourceManager.GetString("sf_helpbutton_text", Resources.Culture));
            chkPerformInducementCheck.Text = Resources.ResourceManager.GetString("sf_inducementcheck_text", Resources.Culture);
            // Selecting the first option here raises SelectedIndexChanged, and thus
            // ResetButtonChangedEvent, before featurePresenter.Init has run.
            SetComboboxValues();
            OnInit?.Invoke(regKeyPath, errorDisplay as IErrorDisplay, Kernel);
            // The presenter's kernel is the feature's ECM on the kernel's connection.
            featurePresenter.Init(regKeyPath, errorDisplay, GetDocument<FeatureModel>(Helper).ECM);
            // Raised only after all the texts, the options and the presenter's Init are in place.
            OnLoadUIPage?.Invoke();
        }

        protected override void UnLoad()
        {
            OnUnload?.Invoke();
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

        public void SetResetButtonText(string resetButtonText)
        {
            btnPerformReset.Text = resetButtonText;
        }

        public void SetResetOptionsText(string resetOptionsText)
        {
            lblResetOptions.Text = resetOptionsText;
        }

        public void SetStatusText(string statusText)
        {
            gbxStatus.Text = statusText;
        }

        public void SetHelpButtonText(string helpButtonText)
        {
            btnHelp.Text = helpButtonText;
        }

        public void SetButtonState(bool state)
        {
            // Goes through PerformResetEnabled so the remembered resetEnabled flag stays in step
            // with the button.
            PerformResetEnabled = state;
        }

        public void UpdateStatusArea(string status)
        {
            txtStatus.Text = status;
        }

        /// <summary>
        /// The replacement options, in the order of their texts; the first is selected.
        /// </summary>
        public void SetComboboxValues()
        {
            cboReplacementOptions.Items.Clear();
            // Reads the keys cfg_replacement_options_text_1 to _3, giving three items in that
            // order.
            for (int option = 1; option <= 3; option++)
            {
                cboReplacementOptions.Items.Add(Resources.ResourceManager.GetString("cfg_replacement_options_text_" + option, Resources.Culture));
            }
            // Selecting index 0 raises SelectedIndexChanged and so ResetButtonChangedEvent.
            cboReplacementOptions.SelectedIndex = 0;
        }

        public void ShowKernelConnectionViewState()
        {
            // Not connected: greys the options label and combo box and disables the combo box.
            ShowViewState(false);
        }

        public void ShowConnectedViewState()
        {
            ShowViewState(true);
        }

        public bool PerformInducementCheckEnabled
        {
            set
            {
                inducementCheckEnabled = value;
                chkPerformInducementCheck.Enabled = value;
            }
        }

        public bool PerformResetEnabled
        {
            set
            {
                resetEnabled = value;
                btnPerformReset.Enabled = value;
            }
        }

        public string PerformResetText
        {
            set { SetResetButtonText(value); }
        }

        public bool InducementChecked
        {
            get { return chkPerformInducementCheck.Checked; }
            set { chkPerformInducementCheck.Checked = value; }
        }

        public string CfgReplacementOptionsComboBox
        {
            get { return cboReplacementOptions.Text; }
        }

        /// <summary>
        /// Lets the user choose and reset (the reset and the check as far as they are enabled), or
        /// not; safe from any thread.
        /// </summary>
        public void AllowUserEdits(bool allow)
        {
            if (InvokeRequired)
            {
                // Off the UI thread, BeginInvoke queues this same call on the UI thread and
                // returns at once without waiting for it to run.
                BeginInvoke(new Action<bool>(AllowUserEdits), allow);
                return;
            }
            cboReplacementOptions.Enabled = allow;
            // For example, allow true with resetEnabled false leaves the button disabled, and
            // allow false disables it whatever the flag holds.
            btnPerformReset.Enabled = allow && resetEnabled;
            chkPerformInducementCheck.Enabled = allow && inducementCheckEnabled;
        }

        /// <summary>
        /// On a kernel connection the options are greyed out and cannot be changed.
        /// </summary>
        private void ShowViewState(bool connected)
        {
            Color color = connected ? SystemColors.ControlText : SystemColors.GrayText;
            lblResetOptions.ForeColor = color;
            cboReplacementOptions.ForeColor = color;
            // ShowViewState and AllowUserEdits both set the combo box's Enabled, so whichever runs
            // later decides it.
            cboReplacementOptions.Enabled = connected;
        }

        private void cboReplacementOptions_SelectedIndexChanged(object sender, EventArgs e)
        {
            ResetButtonChangedEvent?.Invoke();
        }

        private void btnPerformReset_Click(object sender, EventArgs e)
        {
            // Passes the selected option's display text (its resource string), not its index, so
            // the presenter must match on that text.
            ResetButtonClickedEvent?.Invoke(CfgReplacementOptionsComboBox);
        }
    }
}
