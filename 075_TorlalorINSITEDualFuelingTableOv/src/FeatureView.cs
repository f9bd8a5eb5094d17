using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.DualFuelingTableOverride
{
    /// <summary>
    /// The feature's page: title, help, the instructions, the status area and the button that
    /// starts or stops the override. Its events go to the presenter it makes.
    /// </summary>
    [Guid("2DCAB2CF-EF6C-4B9D-B150-B03CB8DB0752")]
    [ComVisible(true)]
    [ProgId("Torlalor.DualFuelingTableOverrideView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class FeatureView : ECMPropertyPage, IFeatureView
    {
        private IFeaturePresenter presenter;

        /// <summary>
        /// What the override button does when pressed.
        /// </summary>
        private FeatureButton buttonState = FeatureButton.Start;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public FeatureView()
        {
            InitializeComponent();
            presenter = new FeaturePresenter(this);
        }

        public event Action OnLoadUIPage;

        public event Action OnUnload;

        public event Action<IFeatureModel> SetModel;

        public event Action<string, IErrorDisplay, object> OnInit;

        public event Action OnStartFeature;

        public event Action OnStopFeature;

        #region ECMPropertyPage

        protected override void Init(string regKeyPath)
        {
            OnInit?.Invoke(regKeyPath, errorDisplay, Kernel);
        }

        /// <summary>
        /// The helper is the feature's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            SetModel?.Invoke(GetDocument<IFeatureModel>(pUnkHelper));
        }

        protected override void UnLoad()
        {
            OnUnload?.Invoke();
            presenter = null;
        }

        #endregion

        #region IFeatureView

        public void SetTitle(string title)
        {
            Text = title;
            lblTitle.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            lblSubtitle.Text = subTitle;
        }

        public void SetButtonText(string helpButtonText, string startButtonText)
        {
            btnHelp.Text = helpButtonText;
            btnStartStop.Text = startButtonText;
        }

        public void SetButtonText(string buttonText)
        {
            btnStartStop.Text = buttonText;
        }

        /// <summary>
        /// The override cannot be started or stopped from this page.
        /// </summary>
        public void DisableUI()
        {
            btnStartStop.Enabled = false;
        }

        public void UpdateStatusArea(string status)
        {
            rtbStatus.Text = status;
        }

        public void SetGroupBoxHeader(string instructionsHeader, string statusHeader, string showButtonText)
        {
            gbxInstructions.Text = instructionsHeader;
            gbxStatus.Text = statusHeader;
            gbxOverride.Text = showButtonText;
        }

        public void SetInstructions(string instructions)
        {
            lblInstructions.Text = instructions;
        }

        public void SetButtonState(FeatureButton buttonState)
        {
            this.buttonState = buttonState;
        }

        #endregion

        private void pnlParent_OnLoadUIPage(object sender, EventArgs e)
        {
            OnLoadUIPage?.Invoke();
        }

        /// <summary>
        /// Starts or stops the override, as the button's state says.
        /// </summary>
        private void btnStartStop_Click(object sender, EventArgs e)
        {
            if (buttonState == FeatureButton.Start)
            {
                OnStartFeature?.Invoke();
            }
            else
            {
                OnStopFeature?.Invoke();
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            DisplayHelp();
        }
    }
}
