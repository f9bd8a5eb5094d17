using System;
using System.Globalization;
using ECMSERVICESAPILib;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.ASCRCatalystColdSoakOverride
{
    /// <summary>
    /// Joins the page and the feature's logic: fills the page from the ECM when it loads, starts
    /// and stops the feature with the page's Start/Stop button, and shows the status, the monitors
    /// and the errors the model reports.
    /// </summary>
    public class ASCRCatalystColdSoakOverridePresenter : IASCRCatalystColdSoakOverridePresenter
    {
        private readonly IASCRCatalystColdSoakOverrideView view;
        private IASCRCatalystColdSoakOverrideModel model;
        private ILocalizedStringProvider strings;
        private IErrorDisplay errorDisplay;
        private FeatureState state = FeatureState.Precondition;

        /// <summary>
        /// The presenter of the page; it listens to the page's events.
        /// </summary>
        public ASCRCatalystColdSoakOverridePresenter(IASCRCatalystColdSoakOverrideView featureView)
        {
            this.view = featureView;
            this.view.SetModel += this.SetModel;
            this.view.OnInit += this.Init;
            this.view.OnLoadUIPage += this.LoadUIPage;
            this.view.OnUnload += this.Unload;
            this.view.OnStartFeature += this.StartFeature;
            this.view.OnStopFeature += this.StopFeature;
        }

        /// <summary>
        /// Keeps the model and listens to it.
        /// </summary>
        public void SetModel(IASCRCatalystColdSoakOverrideModel featureModel)
        {
            this.model = featureModel;
            this.model.FeatureStatusUpdated += this.OnFeatureStatusUpdated;
            this.model.ErrorOccurred += this.OnErrorOccurred;
            this.model.ErrorOccurredInOperation += this.OnErrorOccurredInOperation;
            this.model.MonitorUpdated += this.OnMonitorUpdated;
            this.model.FeatureStopped += this.OnFeatureStopped;
        }

        /// <summary>
        /// Keeps the error display and reads the texts from the feature's resources.
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            this.errorDisplay = (IErrorDisplay)errorDisplayValue;
            this.strings = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            this.strings.StringTable = ASCRCatalystColdSoakOverrideResources.ResourceManager;
        }

        /// <summary>
        /// Shows the texts, the monitors with the values the ECM holds and the status it reports.
        /// A connection that reaches no ECM (an image, none) has no feature to run: the page is
        /// disabled and the status area says so.
        /// </summary>
        public void LoadUIPage()
        {
            this.view.SetTitle(this.Text("Title"));
            this.view.SetSubtitle(this.Text("Subtitle"));
            this.view.SetGroupBoxHeader(this.Text("InstructionsHeader"), this.Text("StatusHeader"), this.Text("MonitorsHeader"), this.Text("ShowButton"));
            this.view.SetInstructions(this.Text("Instructions"));
            this.view.SetButtonText(this.Text("HelpButton"), this.Text("StartButton"));
            this.view.SetButtonState(FeatureButton.Start);
            if (!this.model.IsSimulatorConnection() && this.model.ConnectionType() != ConnectionTypesEnum.CT_Physical)
            {
                this.view.DisableUI();
                this.view.UpdateStatusArea(this.Text("NotAvailableOnConnection"));
                return;
            }

            this.view.SetUpMonitorGrid(this.Text("ParameterHeader"), this.Text("ValueHeader"), this.Text("UnitHeader"));
            string[] monitors = ASCRCatalystColdSoakOverrideConstants.MonitorTokens;
            for (int index = 0; index < monitors.Length; index++)
            {
                ParameterDisplayInfo info = this.model.GetParameterDisplayInfo(monitors[index]);
                this.view.UpdateMonitorGrid(ASCRCatalystColdSoakOverrideConstants.FirstMonitorRow + index, info.DisplayName, info.Unit);
                this.view.UpdateMonitorGridParameterValue(ASCRCatalystColdSoakOverrideConstants.FirstMonitorRow + index, this.model.GetDisplayValue(monitors[index]));
            }

            int status;
            string value = this.model.GetDisplayValue(ASCRCatalystColdSoakOverrideConstants.StatusToken);
            bool read = int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out status);
            this.view.UpdateStatusArea(this.StatusText(read && Enum.IsDefined(typeof(FeatureStatus), status) ? (FeatureStatus)status : FeatureStatus.Unknown));
        }

        /// <summary>
        /// Starts the feature; while it runs the button stops it. A running feature is not
        /// started again.
        /// </summary>
        public void StartFeature()
        {
            if (this.state == FeatureState.Running)
            {
                return;
            }

            this.state = this.model.StartFeature();
            if (this.state == FeatureState.Running)
            {
                this.view.SetButtonState(FeatureButton.Stop);
                this.view.SetButtonText(this.Text("StopButton"));
            }
        }

        public void StopFeature()
        {
            if (this.state == FeatureState.Running)
            {
                this.state = this.model.StopFeature();
            }
        }

        /// <summary>
        /// The page closes: a running feature is stopped, its thread ends and the model is no
        /// longer listened to.
        /// </summary>
        public void Unload()
        {
            if (this.model == null)
            {
                return;
            }

            this.StopFeature();
            this.model.AbortSimulatorThread();
            this.model.FeatureStatusUpdated -= this.OnFeatureStatusUpdated;
            this.model.ErrorOccurred -= this.OnErrorOccurred;
            this.model.ErrorOccurredInOperation -= this.OnErrorOccurredInOperation;
            this.model.MonitorUpdated -= this.OnMonitorUpdated;
            this.model.FeatureStopped -= this.OnFeatureStopped;
            this.model = null;
        }

        private string Text(string name)
        {
            return this.strings.GetLocalizedString(name);
        }

        /// <summary>
        /// The text of a status, by its name; a status the feature does not name shows "-".
        /// </summary>
        private string StatusText(FeatureStatus status)
        {
            return status == FeatureStatus.Unknown ? ASCRCatalystColdSoakOverrideConstants.NotAvailable : this.Text(status.ToString());
        }

        private void OnFeatureStatusUpdated(object sender, FeatureStatusUpdatedEventArgs e)
        {
            this.view.UpdateStatusArea(this.StatusText(e.Status));
        }

        private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            int index = Array.IndexOf(ASCRCatalystColdSoakOverrideConstants.MonitorTokens, e.ParameterId);
            if (index >= 0)
            {
                this.view.UpdateMonitorGridParameterValue(ASCRCatalystColdSoakOverrideConstants.FirstMonitorRow + index, e.Value);
            }
        }

        /// <summary>
        /// The feature ended (stopped, or ended by the ECM): the button starts it again.
        /// </summary>
        private void OnFeatureStopped(object sender, EventArgs e)
        {
            this.state = FeatureState.Stopped;
            this.view.SetButtonState(FeatureButton.Start);
            this.view.SetButtonText(this.Text("StartButton"));
        }

        /// <summary>
        /// A read that failed: its code goes to the error display.
        /// </summary>
        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            this.errorDisplay.ShowError(e.Error);
        }

        /// <summary>
        /// A start or stop the ECM did not take: its code goes to the error display.
        /// </summary>
        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            this.errorDisplay.ShowError(e.Error);
        }
    }
}
