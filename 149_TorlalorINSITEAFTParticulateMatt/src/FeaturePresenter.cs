using System;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.AFTParticulateMatterSensorRegenII
{
    /// <summary>
    /// Presenter of the feature page: fills the view, checks that the ECM supports the
    /// regeneration and that its preconditions hold, asks the user to confirm and starts it
    /// through the model, and shows the status and the monitored value the model reports.
    /// </summary>
    public class FeaturePresenter : IFeaturePresenter
    {
        #region Fields

        /// <summary>
        /// The monitored parameters, by their row in the view's monitor grid.
        /// </summary>
        private static readonly string[] MonitorParameters = { PId.ECM_IdleWarmupTime2Int };

        private IFeatureView featureView;
        private IFeatureModel featureModel;
        private IErrorDisplay errorDisplay;
        private ILocalizedStringProvider localizedStrings;

        /// <summary>
        /// False when the ECM does not support the regeneration: it then cannot be started.
        /// </summary>
        private bool featureEnabled;

        #endregion

        #region Constructors

        public FeaturePresenter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FeaturePresenter"/> class, wired to the
        /// view's events.
        /// </summary>
        public FeaturePresenter(IFeatureView featureView)
        {
            this.featureView = featureView;
            this.featureView.OnInit += View_OnInit;
            this.featureView.SetModel += SetModel;
            this.featureView.OnLoadUIPage += LoadUIPage;
            this.featureView.OnUnload += Unload;
        }

        #endregion

        #region IFeaturePresenter Members

        /// <summary>
        /// Keeps the error display and reads the feature's texts from its resource table.
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            errorDisplay = errorDisplayValue as IErrorDisplay;
            localizedStrings = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            localizedStrings.StringTable = FeatureResources.ResourceManager;
        }

        /// <summary>
        /// Fills the page: its texts, the monitored values with their names and units, and the
        /// status. A regeneration the ECM does not support cannot be started.
        /// </summary>
        public void LoadUIPage()
        {
            featureView.SetTitle(GetText(MessageID.Title));
            featureView.SetSubtitle(GetText(MessageID.Subtitle));
            featureView.SetButtonText(GetText(MessageID.HelpButtonText));
            featureView.SetInstructionText(GetText(MessageID.Instructions));
            for (int row = 0; row < MonitorParameters.Length; row++)
            {
                ParameterDisplayInfo info = featureModel.GetParameterDisplayInfo(MonitorParameters[row]);
                featureView.UpdateMonitorGrid(row, info.DisplayName ?? MonitorParameters[row], info.DisplayUnits ?? string.Empty);
            }
            featureView.UpdateMonitorGridParameterValue(0, featureModel.UpdatedParameterValue());

            featureEnabled = featureModel.isFeatureEnable();
            if (!featureEnabled)
            {
                featureView.UpdateStatusArea(MessageID.NotSupportedInCurrentModule);
                featureView.DisableUI();
                return;
            }
            featureView.UpdateStatusArea(ToMessage(featureModel.CheckPreCondition()));
            featureView.SetStartButtonState(true);
        }

        /// <summary>
        /// Sets the model and listens to it; a null model is ignored.
        /// </summary>
        public void SetModel(IFeatureModel featureModel)
        {
            if (featureModel != null)
            {
                this.featureModel = featureModel;
                this.featureModel.FeatureStatusUpdated += Model_FeatureStatusUpdated;
                this.featureModel.MonitorUpdated += Model_MonitorUpdated;
                this.featureModel.ErrorOccurred += Model_ErrorOccurred;
                this.featureModel.ErrorOccurredInOperation += Model_ErrorOccurredInOperation;
            }
        }

        /// <summary>
        /// Stops listening to the view and the model.
        /// </summary>
        public void Unload()
        {
            if (featureModel != null)
            {
                featureModel.FeatureStatusUpdated -= Model_FeatureStatusUpdated;
                featureModel.MonitorUpdated -= Model_MonitorUpdated;
                featureModel.ErrorOccurred -= Model_ErrorOccurred;
                featureModel.ErrorOccurredInOperation -= Model_ErrorOccurredInOperation;
            }
            featureView.OnInit -= View_OnInit;
            featureView.SetModel -= SetModel;
            featureView.OnLoadUIPage -= LoadUIPage;
            featureView.OnUnload -= Unload;
        }

        /// <summary>
        /// Checks the preconditions again: one the ECM reports (or a status that cannot be read)
        /// refuses the start and is shown. Else, once the user confirms, the model starts the
        /// regeneration; Start stays off while it runs.
        /// </summary>
        public void StartFeature()
        {
            featureView.SetStartButtonState(false);
            FeatureStatus status = featureModel.CheckPreCondition();
            featureView.UpdateStatusArea(ToMessage(status));
            if (status == FeatureStatus.Inactive || status == FeatureStatus.TestPass || status == FeatureStatus.TestFail)
            {
                if (featureView.DisplayConfirmation() == DialogResult.Yes.ToString())
                {
                    featureModel.StartFeature();
                }
            }
            featureView.SetStartButtonState(featureModel.CurrentFeatureState != FeatureState.Running);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The message of a status: MessageID and FeatureStatus share their names, not their
        /// numbers.
        /// </summary>
        private static MessageID ToMessage(FeatureStatus status)
        {
            return (MessageID)Enum.Parse(typeof(MessageID), status.ToString());
        }

        private string GetText(MessageID id)
        {
            return GetText(id.ToString());
        }

        private string GetText(string id)
        {
            return localizedStrings == null ? id : localizedStrings.GetLocalizedString(id);
        }

        private void ShowError(Enum error)
        {
            if (errorDisplay != null)
            {
                errorDisplay.Show(string.Format(GetText(error.ToString()), Convert.ToInt32(error)), GetText(MessageID.Title));
            }
        }

        #endregion

        #region Event Handlers

        private void View_OnInit(string regKeyPath, IErrorDisplay errorDisplayValue, object kernel)
        {
            Init(regKeyPath, errorDisplayValue, kernel);
        }

        /// <summary>
        /// Shows the status; once the regeneration has ended Start is on again, and a completed
        /// one asks the user to turn the key off and on.
        /// </summary>
        private void Model_FeatureStatusUpdated(object sender, FeatureStatusUpdatedEventArgs e)
        {
            featureView.UpdateStatusArea(ToMessage(e.Status));
            if (e.Status == FeatureStatus.TestPass)
            {
                featureModel.showKeyOnOffMessage();
            }
            if (featureEnabled && featureModel.CurrentFeatureState != FeatureState.Running)
            {
                featureView.SetStartButtonState(true);
            }
        }

        private void Model_MonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            int row = Array.IndexOf(MonitorParameters, e.ParameterId);
            if (row >= 0)
            {
                featureView.UpdateMonitorGridParameterValue(row, e.Value);
            }
        }

        private void Model_ErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            ShowError(e.Error);
        }

        private void Model_ErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            ShowError(e.Error);
        }

        #endregion
    }
}
