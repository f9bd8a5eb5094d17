using System;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.HighSulphurFuelHistory
{
    /// <summary>
    /// Main view of the feature: the title, subtitle and Help, the engine-lifetime totals grid
    /// (parameter, value, unit) and the AFT high-sulphur-fuel events grid (occurrence, ECM real
    /// time, engine hours). The presenter made here listens to the view's events.
    /// </summary>
    [ProgId("Torlalor.HighSulphurFuelHistoryView.1")]
    [Guid("A3E1F6C0-7B28-4D95-8E0A-0871B4C2D9E6")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class FeaturesView : ECMPropertyPage, IFeaturesView, IHelpInformation
    {
        #region Fields
        private readonly IFeaturesPresenter featurePresenter;
        #endregion

        #region Events
        public event EventHandler OnLoadUIPage;
        public event EventHandler OnUnload;
        public event EventHandler<ModelArgs> SetModel;
        public event EventHandler<InitArgs> OnInit;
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
        /// Hands the registry key, the error display and the kernel to the presenter.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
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

        public void SetButtonText(string helpButtonText)
        {
            btnHelp.Text = helpButtonText;
        }

        /// <summary>
        /// The totals grid's heading; its columns take the feature's own texts.
        /// </summary>
        public void SetTOTheLOfTheEngineGrid(string headingText)
        {
            gbxEngineLifetime.Text = headingText;
            gridEngineLifetime[0, 0] = FeaturesResources.ResourceManager.GetString("ParameterColumn");
            gridEngineLifetime[0, 1] = FeaturesResources.ResourceManager.GetString("ValueColumn");
            gridEngineLifetime[0, 2] = FeaturesResources.ResourceManager.GetString("UnitColumn");
        }

        /// <summary>
        /// The events grid's heading; its columns take the feature's own texts.
        /// </summary>
        public void SetRAFTHighSulphurFuelEventInfoGrid(string headingText)
        {
            gbxEventInfo.Text = headingText;
            gridEventInfo[0, 0] = FeaturesResources.ResourceManager.GetString("OccurrenceColumn");
            gridEventInfo[0, 1] = FeaturesResources.ResourceManager.GetString("EcmRealTimeColumn");
            gridEventInfo[0, 2] = FeaturesResources.ResourceManager.GetString("EngineHoursColumn");
        }

        /// <summary>
        /// The row's name and unit, the grid growing to hold it.
        /// </summary>
        public void PoulateTOTheLOfTheEngineGrid(int row, string displayName, string unit)
        {
            if (gridEngineLifetime.Rows.Count < row + 2)
            {
                gridEngineLifetime.Rows.Count = row + 2;
            }
            gridEngineLifetime[row + 1, 0] = displayName;
            gridEngineLifetime[row + 1, 2] = unit;
        }

        public void UpdateTOTLOfTheEngineParameterValue(int row, string value)
        {
            gridEngineLifetime[row + 1, 1] = value;
        }

        public void DisableUI()
        {
            gridEngineLifetime.Enabled = false;
            gridEventInfo.Enabled = false;
        }

        /// <summary>
        /// A row an event under the header row, emptied.
        /// </summary>
        public void SetUpRAFTHighSulphurFuelEventInfoGridRows(int rowCount)
        {
            gridEventInfo.Rows.Count = gridEventInfo.Rows.Fixed;
            gridEventInfo.Rows.Count = gridEventInfo.Rows.Fixed + rowCount;
        }

        public void PolulateRAFTHighSulphurFuelEventInfoGridData(int index, string ecmRealTime, string engineHours)
        {
            gridEventInfo[index + 1, 1] = ecmRealTime;
            gridEventInfo[index + 1, 2] = engineHours;
        }

        public void UpdateLogOccurrence(int row, string displayOccurrence)
        {
            gridEventInfo[row + 1, 0] = displayOccurrence;
        }

        /// <summary>
        /// The subtitle tells that the calibration does not hold the history.
        /// </summary>
        public void OnCalibrationLackingParameters()
        {
            lblSubtitle.Text = FeaturesResources.ResourceManager.GetString("CalibrationLackingParameters");
        }
        #endregion

        #region Form Events
        private void FeaturesView_Load(object sender, EventArgs e)
        {
            OnLoadUIPage?.Invoke(this, EventArgs.Empty);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            DisplayHelp();
        }
        #endregion
    }
}
