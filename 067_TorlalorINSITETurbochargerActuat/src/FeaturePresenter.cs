using System;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Reflasher;

namespace Torlalor.INSITE.TurbochargerActuatorCompatibility
{
    /// <summary>
    /// Presenter of the feature's page: fills the view with its texts, the monitored parameters
    /// and the calibration list, tells the user when the ECM blocks the actuator's rotation and
    /// shows the model's monitor values and errors.
    /// </summary>
    public class FeaturePresenter : ITurbochargerActuatorCompatibilityPresenter
    {
        private readonly ITurbochargerActuatorCompatibilityView featureView;
        private ITurbochargerActuatorCompatibilityModel featureModel;
        private ILocalizedStringProvider localizedStrings;
        private IErrorDisplay errorDisplay;
        private IECUInformationProvider ecuInformationProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="FeaturePresenter"/> class, wired to the
        /// view's events.
        /// </summary>
        /// <param name="featureView">The feature view.</param>
        public FeaturePresenter(ITurbochargerActuatorCompatibilityView featureView)
        {
            this.featureView = featureView;
            this.featureView.OnInit += View_OnInit;
            this.featureView.SetModel += SetModel;
            this.featureView.OnUnload += Unload;
        }

        /// <summary>
        /// Keeps the error display and reads the feature's texts from its resource table.
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            errorDisplay = (IErrorDisplay)errorDisplayValue;
            localizedStrings = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            localizedStrings.StringTable = FeatureResources.ResourceManager;
        }

        /// <summary>
        /// Fills the page: texts, the monitored parameters' names, the calibration list; tells the
        /// user when the ECM blocks the actuator's rotation, then starts the monitors.
        /// </summary>
        public void LoadUIPage()
        {
            featureView.SetTitle(GetText("Title"));
            featureView.SetSubtitle(GetText("Subtitle"));
            featureView.SetButtonText(GetText("HelpButton"));
            featureView.SetGroupBoxHeader(GetText("MonitorHeader"), GetText("CalibrationListHeader"));
            for (int row = 0; row < FeatureTokens.MonitorParameters.Length; row++)
            {
                featureView.UpdateMonitorGrid(row, featureModel.GetParameterDisplayInfo(FeatureTokens.MonitorParameters[row]));
            }

            int calibrationRow = 0;
            foreach (CalibrationListParameterInfo info in featureModel.ReadCalibrationListParameter())
            {
                featureView.UpdateCalibrationListGrid(calibrationRow, info.DisplayName);
                featureView.UpdateCalibrationListGridParameterValue(calibrationRow, info.Value);
                calibrationRow++;
            }

            if (featureModel.TCARotationBlocked)
            {
                featureView.ShowMessageBox(GetText("TCARotationBlocked"));
            }
            featureModel.StartMonitoring();
        }

        /// <summary>
        /// Sets the model and listens to its monitor values and errors; a null model is ignored.
        /// </summary>
        public void SetModel(ITurbochargerActuatorCompatibilityModel featureModel)
        {
            if (featureModel != null)
            {
                this.featureModel = featureModel;
                this.featureModel.MonitorUpdated += FeatureModel_MonitorUpdated;
                this.featureModel.ErrorOccurred += FeatureModel_ErrorOccurred;
            }
        }

        public void InitializeECUInformationProvider(IECUInformationProvider ecuInfoProvider)
        {
            ecuInformationProvider = ecuInfoProvider;
        }

        /// <summary>
        /// Stops listening to the model and the view, and lets the view go.
        /// </summary>
        public void Unload()
        {
            if (featureModel != null)
            {
                featureModel.MonitorUpdated -= FeatureModel_MonitorUpdated;
                featureModel.ErrorOccurred -= FeatureModel_ErrorOccurred;
            }
            featureView.OnInit -= View_OnInit;
            featureView.SetModel -= SetModel;
            featureView.OnUnload -= Unload;
            featureView.UIUnload();
        }

        private string GetText(string id)
        {
            return localizedStrings.GetLocalizedString(id);
        }

        private void View_OnInit(string regKeyPath, IErrorDisplay errorDisplayValue, object kernel)
        {
            Init(regKeyPath, errorDisplayValue, kernel);
        }

        /// <summary>
        /// A monitored value goes to its row of the monitor grid.
        /// </summary>
        private void FeatureModel_MonitorUpdated(object sender, DisplayUpdatedEventArgs e)
        {
            featureView.UpdateMonitorGridParameterValue(Array.IndexOf(FeatureTokens.MonitorParameters, e.ParameterId), e.Value);
        }

        /// <summary>
        /// Shows the model's error in the error display.
        /// </summary>
        private void FeatureModel_ErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            errorDisplay.Show(string.Format(GetText(e.Error.ToString()), (int)e.Error), GetText("Title"));
        }
    }
}
