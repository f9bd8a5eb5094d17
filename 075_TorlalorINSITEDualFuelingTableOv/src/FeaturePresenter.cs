using System;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.DualFuelingTableOverride
{
    /// <summary>
    /// Presenter of the feature's page: fills the view with its texts and instructions, shows the
    /// feature type and the override's status the ECM reports in the status area, starts and stops
    /// the override through the model and shows the model's errors.
    /// </summary>
    public class FeaturePresenter : IFeaturePresenter
    {
        private readonly IFeatureView featureView;
        private IFeatureModel featureModel;
        private ILocalizedStringProvider localizedStrings;
        private IErrorDisplay errorDisplay;

        /// <summary>
        /// Initializes a new instance of the <see cref="FeaturePresenter"/> class, wired to the
        /// view's events.
        /// </summary>
        /// <param name="featureView">The feature view.</param>
        public FeaturePresenter(IFeatureView featureView)
        {
            this.featureView = featureView;
            this.featureView.OnInit += View_OnInit;
            this.featureView.SetModel += SetModel;
            this.featureView.OnLoadUIPage += LoadUIPage;
            this.featureView.OnStartFeature += StartFeature;
            this.featureView.OnStopFeature += StopFeature;
            this.featureView.OnUnload += Unload;
        }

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
        /// Fills the page: texts, instructions and the status area; Start is offered.
        /// </summary>
        public void LoadUIPage()
        {
            featureView.SetTitle(GetText("Title"));
            featureView.SetSubtitle(GetText("Subtitle"));
            featureView.SetButtonText(GetText("HelpButton"), GetText("StartButton"));
            featureView.SetGroupBoxHeader(GetText("InstructionsHeader"), GetText("StatusHeader"), GetText("OverrideHeader"));
            featureView.SetInstructions(GetText("Instructions"));
            featureView.SetButtonState(FeatureButton.Start);
            ShowStatus(null);
        }

        /// <summary>
        /// Stops listening to the model and the view.
        /// </summary>
        public void Unload()
        {
            if (featureModel != null)
            {
                featureModel.FeatureStatusUpdated -= Model_FeatureStatusUpdated;
                featureModel.FeatureStopped -= Model_FeatureStopped;
                featureModel.ErrorOccurred -= Model_ErrorOccurred;
                featureModel.ErrorOccurredInOperation -= Model_ErrorOccurredInOperation;
            }
            featureView.OnInit -= View_OnInit;
            featureView.SetModel -= SetModel;
            featureView.OnLoadUIPage -= LoadUIPage;
            featureView.OnStartFeature -= StartFeature;
            featureView.OnStopFeature -= StopFeature;
            featureView.OnUnload -= Unload;
        }

        /// <summary>
        /// Starts the override: once it runs, the button stops it; a start the ECM's state refuses
        /// is told in the status area, and a feature that cannot be run at all is disabled.
        /// </summary>
        public void StartFeature()
        {
            FeatureState state = featureModel.StartFeature();
            if (state == FeatureState.Running)
            {
                featureView.SetButtonState(FeatureButton.Stop);
                featureView.SetButtonText(GetText("StopButton"));
            }
            else if (state == FeatureState.Failed)
            {
                featureView.DisableUI();
            }
            ShowStatus(state == FeatureState.Precondition ? GetText("PreconditionNotMet") : null);
        }

        /// <summary>
        /// Stops the override; the button starts it again.
        /// </summary>
        public void StopFeature()
        {
            if (featureModel.StopFeature() == FeatureState.Failed)
            {
                featureView.DisableUI();
            }
            ShowStarted();
        }

        /// <summary>
        /// Sets the model and listens to it; a null model is ignored.
        /// </summary>
        private void SetModel(IFeatureModel model)
        {
            if (model != null)
            {
                featureModel = model;
                featureModel.FeatureStatusUpdated += Model_FeatureStatusUpdated;
                featureModel.FeatureStopped += Model_FeatureStopped;
                featureModel.ErrorOccurred += Model_ErrorOccurred;
                featureModel.ErrorOccurredInOperation += Model_ErrorOccurredInOperation;
            }
        }

        /// <summary>
        /// The button starts the override again and the status area shows what the ECM reports.
        /// </summary>
        private void ShowStarted()
        {
            featureView.SetButtonState(FeatureButton.Start);
            featureView.SetButtonText(GetText("StartButton"));
            ShowStatus(null);
        }

        /// <summary>
        /// The status area: the feature type and the override's status as the ECM gives them, then
        /// the message, if any.
        /// </summary>
        private void ShowStatus(string message)
        {
            string status = Line(FeatureTokens.FeatureType) + Environment.NewLine + Line(FeatureTokens.Status);
            featureView.UpdateStatusArea(message == null ? status : status + Environment.NewLine + message);
        }

        private string Line(string token)
        {
            return featureModel.GetParameterDisplayInfo(token).DisplayName + ": " + featureModel.GetDisplayValue(token);
        }

        private string GetText(string id)
        {
            return localizedStrings == null ? id : localizedStrings.GetLocalizedString(id);
        }

        private void ShowError(Enum error)
        {
            if (errorDisplay != null)
            {
                errorDisplay.Show(string.Format(GetText(error.ToString()), Convert.ToInt32(error)), GetText("Title"));
            }
        }

        private void View_OnInit(string regKeyPath, IErrorDisplay errorDisplayValue, object kernel)
        {
            Init(regKeyPath, errorDisplayValue, kernel);
        }

        /// <summary>
        /// A status that ends the override is shown once the model has stopped it.
        /// </summary>
        private void Model_FeatureStatusUpdated(object sender, FeatureStatusUpdatedEventArgs e)
        {
            if (e.Status == FeatureStatus.Active)
            {
                ShowStatus(null);
            }
        }

        private void Model_FeatureStopped(object sender, EventArgs e)
        {
            ShowStarted();
        }

        private void Model_ErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            ShowError(e.Error);
        }

        private void Model_ErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            ShowError(e.Error);
        }
    }
}
