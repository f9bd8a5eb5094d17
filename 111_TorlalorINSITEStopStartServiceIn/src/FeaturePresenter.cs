using System;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.StopStartServiceInhibit
{
    /// <summary>
    /// Presenter of the feature's page: fills the view with its texts and instructions, shows the
    /// inhibit's status the ECM reports in the monitor grid, starts and stops the inhibit through
    /// the model and shows the model's errors.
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
        /// Fills the page: texts, instructions and the monitor grid with the status; Start is
        /// offered.
        /// </summary>
        public void LoadUIPage()
        {
            featureView.SetTitle(GetText("Title"));
            featureView.SetSubtitle(GetText("Subtitle"));
            featureView.SetButtonText(GetText("HelpButton"), GetText("StartButton"));
            featureView.SetGroupBoxHeader(GetText("InstructionsHeader"), GetText("FeatureHeader"), GetText("MonitorsHeader"));
            featureView.SetInstructions(GetText("Instructions"));
            featureView.SetUpGridView();
            featureView.UpdateMonitorGrid(FeatureTokens.StatusRow, featureModel.GetParameterDisplayInfo(FeatureTokens.Status).DisplayName);
            ShowState(featureModel.UpdatedParameterValue());
        }

        /// <summary>
        /// Stops listening to the model and the view.
        /// </summary>
        public void Unload()
        {
            if (featureModel != null)
            {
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
        /// Starts the inhibit; the page waits for the ECM's answer.
        /// </summary>
        public void StartFeature()
        {
            featureView.DisableUI();
            featureModel.StartFeature();
            ShowState(featureModel.UpdatedParameterValue());
        }

        /// <summary>
        /// Stops the inhibit; the page waits for the ECM's answer.
        /// </summary>
        public void StopFeature()
        {
            featureView.DisableUI();
            featureModel.StopFeature();
            ShowState(featureModel.UpdatedParameterValue());
        }

        /// <summary>
        /// Sets the model and listens to it; a null model is ignored.
        /// </summary>
        public void SetModel(IFeatureModel model)
        {
            if (model != null)
            {
                featureModel = model;
                featureModel.MonitorUpdated += Model_MonitorUpdated;
                featureModel.ErrorOccurred += Model_ErrorOccurred;
                featureModel.ErrorOccurredInOperation += Model_ErrorOccurredInOperation;
            }
        }

        /// <summary>
        /// The button stops a running inhibit, else starts it; the grid shows the status the ECM
        /// reports (the status given).
        /// </summary>
        private void ShowState(string status)
        {
            bool running = featureModel.CurrentFeatureState == FeatureState.Running;
            featureView.SetButtonState = running ? FeatureButtonState.Stop : FeatureButtonState.Start;
            featureView.SetStartStopButtonText = GetText(running ? "StopButton" : "StartButton");
            featureView.UpdateMonitorGridParameterValue(FeatureTokens.StatusRow, status);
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
        /// A changed status goes to the grid; one that ended the inhibit offers Start again.
        /// </summary>
        private void Model_MonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            ShowState(e.Value);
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
