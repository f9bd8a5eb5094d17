/*
 * Wires a WinForms page to its feature model and keeps the values printing needs. The constructor
 * subscribes to the view's events, so the host drives it: SetModel stores the model, Init stores
 * the error display, and the page's Load runs LoadUIPage. LoadUIPage fills the grids and the print
 * dictionaries, then starts monitoring. Monitor updates then change only the grids, so the print
 * data keep the values read at load. Unload stops monitoring. SetModel must come before the page
 * loads, because LoadUIPage uses the model without a null check.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.StopStartActiveInhibitsMonitor
{
    /// <summary>
    /// Joins the stop/start active inhibits page and its model: the monitored parameters and the
    /// active inhibit reasons read from the ECM and followed while the page is open, the external
    /// devices' inhibit log, and the data for text and image print.
    /// </summary>
    public class StopStartActiveInhibitsPresenter : IFeaturePresenter
    {
        private readonly IFeatureView featureView;
        private IFeatureModel featureModel;
        private object kernel;
        private IErrorDisplay errorDisplay;
        /// <summary>
        /// Monitored parameter name to its value at page load, in FeatureModel.MonitorParameters
        /// order. Text print and image print both read this.
        /// </summary>
        private readonly Dictionary<FeatureParameterDisplayInfo, string> monitorParameters = new Dictionary<FeatureParameterDisplayInfo, string>();
        private readonly Dictionary<FeatureParameterDisplayInfo, string> inhibitsParameters = new Dictionary<FeatureParameterDisplayInfo, string>();
        /// <summary>
        /// Keyed by display name, or by the decimal id when the name is null. For example,
        /// 0x01530201 becomes "22217217".
        /// </summary>
        private readonly Dictionary<string, string> activeInhibitsParameters = new Dictionary<string, string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="StopStartActiveInhibitsPresenter"/> class.
        /// </summary>
        /// <param name="view">The page.</param>
        public StopStartActiveInhibitsPresenter(IFeatureView view)
        {
            featureView = view;
            featureView.SetModel += SetModel;
            // The lambda adapts the view's event to Init, which takes the error display as object;
            // Init then casts it back with "as".
            featureView.OnInit += (regKeyPath, errorDisplay, pKernel) => Init(regKeyPath, errorDisplay, pKernel);
            featureView.OnLoadUIPage += LoadUIPage;
            featureView.OnUnload += Unload;
        }

        /// <inheritdoc/>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            this.kernel = kernel;
            // Null when the value is not an IErrorDisplay; OnErrorOccurred then shows nothing.
            errorDisplay = errorDisplayValue as IErrorDisplay;
        }

        /// <inheritdoc/>
        public void SetModel(IFeatureModel featureModel)
        {
            this.featureModel = featureModel;
        }

        /// <inheritdoc/>
        public void LoadUIPage()
        {
            // Errors raised while the grids below are being read already reach the error display.
            featureModel.ErrorOccurred += OnErrorOccurred;
            featureView.SetTitle("Stop/Start Active Inhibits Monitor");
            featureView.SetSubtitle("The monitored parameters and the reasons that inhibit an automatic engine stop now");
            featureView.SetMonitorsHeader("Monitored Parameters");
            featureView.SetInhibitsHeader("Active Inhibits");
            featureView.SetExternalInhibitDeviceHeader("External Device Inhibits");
            featureView.SetUpGridView();
            // The row index is the index into MonitorParameters. SetUpGridView sized the grid from
            // the same array, and OnMonitorUpdated finds rows the same way.
            for (int row = 0; row < FeatureModel.MonitorParameters.Length; row++)
            {
                FeatureParameterDisplayInfo info = featureModel.GetParameterDisplayInfo(Id(FeatureModel.MonitorParameters[row]));
                string value = featureModel.GetParameterDisplayValue(FeatureModel.MonitorParameters[row]);
                featureView.UpdateMonitorGrid(row, info.DisplayName);
                featureView.UpdateMonitorGridParameterValue(row, value);
                monitorParameters[info] = value;
            }
            for (int row = 0; row < FeatureModel.InhibitParameters.Length; row++)
            {
                FeatureParameterDisplayInfo info = featureModel.GetParameterDisplayInfo(Id(FeatureModel.InhibitParameters[row]));
                string value = featureModel.GetParameterDisplayValue(FeatureModel.InhibitParameters[row]);
                // True only for the last row. With three inhibits, rows 0 and 1 are visible
                // through the view's row test, and row 2 through this flag.
                featureView.UpdateInhibitsGrid(row, info.DisplayName, row == FeatureModel.InhibitParameters.Length - 1);
                featureView.UpdateInhibitsGridParameterValue(row, value);
                inhibitsParameters[info] = value;
                activeInhibitsParameters[info.DisplayName ?? Id(FeatureModel.InhibitParameters[row])] = value;
            }
            if (featureModel.CheckExternalDeviceParameterEnable())
            {
                featureView.EnableExternalInhibitsGrid();
                List<FeatureLogParameter> log = featureModel.InternalReadExternalDeviceLogArray();
                // Sizes the grid to the log first, so each PopulateExternalInhibitGrid row exists.
                // With zero records the grid is cleared and left empty.
                featureView.SetExternalInhibitGridRowCount(log.Count);
                for (int row = 0; row < log.Count; row++)
                {
                    featureView.PopulateExternalInhibitGrid(row, log[row].DevicesDisplayValue, log[row].CurrentStatusDisplayValue);
                }
            }
            // Runs last, so updates only arrive once every grid row is filled.
            BeginMonitoring();
        }

        /// <inheritdoc/>
        public void BeginMonitoring()
        {
            // Subscribes before starting, so no update raised at start is missed.
            featureModel.MonitorUpdated += OnMonitorUpdated;
            featureModel.StartMonitoring();
        }

        /// <inheritdoc/>
        public void Unload()
        {
            // The page can unload before the host has given it a model.
            if (featureModel != null)
            {
                featureModel.MonitorUpdated -= OnMonitorUpdated;
                featureModel.ErrorOccurred -= OnErrorOccurred;
                featureModel.StopMonitoring();
            }
        }

        /// <inheritdoc/>
        public void InitModel(object pKernel, string bstrConnetionId, int ModuleID)
        {
            // The first argument is passed as null.
            featureModel.setKernel(null, pKernel, bstrConnetionId, ModuleID);
        }

        /// <inheritdoc/>
        public string PopulateDataForTextPrint(object pKernel, string bstrConnetionId, int ModuleID)
        {
            // Ignores its arguments. Writes one tab-separated line per entry, monitored parameters
            // first, then inhibits. Before LoadUIPage it returns only the two header lines.
            StringBuilder text = new StringBuilder();
            text.Append("***\tStop & Start Active Inhibits Monitor Parameters\t***\n");
            text.Append("----------------------------------------\n");
            foreach (KeyValuePair<FeatureParameterDisplayInfo, string> item in monitorParameters)
            {
                text.Append(item.Key.DisplayName).Append('\t').Append(item.Value).Append('\n');
            }
            foreach (KeyValuePair<FeatureParameterDisplayInfo, string> item in inhibitsParameters)
            {
                text.Append(item.Key.DisplayName).Append('\t').Append(item.Value).Append('\n');
            }
            return text.ToString();
        }

        /// <inheritdoc/>
        public Dictionary<FeatureParameterDisplayInfo, string> GetMoniterParametersValuesForImagePrint()
        {
            // Returns the presenter's own dictionary, so changes made by the caller show up in
            // later prints.
            return monitorParameters;
        }

        /// <inheritdoc/>
        public Dictionary<FeatureParameterDisplayInfo, string> GetInhibitsParametersValuesForImagePrint()
        {
            return inhibitsParameters;
        }

        /// <inheritdoc/>
        public Dictionary<string, string> GetActiveInhibitsParametersValuesForImagePrint()
        {
            return activeInhibitsParameters;
        }

        private void OnMonitorUpdated(object sender, FeatureMonitorUpdatedEventArgs e)
        {
            // Ids arrive as decimal text, as Id writes them; text that is not a number makes
            // int.Parse throw a FormatException.
            int id = int.Parse(e.ParameterId, CultureInfo.InvariantCulture);
            int row = Array.IndexOf(FeatureModel.MonitorParameters, id);
            if (row >= 0)
            {
                featureView.UpdateMonitorGridParameterValue(row, e.Value);
                return;
            }
            // Only reached when the id is not a monitored parameter. An id in neither array
            // changes nothing.
            row = Array.IndexOf(FeatureModel.InhibitParameters, id);
            if (row >= 0)
            {
                featureView.UpdateInhibitsGridParameterValue(row, e.Value);
            }
        }

        private void OnErrorOccurred(object sender, FeatureErrorOccurredEventArgs e)
        {
            // The ?. skips the error when Init was given no IErrorDisplay.
            errorDisplay?.ShowError(e.Error);
        }

        private static string Id(int parameterId)
        {
            return parameterId.ToString(CultureInfo.InvariantCulture);
        }
    }
}
