using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.AlternatorFeedbackMonitorVer2
{
    /// <summary>
    /// Presenter of the feature's page: fills the view with its texts and the monitor grid of the
    /// parameters the AAP file lists, follows the model's values, resets the chosen OBD DTID
    /// counters and extracts the data to the external file.
    /// </summary>
    public class FeaturePresenter : IFeaturePresenter
    {
        /// <summary>
        /// The folder under the application data folder the external file is written to.
        /// </summary>
        private static readonly string[] ExportFolder = { "Torlalor_Inc", "CIC", "Export" };

        private readonly IFeatureView featureView;
        private readonly List<FeatureLogParameters> logParameters = new List<FeatureLogParameters>();
        private IFeatureModel featureModel;
        private IErrorDisplay errorDisplay;
        private List<string> resetTypes = new List<string>();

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
        /// Keeps the error display, where a file that cannot be written is shown.
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            errorDisplay = errorDisplayValue as IErrorDisplay;
        }

        /// <summary>
        /// Fills the page: texts, the counters to reset, the monitor grid with the parameters the
        /// model supports and their values, then starts the monitor. With no supported parameter
        /// the page is disabled.
        /// </summary>
        public void LoadUIPage()
        {
            featureView.SetTitle(SM.Instance.GetString("Title"));
            featureView.SetSubtitle(SM.Instance.GetString("Subtitle"));
            featureView.SetButtonText(SM.Instance.GetString("HelpButton"), SM.Instance.GetString("ExtractDataButton"), SM.Instance.GetString("ResetButton"));
            featureView.SetStatusTitle(SM.Instance.GetString("StatusAreaTitle"));
            featureView.SetComboBoxTitle(SM.Instance.GetString("ComboBoxTitle"));
            resetTypes = new List<string> { SM.Instance.GetString("ResetAll"), SM.Instance.GetString("ResetCurrent"), SM.Instance.GetString("ResetDeactivated") };
            featureView.SetComboBoxOptions(resetTypes);
            featureView.SetMonitorGridHeaders(SM.Instance.GetString("MonitorGridHeader"), SM.Instance.GetString("NameColumn"), SM.Instance.GetString("ValueColumn"), SM.Instance.GetString("UnitColumn"));

            List<int> parameters = featureModel == null ? null : featureModel.SupportedParametersList;
            if (parameters == null || parameters.Count == 0)
            {
                featureView.UpdateStatusArea(SM.Instance.GetString("NoSupportedParameters"));
                featureView.DisableUI();
                return;
            }

            featureModel.SetMonitorGrid();
            featureView.SetMonitorGridsRowCount(parameters.Count);
            logParameters.Clear();
            for (int row = 0; row < parameters.Count; row++)
            {
                string id = parameters[row].ToString(CultureInfo.InvariantCulture);
                ParameterDisplayInfo info = featureModel.GetParameterDisplayInfo(id) ?? default(ParameterDisplayInfo);
                string value = featureModel.GetDisplayValue(id);
                featureView.PopulateMonitorGrid(row, info.DisplayName, info.DisplayUnits);
                featureView.UpdateMonitorGridData(row, value);
                logParameters.Add(new FeatureLogParameters { ParameterId = parameters[row], DisplayName = info.DisplayName, Unit = info.DisplayUnits, Value = new List<string> { value } });
            }
            featureModel.BeginMonitoring();
        }

        /// <summary>
        /// Sets the model and listens to its values and errors; a null model is ignored.
        /// </summary>
        public void SetModel(IFeatureModel featureModel)
        {
            if (featureModel != null)
            {
                this.featureModel = featureModel;
                this.featureModel.MonitorUpdated += FeatureModel_MonitorUpdated;
                this.featureModel.ErrorOccurred += FeatureModel_ErrorOccurred;
                this.featureModel.ErrorOccurredInOperation += FeatureModel_ErrorOccurredInOperation;
            }
        }

        /// <summary>
        /// Writes the tool version, the parameters of the AAP file as the ECM gives them now and
        /// the values the page showed to the external file under the export folder. Without an
        /// external file (no AAP, or more than one) nothing is written.
        /// </summary>
        public void SaveDataToFile()
        {
            string fileName = featureModel.GetExternalFileName();
            if (string.IsNullOrEmpty(fileName))
            {
                featureView.UpdateStatusArea(SM.Instance.GetString("ERROR_NO_AAP_FOUND"));
                return;
            }

            var lines = new List<string>
            {
                SM.Instance.GetString("Title"),
                SM.Instance.GetString("ToolVersion") + "," + featureModel.GetCurrentToolVersion(),
                SM.Instance.GetString("Date") + "," + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                SM.Instance.GetString("NameColumn") + "," + SM.Instance.GetString("ValueColumn") + "," + SM.Instance.GetString("UnitColumn")
            };
            foreach (IParameter parameter in featureModel.GetFileParameters())
            {
                if (parameter != null)
                {
                    ParameterDisplayInfo info = featureModel.GetParameterDisplayInfo(parameter.Id.ToString(CultureInfo.InvariantCulture)) ?? default(ParameterDisplayInfo);
                    lines.Add(info.DisplayName + "," + parameter.DisplayValue + "," + (featureModel.GetPCFGParameterUnit(parameter.Id) ?? info.DisplayUnits));
                }
            }
            lines.Add(SM.Instance.GetString("LoggedValues"));
            foreach (FeatureLogParameters logged in logParameters)
            {
                lines.Add(logged.DisplayName + "," + logged.Unit + "," + string.Join(",", logged.Value));
            }

            string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            foreach (string part in ExportFolder)
            {
                folder = Path.Combine(folder, part);
            }
            string file = Path.Combine(folder, fileName);
            try
            {
                Directory.CreateDirectory(folder);
                File.WriteAllLines(file, lines, Encoding.UTF8);
                featureView.UpdateStatusArea(string.Format(CultureInfo.CurrentCulture, SM.Instance.GetString("DataSaved"), file));
            }
            catch (Exception ex)
            {
                if (errorDisplay != null)
                {
                    errorDisplay.ShowError(ex);
                }
                featureView.UpdateStatusArea(SM.Instance.GetString("DataNotSaved"));
            }
        }

        /// <summary>
        /// Resets the OBD DTID counters of the chosen type (all, current, deactivated). With none
        /// chosen, or the link to the ECM lost, nothing is sent and the status area says why.
        /// </summary>
        public void StartResetOperation(string resetType)
        {
            if (frmAlternatorFeedbackMonitorVer2.faultLog.ErrorInDataComms)
            {
                featureView.UpdateStatusArea(SM.Instance.GetString("CommunicationLost"));
                return;
            }

            int selection = resetTypes.IndexOf(resetType) + 1;
            if (selection == 0)
            {
                featureView.UpdateStatusArea(SM.Instance.GetString("SelectResetType"));
                return;
            }

            if (featureModel.ResetAlternatorFeedbackMonitorVer2Data(selection) == 0)
            {
                featureView.UpdateStatusArea(string.Format(CultureInfo.CurrentCulture, SM.Instance.GetString("ResetComplete"), resetType));
            }
        }

        /// <summary>
        /// Stops listening to the model and the view.
        /// </summary>
        public void Unload()
        {
            if (featureModel != null)
            {
                featureModel.MonitorUpdated -= FeatureModel_MonitorUpdated;
                featureModel.ErrorOccurred -= FeatureModel_ErrorOccurred;
                featureModel.ErrorOccurredInOperation -= FeatureModel_ErrorOccurredInOperation;
            }
            featureView.OnInit -= View_OnInit;
            featureView.SetModel -= SetModel;
            featureView.OnLoadUIPage -= LoadUIPage;
            featureView.OnUnload -= Unload;
        }

        private void View_OnInit(string regKeyPath, IErrorDisplay errorDisplayValue, object kernel)
        {
            Init(regKeyPath, errorDisplayValue, kernel);
        }

        /// <summary>
        /// A monitored value goes to its row of the monitor grid and to the values logged.
        /// </summary>
        private void FeatureModel_MonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            int row = logParameters.FindIndex(logged => logged.ParameterId == e.ParameterId);
            if (row >= 0)
            {
                featureView.UpdateMonitorGridData(row, e.Value);
                logParameters[row].Value.Add(e.Value);
            }
        }

        private void FeatureModel_ErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            featureView.UpdateStatusArea(string.Format(CultureInfo.CurrentCulture, SM.Instance.GetString(e.Error.ToString()), (int)e.Error));
        }

        private void FeatureModel_ErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            featureView.UpdateStatusArea(SM.Instance.GetString("ResetFailed"));
        }
    }
}
