using System;
using ECMSERVICESAPILib;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.AFTSCRMaintenance2
{
    /// <summary>
    /// Presenter for this feature page: fills the view, enables the reset for a chosen component,
    /// runs the reset through the model and shows the status the ECM reports.
    /// </summary>
    public class FeaturesPresenter : IFeaturesPresenter
    {
        #region Fields
        private IFeaturesView featureView;
        private IFeaturesModel featureModel;
        private ILocalizedStringProvider localizedStrings;
        private IErrorDisplay errorDisplay;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="FeaturesPresenter"/> class.
        /// </summary>
        public FeaturesPresenter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FeaturesPresenter"/> class, wired to the
        /// view's events.
        /// </summary>
        /// <param name="featureView">The feature view.</param>
        public FeaturesPresenter(IFeaturesView featureView)
        {
            this.featureView = featureView;
            this.featureView.SetModel += View_SetModel;
            this.featureView.OnInit += View_OnInit;
            this.featureView.OnLoadUIPage += View_OnLoadUIPage;
            this.featureView.OnUnload += View_OnUnload;
            this.featureView.OnSetResetButtonStateChange += View_OnSetResetButtonStateChange;
            this.featureView.OnResetButtonClicked += View_OnResetButtonClicked;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the model and listens to its errors; a null model is ignored.
        /// </summary>
        /// <param name="featureModel">The feature model.</param>
        public void SetModel(IFeaturesModel featureModel)
        {
            if (featureModel != null)
            {
                this.featureModel = featureModel;
                this.featureModel.ErrorOccurred -= FeatureModel_ErrorOccurred;
                this.featureModel.ErrorOccurred += FeatureModel_ErrorOccurred;
                this.featureModel.ErrorOccurredInOperation -= FeatureModel_ErrorOccurredInOperation;
                this.featureModel.ErrorOccurredInOperation += FeatureModel_ErrorOccurredInOperation;
            }
        }

        /// <summary>
        /// Keeps the error display and reads the feature's texts from its resource table.
        /// </summary>
        /// <param name="regKeyPath">The registry key path.</param>
        /// <param name="errorDisplayValue">The error display.</param>
        /// <param name="kernel">The kernel.</param>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            errorDisplay = (IErrorDisplay)errorDisplayValue;
            localizedStrings = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            localizedStrings.StringTable = FeaturesResources.ResourceManager;
        }

        /// <summary>
        /// Fills the page, and shows the status the ECM reports. The reset stays disabled until a
        /// component is chosen, and on a connection that reaches no ECM (an image, none).
        /// </summary>
        public void LoadUIPage()
        {
            featureView.SetTitle(GetText("Title"));
            featureView.SetSubtitle(GetText("Subtitle"));
            featureView.SetResetOptionsText(GetText("ResetOptions"));
            featureView.SetResetButtonText(GetText("ResetButton"));
            featureView.SetHelpButtonText(GetText("HelpButton"));
            featureView.SetStatusText(GetText("Status"));
            featureView.AddComboBoxItems();
            featureView.SetButtonState(false);
            if (!IsConnectedToECM())
            {
                featureView.UpdateStatusArea(GetText("NotAvailableOnConnection"));
                return;
            }
            featureView.UpdateStatusArea(GetStatusText(featureModel.CheckStatus()));
        }

        /// <summary>
        /// The reset is enabled once a component is chosen, on a connection to an ECM.
        /// </summary>
        public void ResetButtonChangedEvent()
        {
            featureView.SetButtonState(GetReplacementType(featureView.GetComboBoxSelection()) != ReplacementType.None && IsConnectedToECM());
        }

        /// <summary>
        /// Stops listening to the view and the model.
        /// </summary>
        public void Unload()
        {
            if (featureModel != null)
            {
                featureModel.ErrorOccurred -= FeatureModel_ErrorOccurred;
                featureModel.ErrorOccurredInOperation -= FeatureModel_ErrorOccurredInOperation;
            }
            featureView.SetModel -= View_SetModel;
            featureView.OnInit -= View_OnInit;
            featureView.OnLoadUIPage -= View_OnLoadUIPage;
            featureView.OnUnload -= View_OnUnload;
            featureView.OnSetResetButtonStateChange -= View_OnSetResetButtonStateChange;
            featureView.OnResetButtonClicked -= View_OnResetButtonClicked;
        }

        /// <summary>
        /// Runs the reset of the chosen component; once the ECM has accepted it, shows the status
        /// it reports and, for a completed replacement, the key-off message.
        /// </summary>
        private void PerformReset()
        {
            ReplacementType type = GetReplacementType(featureView.GetComboBoxSelection());
            if (type == ReplacementType.None)
            {
                return;
            }
            featureView.SetButtonState(false);
            featureView.UpdateStatusArea(GetText("ResetInProgress"));
            int response = featureModel.PerformReset(type);
            if (response == FeaturesConstants.PositiveResponse)
            {
                FeatureStatus status = featureModel.CheckStatus();
                featureView.UpdateStatusArea(GetStatusText(status));
                if (IsReplacementComplete(status))
                {
                    featureView.ShowKeyOffMessage();
                }
            }
            else
            {
                featureView.UpdateStatusArea(GetText("ResetFailed"));
            }
            ResetButtonChangedEvent();
        }

        private static bool IsReplacementComplete(FeatureStatus status)
        {
            switch (status)
            {
                case FeatureStatus.AFTIntakeNOxSensorReplacementComplete:
                case FeatureStatus.AFTDosingUnitReplacementComplete:
                case FeatureStatus.SCRCatalystReplacementComplete:
                case FeatureStatus.AFTOutletNOxSensorReplacementComplete:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The component of a combo box text (the texts AddComboBoxItems shows); None for any
        /// other text.
        /// </summary>
        private ReplacementType GetReplacementType(string replacementOption)
        {
            foreach (ReplacementType type in Enum.GetValues(typeof(ReplacementType)))
            {
                if (type != ReplacementType.None && replacementOption == GetText(type.ToString()))
                {
                    return type;
                }
            }
            return ReplacementType.None;
        }

        /// <summary>
        /// The text of a status; a number no status names shows as an unknown status.
        /// </summary>
        private string GetStatusText(FeatureStatus status)
        {
            if (Enum.IsDefined(typeof(FeatureStatus), status))
            {
                return GetText(status.ToString());
            }
            return string.Format(GetText("UnknownStatus"), (int)status);
        }

        private bool IsConnectedToECM()
        {
            ConnectionTypesEnum connectionType = featureModel.ConnectionType;
            return connectionType != ConnectionTypesEnum.CT_NoConnection && connectionType != ConnectionTypesEnum.CT_Image
                && connectionType != ConnectionTypesEnum.CT_Image_Print;
        }

        private string GetText(string id)
        {
            return localizedStrings.GetLocalizedString(id);
        }
        #endregion

        #region Event Handlers
        private void View_SetModel(object sender, ModelArgs e)
        {
            SetModel(e.Model);
        }

        private void View_OnInit(object sender, InitArgs e)
        {
            Init(e.RegKeyPath, e.ErrorDisplay, e.Kernel);
        }

        private void View_OnLoadUIPage(object sender, EventArgs e)
        {
            LoadUIPage();
        }

        private void View_OnUnload(object sender, EventArgs e)
        {
            Unload();
        }

        private void View_OnSetResetButtonStateChange(object sender, EventArgs e)
        {
            ResetButtonChangedEvent();
        }

        private void View_OnResetButtonClicked(object sender, EventArgs e)
        {
            PerformReset();
        }

        /// <summary>
        /// Shows the model's error in the error display.
        /// </summary>
        private void FeatureModel_ErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            errorDisplay.Show(string.Format(GetText(e.Error.ToString()), (int)e.Error), GetText("Title"));
        }

        /// <summary>
        /// An operation that could not be run is written to the log; the status area tells the
        /// user.
        /// </summary>
        private void FeatureModel_ErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            Logger.Log(MessageType.Error, GetType().Name + ": " + e.Error);
        }
        #endregion
    }
}
