using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Torlalor.JALNOTEC.CNL.Localization;
using Torlalor.JALNOTEC.StopStartRestartHistory.Helper;

namespace Torlalor.JALNOTEC.StopStartRestartHistory
{
    /// <summary>
    /// Joins the stop/start restart history page and its model: the page shows the ECM's event log
    /// and follows the monitor parameters, Reset empties the log on the ECM (refused while the
    /// feature is not enabled), Save writes the log to a file, and the log is given as text for the
    /// text and tool prints.
    /// </summary>
    public class FeaturesPresenter : IFeaturesPresenter
    {
        /// <summary>
        /// The feature's enable in the ECM (the part names no id, so it takes one in its range).
        /// </summary>
        internal const int FeatureEnableParameterId = 0x01400100;

        private const string ResourceBaseName = "Torlalor.JALNOTEC.StopStartRestartHistory.FeaturesResources";

        private const int OperationSuccess = 0;

        private static readonly string[] LogColumns =
        {
            "Occurrence", "AutoStopTimestamp", "RestartTimestamp", "DesiredFuelState", "MinRestartVoltage", "MaxRestartCurrent",
            "ElectrificationConsumption", "AutoStopSOC", "RestartSOC", "StopDuration", "RestartFailureTimestamp",
            "RestartRequestSource", "RestartDenySource",
        };

        private IFeaturesView featureView;

        private IFeaturesModel featureModel;

        private ILocalizedStringProvider stringProvider;

        private string registryPath;

        public FeaturesPresenter()
        {
        }

        /// <summary>
        /// A presenter that handles the page's events.
        /// </summary>
        public FeaturesPresenter(IFeaturesView featureView)
        {
            this.featureView = featureView;
            featureView.OnInit += (sender, e) => Init(e.RegKeyPath, e.ErrorDisplay, e.Kernel);
            featureView.SetModel += (sender, e) => SetModel(e.ModelObject);
            featureView.OnLoadUIPage += (sender, e) => LoadUIPage();
            featureView.OnUnload += (sender, e) => Unload();
            featureView.OnResetButtonClicked += (sender, e) => ResetLog();
            featureView.OnSaveButtonClicked += (sender, e) => SaveLog();
        }

        /// <summary>
        /// The feature's texts (FeaturesResources.resx beside it).
        /// </summary>
        internal static ILocalizedStringProvider CreateStringProvider()
        {
            return LocalizedStringProvider.FromResourceManager(ResourceBaseName, typeof(FeaturesPresenter).Assembly);
        }

        /// <summary>
        /// Takes the feature's registry path and its texts; the errors show in the page's status
        /// area, so the error display is not kept.
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            registryPath = regKeyPath;
            stringProvider = CreateStringProvider();
        }

        public void SetModel(IFeaturesModel featureModel)
        {
            this.featureModel = featureModel;
            featureModel.ErrorOccurred += OnModelErrorOccurred;
            featureModel.ErrorOccurredInOperation += OnModelErrorOccurredInOperation;
            featureModel.MonitorUpdated += OnModelMonitorUpdated;
        }

        /// <summary>
        /// Shows the page's texts, the ECM's log and the monitor grid, and follows the monitors.
        /// Reset is off while the feature is not enabled in the ECM.
        /// </summary>
        public void LoadUIPage()
        {
            featureView.SetTitle(stringProvider.GetString("Title"));
            featureView.SetSubtitle(stringProvider.GetString("Subtitle"));
            featureView.SetButtonText(stringProvider.GetString("Help"), stringProvider.GetString("Reset"), stringProvider.GetString("Save"));
            featureView.SetStatusBoxHeading(stringProvider.GetString("StatusHeading"));
            string[] headers = LogColumns.Select(stringProvider.GetString).ToArray();
            featureView.SetLogGridHeader(stringProvider.GetString("LogHeader"), headers[0], headers[1], headers[2], headers[3], headers[4], headers[5],
                headers[6], headers[7], headers[8], headers[9], headers[10], headers[11], headers[12]);
            featureView.SetResetGridHeader(stringProvider.GetString("MonitorHeader"), stringProvider.GetString("Parameter"), stringProvider.GetString("Value"), stringProvider.GetString("Unit"));
            featureView.UpdateStatusArea(stringProvider.GetString("Ready"));
            ShowLog();
            featureModel.SetMonitorParameters();
            featureView.SetMonitorGridRowCount(featureModel.SupportedParametersList.Count);
            foreach (KeyValuePair<int, int> parameter in featureModel.SupportedParametersList)
            {
                ParameterDisplayInfo info = featureModel.GetParameterDisplayInfo(parameter.Value.ToString(CultureInfo.InvariantCulture));
                featureView.UpdateMonitorGrid(parameter.Key, info.DisplayName, info.DisplayUnit);
                featureView.UpdateMonitorGridParameterValue(parameter.Key, featureModel.GetParameterDisplayValue(parameter.Value));
            }
            if (!IsFeatureEnabled())
            {
                featureView.DisableUI();
            }
            BeginMonitoring();
        }

        public void BeginMonitoring()
        {
            featureModel.BeginMonitoring();
        }

        public void Unload()
        {
            if (featureModel != null)
            {
                featureModel.ErrorOccurred -= OnModelErrorOccurred;
                featureModel.ErrorOccurredInOperation -= OnModelErrorOccurredInOperation;
                featureModel.MonitorUpdated -= OnModelMonitorUpdated;
                featureModel = null;
            }
        }

