using System;
using System.Globalization;
using ECMSERVICESAPILib;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.DEFPumpFilterLifeMonitor
{
    /// <summary>
    /// Joins the DEF pump filter life monitor page and its model: the page shows the filter's
    /// monitors and the ECM's reset log, and Reset resets the filter life on the ECM.
    /// </summary>
    public class FeaturesPresenter : IFeaturesPresenter
    {
        /// <summary>
        /// The ECM's reset log, array 0x0116 (the part names no id, so it takes its own): a record
        /// a reset, of two elements: the distance and the time at the reset. A record whose
        /// elements are both 0 is an empty slot.
        /// </summary>
        internal const int LogArrayId = 0x0116;

        private const int LogRecordLength = 2;

        /// <summary>
        /// The monitor grid's header row and caption row come before the monitors.
        /// </summary>
        private const int MonitorFirstRow = 2;

        private const int OperationSuccess = 0;

        private readonly IFeaturesView featureView;

        private readonly FeatureTexts texts = new FeatureTexts();

        private IFeaturesModel featureModel;

        public FeaturesPresenter(IFeaturesView featureView)
        {
            this.featureView = featureView;
            featureView.OnInit += (sender, e) => Init(e.RegKeyPath, e.ErrorDisplay, e.Kernel);
            featureView.SetModel += (sender, e) => SetModel(e.ModelObject);
            featureView.OnLoadUIPage += (sender, e) => LoadUIPage();
            featureView.OnUnload += (sender, e) => Unload();
        }

        /// <summary>
        /// Whether the page shows an image of an ECM, on which nothing can be run.
        /// </summary>
        public bool IsImageConnection
        {
            get
            {
                ConnectionTypesEnum connectionType = featureModel.ConnectionType;
                return connectionType == ConnectionTypesEnum.CT_Image || connectionType == ConnectionTypesEnum.CT_Image_Print;
            }
        }

        /// <summary>
        /// The errors show in the page's status area, so nothing is kept.
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
        }

        public void SetModel(IFeaturesModel featureModel)
        {
            this.featureModel = featureModel;
            featureModel.MonitorUpdated += OnMonitorUpdated;
            featureModel.ErrorOccurred += OnErrorOccurred;
            featureModel.ErrorOccurredInOperation += OnErrorOccurredInOperation;
        }

        /// <summary>
        /// Shows the page's texts, the monitors and the reset log, and follows the monitors; on an
        /// image the page is shown but not used.
        /// </summary>
        public void LoadUIPage()
        {
            featureView.SetTitle(texts["Title"]);
            featureView.SetSubtitle(texts["Subtitle"]);
            featureView.SetButtonText(texts["Help"], texts["Reset"], texts["ShowConnector"]);
            featureView.InitializeUI(texts["MonitorHeader"], texts["Instructions"], texts["Status"]);
            featureView.SetMonitorGridHeaders(texts["MonitorHeader"], texts["Parameter"], texts["Value"], texts["Unit"]);
            featureView.SetLogGridHeaders(texts["LogHeader"], texts["Occurrence"], texts["Distance"], texts["Time"]);
            featureModel.SetMonitorGrid();
            featureView.SetMonitorGridsRowCount(MonitorFirstRow + featureModel.SupportedParametersList.Count);
            for (int index = 0; index < featureModel.SupportedParametersList.Count; index++)
            {
                int id = featureModel.SupportedParametersList[index];
                ParameterDisplayInfo info = featureModel.GetParameterDisplayInfo(id.ToString(CultureInfo.InvariantCulture));
                featureView.PopulateMonitorGrid(MonitorFirstRow + index, info.DisplayName, info.DisplayUnits);
                featureView.UpdateMonitorGridData(MonitorFirstRow + index, featureModel.GetDisplayValue(id));
            }
            ShowLog();
            if (IsImageConnection)
            {
                featureView.DisableUI();
                return;
            }
            featureModel.BeginMonitoring();
        }

        public void Unload()
        {
            if (featureModel != null)
            {
                featureModel.MonitorUpdated -= OnMonitorUpdated;
                featureModel.ErrorOccurred -= OnErrorOccurred;
                featureModel.ErrorOccurredInOperation -= OnErrorOccurredInOperation;
                featureModel = null;
            }
        }

        /// <summary>
        /// Resets the filter life on the ECM and shows the reset log it leaves; a refused reset is
        /// said in the status area (through ErrorOccurredInOperation).
        /// </summary>
        public void OnResetButtonClicked()
        {
            if (featureModel.ExecuteOperation() != OperationSuccess)
            {
                return;
            }
            featureView.UpdateStatusArea(texts["ResetComplete"]);
            ShowLog();
        }

        /// <summary>
        /// Fills the reset log grid, a row a record (below the caption row), the occurrence
        /// numbered from 1; a record the ECM has not filled stays empty.
        /// </summary>
        private void ShowLog()
        {
            IArray log = featureModel.InternalReadLogArray(LogArrayId);
            if (log == null)
            {
                return;
            }
            for (int record = 0; (record + 1) * LogRecordLength <= log.Count; record++)
            {
                FeatureLogParameters entry = new FeatureLogParameters();
                string distance = log.ItemDisplayValue(record * LogRecordLength);
                string time = log.ItemDisplayValue(record * LogRecordLength + 1);
                bool empty = IsZero(distance) && IsZero(time);
                entry.DistanceResetLog = empty ? string.Empty : distance;
                entry.TimeResetLog = empty ? string.Empty : time;
                featureView.UpdateLogGridValues(record + 1, (record + 1).ToString(CultureInfo.InvariantCulture),
                    entry.DistanceResetLog, entry.TimeResetLog);
            }
        }

        private static bool IsZero(string value)
        {
            double number;
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) && number == 0;
        }

        private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            int index = featureModel == null ? -1 : featureModel.SupportedParametersList.IndexOf(e.ParameterId);
            if (index >= 0)
            {
                featureView.UpdateMonitorGridData(MonitorFirstRow + index, e.Value);
            }
        }

        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            featureView.UpdateStatusArea(texts[e.Error.ToString()]);
        }

        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            featureView.UpdateStatusArea(texts["ResetFailed"]);
        }
    }
}
