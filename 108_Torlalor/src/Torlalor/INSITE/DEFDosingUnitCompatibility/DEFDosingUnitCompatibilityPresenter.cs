using System;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Reflasher;

namespace Torlalor.INSITE.DEFDosingUnitCompatibility
{
    /// <summary>
    /// Presenter of the feature's page: fills the view with its texts and the rows' names; "Get
    /// Data" reads the dosing unit's information, the device's part and serial numbers and the
    /// calibration list from the model and shows them, and a value the ECM does not give once in
    /// the error display.
    /// </summary>
    public class DEFDosingUnitCompatibilityPresenter : IDEFDosingUnitCompatibilityPresenter
    {
        private const string ValueColumnToken = "BLANK_COL1";
        private const string DeviceValueToken = "HWPartValue";

        private readonly IDEFDosingUnitCompatibilityView featureView;
        private IDEFDosingUnitCompatibilityModel featureModel;
        private ILocalizedStringProvider localizedStrings;
        private IErrorDisplay errorDisplay;
        private IECUInformationProvider ecuInformationProvider;

        /// <summary>
        /// Whether this read has shown its error already.
        /// </summary>
        private bool errorShown;

        /// <summary>
        /// Constructor, wired to the view's events.
        /// </summary>
        /// <param name="featureView">The feature view</param>
        public DEFDosingUnitCompatibilityPresenter(IDEFDosingUnitCompatibilityView featureView)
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
            errorDisplay = (IErrorDisplay)errorDisplayValue;
            localizedStrings = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            localizedStrings.StringTable = DEFDosingUnitCompatibilityResources.ResourceManager;
        }

        /// <summary>
        /// Fills the page: texts, the grids' headers and the rows' names; the values come with Get
        /// Data.
        /// </summary>
        public void LoadUIPage()
        {
            featureView.SetTitle(GetText("Title"));
            featureView.SetSubtitle(GetText("Subtitle"));
            featureView.SetHelpButtonText(GetText("HelpButton"));
            featureView.SetGetDataText(GetText("GetData"));
            featureView.SetDEFInforGrid(GetText("DosingUnitInfo"));
            featureView.SetDEFCalInfoGrid(GetText("CalibrationInfo"));
            featureView.SetUpGridHeader();
            featureView.SetDEFInforGridRowCount(featureModel.SupportedDosingUnitParamList.Count + featureModel.SupportedDeviceParamList.Count + 1);
            featureView.PopulateDosingUnitGrid(0, GetText("ParameterHeader"), GetText("ValueHeader"));
            foreach (int row in featureModel.SupportedDosingUnitParamList)
            {
                featureView.PopulateDosingUnitGrid(row, GetText(((GridRowIndex)row).ToString()), string.Empty);
            }
            foreach (int row in featureModel.SupportedDeviceParamList)
            {
                featureView.PopulateDeviceParameter(row, GetText(((GridRowIndex)row).ToString()));
            }
            featureView.SetDEFCalInfoGridRowCount(1);
            featureView.PopulateDEFCalibrationInfoGrid(0, GetText("AppIdHeader"), GetText("CertLevelHeader"));
        }

        /// <summary>
        /// Sets the model and listens to its errors; a null model is ignored.
        /// </summary>
        public void SetModel(IDEFDosingUnitCompatibilityModel featureModel)
        {
            if (featureModel != null)
            {
                this.featureModel = featureModel;
                this.featureModel.ErrorOccurred += FeatureModel_ErrorOccurred;
            }
        }

        /// <summary>
        /// Stops listening to the model and the view.
        /// </summary>
        public void Unload()
        {
            if (featureModel != null)
            {
                featureModel.ErrorOccurred -= FeatureModel_ErrorOccurred;
            }
            featureView.OnInit -= View_OnInit;
            featureView.SetModel -= SetModel;
            featureView.OnLoadUIPage -= LoadUIPage;
            featureView.OnUnload -= Unload;
        }

        public void InitializeECUInformationProvider(IECUInformationProvider ecuInfoProvider)
        {
            ecuInformationProvider = ecuInfoProvider;
        }

        /// <summary>
        /// Reads the dosing unit's information, the device's numbers and the calibration list and
        /// shows them; the progress bar closes when the read ends, failed or not.
        /// </summary>
        public void GetDataButtonClicked()
        {
            featureView.DisableGetDataButton();
            errorShown = false;
            try
            {
                foreach (int row in featureModel.SupportedDosingUnitParamList)
                {
                    featureModel.SetParamRow(row);
                    featureView.PopulateDosingUnitGrid(row, GetText(((GridRowIndex)row).ToString()), featureModel.GetParameterDisplayInfo(ValueColumnToken).DisplayName);
                }
                GetECUInfo();
                int calibrationRow = 1;
                ICollection<DEFDosingUnitCompatibilityLogParam> calibrationList = featureModel.InternalReadExternalDeviceLogArray();
                featureView.SetDEFCalInfoGridRowCount(calibrationList.Count + 1);
                foreach (DEFDosingUnitCompatibilityLogParam entry in calibrationList)
                {
                    featureView.PopulateDEFCalibrationInfoGrid(calibrationRow++, entry.AllowAppIdentification, entry.AllowCertiLevel);
                }
            }
            finally
            {
                featureView.CloseProgressBar();
            }
        }

        /// <summary>
        /// True on a simulator connection.
        /// </summary>
        public bool CheckSimConnection()
        {
            return featureModel.IsSimulatorConnection();
        }

        /// <summary>
        /// Reads the device's hardware and software part numbers and its serial number, a row each.
        /// </summary>
        public void GetECUInfo()
        {
            foreach (int row in featureModel.SupportedDeviceParamList)
            {
                featureModel.SetParamRow(row);
                featureView.PopulateDeviceParametersValue(row, featureModel.GetDisplayValue(DeviceValueToken));
            }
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
        /// Shows the model's error in the error display, once a read.
        /// </summary>
        private void FeatureModel_ErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            if (!errorShown)
            {
                errorShown = true;
                errorDisplay.Show(string.Format(GetText(e.Error.ToString()), (int)e.Error), GetText("Title"));
            }
        }
    }
}