        /// <summary>
        /// The log as lines: the title, the column headers and one line a record (or the no-data
        /// text), the fields separated by tabs.
        /// </summary>
        public List<string> PopulateDataForToolPrint(object pKernel, string bstrConnetionId, int ModuleID)
        {
            if (stringProvider == null)
            {
                stringProvider = CreateStringProvider();
            }
            FeaturesModel printModel = new FeaturesModel();
            printModel.SetKernel(registryPath, pKernel, bstrConnetionId, ModuleID);
            return LogLines(printModel);
        }

        /// <summary>
        /// The tool print's lines as one text.
        /// </summary>
        public string PopulateDataForTextPrint(object pKernel, string bstrConnetionId, int ModuleID)
        {
            return string.Join(Environment.NewLine, PopulateDataForToolPrint(pKernel, bstrConnetionId, ModuleID));
        }

        private List<string> LogLines(IFeaturesModel model)
        {
            int numberOfRows;
            ICollection<FeatureLogParameters> log = model.InternalReadLogArray(stringProvider, out numberOfRows);
            List<string> lines = new List<string> { stringProvider.GetString("Title"), string.Join("\t", LogColumns.Select(stringProvider.GetString)) };
            lines.AddRange(log.Select((record, index) => string.Join("\t", Fields(index, record))));
            if (numberOfRows == 0)
            {
                lines.Add(stringProvider.GetString("NoData"));
            }
            return lines;
        }

        private string[] Fields(int index, FeatureLogParameters record)
        {
            return new[]
            {
                stringProvider.GetString("Occurrence") + " " + (index + 1).ToString(CultureInfo.InvariantCulture),
                record.AutoStopTimestamp, record.RestartTimestamp, record.DesiredFuelState, record.MinRestartVoltage, record.MaxRrestartCurrent,
                record.ElectrificationConsumption, record.AutoStopSOC, record.RestartSOC, record.StopDuration, record.RestartFailureTimestamp,
                record.RestartRequestSource, record.RestartDenySource,
            };
        }

        /// <summary>
        /// Fills the log grid with the ECM's log, or shows that it holds none; Save is on while
        /// the log holds records.
        /// </summary>
        private void ShowLog()
        {
            int numberOfRows;
            List<FeatureLogParameters> log = featureModel.InternalReadLogArray(stringProvider, out numberOfRows).ToList();
            featureView.SetButtonState(numberOfRows > 0);
            if (numberOfRows == 0)
            {
                featureView.UpdateUI(stringProvider.GetString("NoData"));
                return;
            }
            featureView.SetUPLogGrid(numberOfRows);
            for (int row = 0; row < numberOfRows; row++)
            {
                string[] fields = Fields(row, log[row]);
                featureView.UpdateLogEventHistory(row, fields[0]);
                featureView.UpdateLogGridValues(row, fields[1], fields[2], fields[3], fields[4], fields[5], fields[6], fields[7], fields[8], fields[9],
                    fields[10], fields[11], fields[12]);
            }
        }

        private bool IsFeatureEnabled()
        {
            return featureModel.ReadParameter(FeatureEnableParameterId) == "1";
        }

        /// <summary>
        /// Resets the log on the ECM: refused while the feature is not enabled; once the ECM has
        /// reset it, the key-off message shows (except on the simulator, which has no key) and the
        /// log is read again. A reset the ECM refuses is said through the model's operation error.
        /// </summary>
        private void ResetLog()
        {
            if (!IsFeatureEnabled())
            {
                featureView.DisableUI();
                featureView.UpdateStatusArea(stringProvider.GetString("FeatureNotEnabled"));
                return;
            }
            if (featureModel.PerformReset() != OperationSuccess)
            {
                return;
            }
            featureView.UpdateStatusArea(stringProvider.GetString("ResetComplete"));
            if (!featureModel.IsSimulatorConnection())
            {
                featureView.ShowKeyOffMessage();
            }
            ShowLog();
        }

        /// <summary>
        /// Writes the log's lines (as the tool print gives them) to
        /// StopStartRestartHistory-yyyyMMdd-HHmmss.txt in the user's documents folder, and says
        /// where, or that it could not be written.
        /// </summary>
        private void SaveLog()
        {
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                "StopStartRestartHistory-" + DateTime.Now.ToString("yyyyMMdd-HHmmss", CultureInfo.InvariantCulture) + ".txt");
            try
            {
                File.WriteAllLines(file, LogLines(featureModel));
                featureView.UpdateStatusArea(stringProvider.GetString("Saved") + " " + file);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                featureView.UpdateStatusArea(stringProvider.GetString("SaveFailed") + " " + file);
            }
        }

        private void OnModelErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            featureView.UpdateStatusArea(stringProvider.GetString(e.Error.ToString()));
        }

        private void OnModelErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            featureView.UpdateStatusArea(stringProvider.GetString("ResetFailed"));
        }

        private void OnModelMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            foreach (KeyValuePair<int, int> parameter in featureModel.SupportedParametersList)
            {
                if (parameter.Value.ToString(CultureInfo.InvariantCulture) == e.ParameterId)
                {
                    featureView.UpdateMonitorGridParameterValue(parameter.Key, e.Value);
                }
            }
        }
    }
}
