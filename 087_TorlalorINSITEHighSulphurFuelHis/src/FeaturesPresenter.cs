using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.HighSulphurFuelHistory
{
    /// <summary>
    /// Presenter for this feature page: fills the engine-lifetime totals grid (followed through
    /// the model's monitors) and the AFT high-sulphur-fuel events grid (occurrence, ECM real time,
    /// engine hours) from the model; a calibration without the totals disables the page. Gives
    /// both as tool and text print data.
    /// </summary>
    public class FeaturesPresenter : IFeaturesPresenter
    {
        #region Fields
        private readonly IFeaturesView featureView;
        private IFeaturesModel featureModel;
        private readonly ILocalizedStringProvider localizedStrings;
        private IErrorDisplay errorDisplay;
        private string registryKeyPath;

        /// <summary>
        /// The code of the last error the model raised while the history was read; 0 when none.
        /// </summary>
        private int readError;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="FeaturesPresenter"/> class, reading the
        /// feature's texts from its resource table.
        /// </summary>
        public FeaturesPresenter()
        {
            localizedStrings = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            localizedStrings.StringTable = FeaturesResources.ResourceManager;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FeaturesPresenter"/> class, wired to the
        /// view's events.
        /// </summary>
        public FeaturesPresenter(IFeaturesView featureView) : this()
        {
            this.featureView = featureView;
            this.featureView.SetModel += View_SetModel;
            this.featureView.OnInit += View_OnInit;
            this.featureView.OnLoadUIPage += View_OnLoadUIPage;
            this.featureView.OnUnload += View_OnUnload;
        }
        #endregion

        #region IFeaturesPresenter Members
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            registryKeyPath = regKeyPath;
            errorDisplay = errorDisplayValue as IErrorDisplay;
        }

        /// <summary>
        /// Fills the page's texts, the totals' names and units and the event log, then follows the
        /// totals; a calibration that does not hold them disables the page.
        /// </summary>
        public void LoadUIPage()
        {
            featureView.SetTitle(GetText("Title"));
            featureView.SetSubtitle(GetText("Subtitle"));
            featureView.SetButtonText(GetText("HelpButton"));
            featureView.SetTOTheLOfTheEngineGrid(GetText("EngineLifetimeHeader"));
            featureView.SetRAFTHighSulphurFuelEventInfoGrid(GetText("EventInfoHeader"));
            if (featureModel == null)
            {
                return;
            }
            if (!featureModel.IsParametersReadableInCal())
            {
                featureView.OnCalibrationLackingParameters();
                featureView.DisableUI();
                return;
            }
            readError = 0;
            for (int row = 0; row < FeatureTokens.EngineLifetimeTotals.Length; row++)
            {
                ParameterDisplayInfo info = featureModel.GetParameterDisplayInfo(FeatureTokens.EngineLifetimeTotals[row]);
                featureView.PoulateTOTheLOfTheEngineGrid(row, info.DisplayName, info.Unit);
            }
            List<FeatureLogParameters> events = featureModel.InternalReadAFTHighSulphurFuelActiveParmArray().ToList();
            featureView.SetUpRAFTHighSulphurFuelEventInfoGridRows(Math.Max(events.Count, 1));
            if (events.Count == 0)
            {
                featureView.UpdateLogOccurrence(0, GetText("NoDataAvailable"));
            }
            for (int index = 0; index < events.Count; index++)
            {
                string[] cells = EventCells(index, events[index]);
                featureView.UpdateLogOccurrence(index, cells[0]);
                featureView.PolulateRAFTHighSulphurFuelEventInfoGridData(index, cells[1], cells[2]);
            }
            ShowReadError();
            featureModel.BeginMonitoring();
        }

        /// <summary>
        /// Sets the model and listens to it; a null model is ignored.
        /// </summary>
        public void SetModel(IFeaturesModel featureModel)
        {
            if (featureModel != null)
            {
                this.featureModel = featureModel;
                this.featureModel.ErrorOccurred -= FeatureModel_ErrorOccurred;
                this.featureModel.ErrorOccurred += FeatureModel_ErrorOccurred;
                this.featureModel.MonitorUpdated -= FeatureModel_MonitorUpdated;
                this.featureModel.MonitorUpdated += FeatureModel_MonitorUpdated;
            }
        }

        /// <summary>
        /// Stops listening to the view and the model.
        /// </summary>
        public void Unload()
        {
            if (featureModel != null)
            {
                featureModel.ErrorOccurred -= FeatureModel_ErrorOccurred;
                featureModel.MonitorUpdated -= FeatureModel_MonitorUpdated;
            }
            featureView.SetModel -= View_SetModel;
            featureView.OnInit -= View_OnInit;
            featureView.OnLoadUIPage -= View_OnLoadUIPage;
            featureView.OnUnload -= View_OnUnload;
        }

        /// <summary>
        /// The history of the ECM on the given kernel, connection and ECU, read by a model of its
        /// own: the totals' header and a row each (name, value, unit), then the events' header,
        /// column headers and a row an event (or one saying there are none); a calibration
        /// without the totals gives one row saying so.
        /// </summary>
        public List<List<string>> PopulateDataForToolPrint(object pKernel, string bstrConnetionId, int ModuleID)
        {
            FeaturesModel model = new FeaturesModel();
            model.ErrorOccurred += FeatureModel_ErrorOccurred;
            model.SetKernel(registryKeyPath, pKernel, bstrConnetionId, ModuleID);
            List<List<string>> rows = new List<List<string>>();
            if (!model.IsParametersReadableInCal())
            {
                rows.Add(new List<string> { GetText("CalibrationLackingParameters") });
                return rows;
            }
            readError = 0;
            rows.Add(new List<string> { GetText("EngineLifetimeHeader") });
            rows.Add(new List<string> { GetText("ParameterColumn"), GetText("ValueColumn"), GetText("UnitColumn") });
            rows.AddRange(model.GetMonitorDataForPrint().Select(total => new List<string> { total.Item1.DisplayName, total.Item2, total.Item1.Unit }));
            rows.Add(new List<string> { GetText("EventInfoHeader") });
            rows.Add(new List<string> { GetText("OccurrenceColumn"), GetText("EcmRealTimeColumn"), GetText("EngineHoursColumn") });
            List<FeatureLogParameters> events = model.InternalReadAFTHighSulphurFuelActiveParmArray().ToList();
            if (events.Count == 0)
            {
                rows.Add(new List<string> { GetText("NoDataAvailable") });
            }
            rows.AddRange(events.Select((logEvent, index) => EventCells(index, logEvent).ToList()));
            ShowReadError();
            return rows;
        }

        /// <summary>
        /// The tool print data as text: a line a row, its cells separated by tabs.
        /// </summary>
        public string PopulateDataForTextPrint(object pKernel, string bstrConnetionId, int ModuleID)
        {
            return string.Join(Environment.NewLine, PopulateDataForToolPrint(pKernel, bstrConnetionId, ModuleID).Select(row => string.Join("\t", row)));
        }
        #endregion

        #region Methods
        /// <summary>
        /// An event's cells: its occurrence, the ECM real time (UTC) and the engine hours (h, the
        /// ECM keeps seconds).
        /// </summary>
        private string[] EventCells(int index, FeatureLogParameters logEvent)
        {
            return new[]
            {
                string.Format(CultureInfo.CurrentCulture, GetText("Occurrence"), index + 1),
                new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(logEvent.EcmRealTime).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                (logEvent.EngineHours / 3600.0).ToString("0.0", CultureInfo.InvariantCulture)
            };
        }

        /// <summary>
        /// A read failure is reported once for the whole history.
        /// </summary>
        private void ShowReadError()
        {
            if (readError != 0 && errorDisplay != null)
            {
                errorDisplay.Show(string.Format(CultureInfo.CurrentCulture, GetText(((FeatureError)readError).ToString()), readError), GetText("Title"));
            }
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

        private void FeatureModel_ErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            readError = e.ErrorCode;
        }

        /// <summary>
        /// A total's new value into its row.
        /// </summary>
        private void FeatureModel_MonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            int row = Array.IndexOf(FeatureTokens.EngineLifetimeTotals, e.ParameterId);
            if (row >= 0)
            {
                featureView.UpdateTOTLOfTheEngineParameterValue(row, e.Value);
            }
        }
        #endregion
    }
}
