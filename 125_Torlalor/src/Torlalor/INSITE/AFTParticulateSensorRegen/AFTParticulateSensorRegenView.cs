using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.AFTParticulateSensorRegen
{
    /// <summary>
    /// The page of the particulate sensor regeneration: the regeneration's status, the monitored
    /// values (name, value and units from the ECM's metadata) and Start. On load it asks the helper
    /// whether the ECM supports the regeneration and, when it does, checks the preconditions; Start
    /// starts it, and while it runs the page follows the status and monitors the helper reports.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.AFTParticulateSensorRegenView.1")]
    [Guid("F4AC9CD4-A5F2-4CFB-9391-6421FCAB62EC")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class AFTParticulateSensorRegenView : ECMPropertyPage
    {
        private IAFTParticulateSensorRegenHelper regenHelper;

        private IAFTParticulateSensorRegenEvents regenEvents;

        private ILocalizedStringProvider localizedStrings;

        /// <summary>
        /// Whether the regeneration this page started still runs.
        /// </summary>
        private bool running;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public AFTParticulateSensorRegenView()
        {
            InitializeComponent();
        }

        #region Page

        /// <summary>
        /// The helper is the regeneration's logic; the page listens to its events.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            regenHelper = GetDocument<IAFTParticulateSensorRegenHelper>(pUnkHelper);
            regenEvents = GetDocument<IAFTParticulateSensorRegenEvents>(pUnkHelper);
            if (regenEvents != null)
            {
                regenEvents.FeatureStatusUpdated += OnFeatureStatusUpdated;
                regenEvents.MonitorUpdated += OnMonitorUpdated;
            }
        }

        /// <summary>
        /// Reads the page's texts from the feature's resource table and lays out the monitor grid.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            localizedStrings = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            localizedStrings.StringTable = AFTParticulateSensorRegenResources.ResourceManager;
            Text = GetText("Title");
            lblTitle.Text = Text;
            lblSubtitle.Text = GetText("Subtitle");
            gbxStatus.Text = GetText("StatusHeading");
            gbxMonitors.Text = GetText("MonitorsHeading");
            btnStart.Text = GetText("StartButton");
            gridMonitors[AFTParticulateSensorRegenConstants.HeaderRow, AFTParticulateSensorRegenConstants.NameColumnIndex] = GetText("ParameterHeader");
            gridMonitors[AFTParticulateSensorRegenConstants.HeaderRow, AFTParticulateSensorRegenConstants.ValueColumnIndex] = GetText("ValueHeader");
            gridMonitors[AFTParticulateSensorRegenConstants.HeaderRow, AFTParticulateSensorRegenConstants.UnitsColumnIndex] = GetText("UnitsHeader");
            gridMonitors.Rows.Count = AFTParticulateSensorRegenConstants.MonitorParameters.Length + 1;
            for (int i = 0; i < AFTParticulateSensorRegenConstants.MonitorParameters.Length; i++)
            {
                string unit;
                gridMonitors[i + 1, AFTParticulateSensorRegenConstants.NameColumnIndex] = GetDisplayName(AFTParticulateSensorRegenConstants.MonitorParameters[i], out unit);
                gridMonitors[i + 1, AFTParticulateSensorRegenConstants.UnitsColumnIndex] = unit;
            }
        }

        protected override void UnLoad()
        {
            if (regenEvents != null)
            {
                regenEvents.FeatureStatusUpdated -= OnFeatureStatusUpdated;
                regenEvents.MonitorUpdated -= OnMonitorUpdated;
            }
            regenEvents = null;
            regenHelper = null;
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

        #region Form Events

        /// <summary>
        /// The page is shown: a regeneration the ECM does not support cannot be started; else the
        /// preconditions are checked and the status and monitors shown.
        /// </summary>
        private void pnlParent_OnLoadUIPage(object sender, EventArgs e)
        {
            if (regenHelper == null || regenHelper.IsFeatureSupported() == FeatureSupportedStatus.False)
            {
                btnStart.Enabled = false;
                rtbStatus.Text = GetText("NotSupported");
                return;
            }
            regenHelper.CheckPreconditions();
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            btnStart.Enabled = false;
            FeatureState state = regenHelper.StartFeature();
            if (state == FeatureState.Running)
            {
                running = true;
                return;
            }
            if (state == FeatureState.OperationFailed)
            {
                rtbStatus.Text = GetText("StartFailed");
            }
            btnStart.Enabled = true;
        }

        #endregion

        #region Helper Events

        /// <summary>
        /// Shows the status; while the regeneration runs, a status other than Active has ended it
        /// (Inactive: it is complete).
        /// </summary>
        private void OnFeatureStatusUpdated(object sender, FeatureStatusUpdatedEventArgs e)
        {
            if (running && e.Status != ParticulateSensorRegenStatus.Active)
            {
                running = false;
                btnStart.Enabled = true;
                rtbStatus.Text = e.Status == ParticulateSensorRegenStatus.Inactive ? GetText("Complete") : GetText(e.Status.ToString());
                return;
            }
            rtbStatus.Text = GetText(e.Status.ToString());
        }

        private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            int index = Array.IndexOf(AFTParticulateSensorRegenConstants.MonitorParameters, e.ParameterId);
            if (index >= 0)
            {
                gridMonitors[index + 1, AFTParticulateSensorRegenConstants.ValueColumnIndex] = e.Value;
            }
        }

        #endregion

        #region Private Methods

        private string GetText(string id)
        {
            return localizedStrings == null ? id : localizedStrings.GetLocalizedString(id);
        }

        /// <summary>
        /// The parameter's display name and units, from the metadata of the helper's ECU.
        /// </summary>
        private string GetDisplayName(string token, out string unit)
        {
            unit = string.Empty;
            IECMServices kernel = Kernel as IECMServices;
            ECMPropertyPageHelper pageHelper = Helper as ECMPropertyPageHelper;
            IConnection connection = kernel == null || pageHelper == null ? null : kernel.Connections.Get(pageHelper.ConnectionId);
            if (connection == null || connection.Systems == null)
            {
                return token;
            }

            int ecuType = 0;
            foreach (ISystem system in connection.Systems)
            {
                IECU ecu = system.GetECU(pageHelper.ModuleId);
                if (ecu != null)
                {
                    ecuType = ecu.ECUType;
                    break;
                }
            }

            int id = int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
            IParameterDefinition definition = kernel.MetadataServices.ParameterDefinitions.GetParameterDefinition(ecuType, id);
            if (definition == null)
            {
                return token;
            }
            unit = kernel.MetadataServices.GetUnitShortNameInEnglish(definition.UnitId);
            return kernel.MetadataServices.GetParameterDisplayNameInEnglish(definition.Id, ecuType);
        }

        #endregion
    }
}
