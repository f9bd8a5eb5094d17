using System;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.StopStartServiceInhibit
{
    /// <summary>
    /// The feature's page: title, help, the instructions, the button that starts or stops the
    /// inhibit and the monitor grid with its status. Its events go to the presenter it makes.
    /// </summary>
    [Guid("5E0B1C7A-2F43-4D19-9A6E-3C1D0B111A02")]
    [ComVisible(true)]
    [ProgId("Torlalor.StopStartServiceInhibitView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class FeatureView : ECMPropertyPage, IFeatureView
    {
        private IFeaturePresenter presenter;

        /// <summary>
        /// What the start/stop button does when pressed.
        /// </summary>
        private FeatureButtonState buttonState = FeatureButtonState.Start;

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

        /// <summary>
        /// What the button does next; the button can be pressed again.
        /// </summary>
        public FeatureButtonState SetButtonState
        {
            set
            {
                buttonState = value;
                btnStartStop.Enabled = true;
            }
        }

        public string SetStartStopButtonText
        {
            set { btnStartStop.Text = value; }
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

        public void SetInstructions(string instructions)
        {
            lblInstructions.Text = instructions;
        }

        public void SetButtonText(string helpButtonText, string startButtonText)
        {
            btnHelp.Text = helpButtonText;
            btnStartStop.Text = startButtonText;
        }

        /// <summary>
        /// The button cannot be pressed until the ECM has answered.
        /// </summary>
        public void DisableUI()
        {
            btnStartStop.Enabled = false;
        }

        public void SetGroupBoxHeader(string instructionHeader, string showButtonText, string monitorsHeader)
        {
            gbxInstructions.Text = instructionHeader;
            gbxFeature.Text = showButtonText;
            gbxMonitors.Text = monitorsHeader;
        }

        /// <summary>
        /// A header row with the column names and a row for the status.
        /// </summary>
        public void SetUpGridView()
        {
            gridMonitors.Rows.Count = FeatureTokens.StatusRow + 1;
            gridMonitors[0, (int)GridColumnIndex.ParameterColumnIndex] = FeatureResources.ResourceManager.GetString("ParameterColumn");
            gridMonitors[0, (int)GridColumnIndex.ValueColumnIndex] = FeatureResources.ResourceManager.GetString("ValueColumn");
        }

        public void UpdateMonitorGrid(int row, string displayName)
        {
            gridMonitors[row, (int)GridColumnIndex.ParameterColumnIndex] = displayName;
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            gridMonitors[row, (int)GridColumnIndex.ValueColumnIndex] = value;
        }

        #endregion

        private void pnlParent_OnLoadUIPage(object sender, EventArgs e)
        {
            OnLoadUIPage?.Invoke();
        }

        /// <summary>
        /// Starts or stops the inhibit, as the button's state says.
        /// </summary>
        private void btnStartStop_Click(object sender, EventArgs e)
        {
            if (buttonState == FeatureButtonState.Start)
            {
                presenter.StartFeature();
            }
            else
            {
                presenter.StopFeature();
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            DisplayHelp();
        }
    }
}
