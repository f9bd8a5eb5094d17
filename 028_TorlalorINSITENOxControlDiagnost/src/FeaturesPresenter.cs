using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using VSPrinter8Lib;

namespace Torlalor.INSITE.NOxControlDiagnosticHistory
{
    /// <summary>
    /// Presenter for this feature page: reads the ECM's three event logs through the model and
    /// fills the view's grids (occurrence, engine hours, active time, count), a log without
    /// events showing that it has none; gives the logs as tool and text print data and prints the
    /// page's grids merged into one.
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
        /// The code of the last error the model raised while the logs were read; 0 when none.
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
        /// <param name="featureView">The feature view.</param>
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
        /// Fills the page's texts, then each grid with its log's events as the ECM holds them.
        /// </summary>
        public void LoadUIPage()
        {
            featureView.SetTitle(GetText("Title"));
            featureView.SetSubtitle(GetText("Subtitle"));
            featureView.SetButtonText(GetText("HelpButton"));
            featureView.SetGroupboxHeaderNames(GetText("SelectiveCatalystHeader"), GetText("QualitySensorHeader"), GetText("TankManagerHeader"));
            featureView.SetGridColumnHeader(GetText("OccurrenceColumn"), GetText("EngineHoursColumn"), GetText("ActiveTimeColumn"), GetText("EventCountColumn"));
            if (featureModel == null)
            {
                return;
            }
            readError = 0;
            ShowLog(featureModel.InternalReadSelectiveCatalystErrorEventArray(), featureView.SetUpselectiveCatalystReductantErrorEventGridRows,
                featureView.UpdateLogOccurrence1, featureView.PolulateSelectiveCatalystReductantErrorEventGridData, featureView.UpdateUIforSCR);
            ShowLog(featureModel.InternalReadDiselExhaustFluidQualitySensorErrorEventArray(), featureView.SetUpDiselExhaustFluidQualitySensorErrorEventGridRows,
                featureView.UpdateLogOccurrence2, featureView.PolulateDiselExhaustFluidQualitySensorErrorEventGridData, featureView.UpdateUIforDEFSensor);
            ShowLog(featureModel.InternalReadDiselExhaustFluidTankManagerErrorEventArray(), featureView.SetUpDiselExhaustFluidTankManagerErrorEventGridRows,
                featureView.UpdateLogOccurrence3, featureView.PolulateDiselExhaustFluidTankManagerErrorEventGridData, featureView.UpdateUIforDEFTank);
            ShowReadError();
        }

        /// <summary>
        /// Sets the model and listens to its errors; a null model is ignored.
        /// </summary>
        public void SetModel(IFeaturesModel featureModel)
        {
            if (featureModel != null)
            {
                this.featureModel = featureModel;
                this.featureModel.ErrorOccurred -= FeatureModel_ErrorOccurred;
                this.featureModel.ErrorOccurred += FeatureModel_ErrorOccurred;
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
            }
            featureView.SetModel -= View_SetModel;
            featureView.OnInit -= View_OnInit;
            featureView.OnLoadUIPage -= View_OnLoadUIPage;
            featureView.OnUnload -= View_OnUnload;
        }

        /// <summary>
        /// The three logs of the ECM on the given kernel, connection and ECU, read by a model of
        /// their own: for each, its header, the column headers and a row an event (or one saying
        /// it has none).
        /// </summary>
        public List<List<string>> PopulateDataForToolPrint(object pKernel, string bstrConnetionId, int ModuleID)
        {
            FeaturesModel model = new FeaturesModel();
            model.ErrorOccurred += FeatureModel_ErrorOccurred;
            model.SetKernel(registryKeyPath, pKernel, bstrConnetionId, ModuleID);
            readError = 0;
            List<List<string>> rows = new List<List<string>>();
            AddPrintRows(rows, GetText("SelectiveCatalystHeader"), model.InternalReadSelectiveCatalystErrorEventArray());
            AddPrintRows(rows, GetText("QualitySensorHeader"), model.InternalReadDiselExhaustFluidQualitySensorErrorEventArray());
            AddPrintRows(rows, GetText("TankManagerHeader"), model.InternalReadDiselExhaustFluidTankManagerErrorEventArray());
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

        /// <summary>
        /// One grid of the three: the column headers, then each log's header and rows.
        /// </summary>
        public C1FlexGrid prepareOfflineGrid(C1FlexGrid _selectiveCatalystGrid, C1FlexGrid _DEFQualitySensorGrid, C1FlexGrid _DEFTankManagerGrid)
        {
            C1FlexGrid offlineGrid = new C1FlexGrid();
            offlineGrid.Cols.Count = _selectiveCatalystGrid.Cols.Count;
            offlineGrid.Rows.Count = 1;
            CopyRow(_selectiveCatalystGrid, 0, offlineGrid);
            AddGrid(offlineGrid, GetText("SelectiveCatalystHeader"), _selectiveCatalystGrid);
            AddGrid(offlineGrid, GetText("QualitySensorHeader"), _DEFQualitySensorGrid);
            AddGrid(offlineGrid, GetText("TankManagerHeader"), _DEFTankManagerGrid);
            return offlineGrid;
        }

        /// <summary>
        /// Prints the grid under the page's title, a line a row, its cells separated by tabs.
        /// </summary>
        public void PrintGridData(C1FlexGrid _GridViewsData)
        {
            VSPrinter printer = new VSPrinter { DocName = GetText("Title") };
            printer.StartDoc();
            printer.Paragraph = GetText("Title");
            printer.Paragraph = string.Empty;
            for (int row = 0; row < _GridViewsData.Rows.Count; row++)
            {
                string[] cells = new string[_GridViewsData.Cols.Count];
                for (int col = 0; col < cells.Length; col++)
                {
                    cells[col] = Convert.ToString(_GridViewsData[row, col], CultureInfo.CurrentCulture);
                }
                printer.Paragraph = string.Join("\t", cells).TrimEnd('\t');
            }
            printer.EndDoc();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shows one log in its grid: a row an event, or the text that it has none.
        /// </summary>
        private void ShowLog(ICollection<FeatureLogParameters> events, Action<int> setUpRows, Action<int, string> updateOccurrence,
            Action<int, string, string, string> populate, Action<string> showNoData)
        {
            if (events.Count == 0)
            {
                showNoData(GetText("NoDataAvailable"));
                return;
            }
            setUpRows(events.Count);
            int index = 0;
            foreach (FeatureLogParameters logEvent in events)
            {
                string[] cells = EventCells(index, logEvent);
                updateOccurrence(index, cells[0]);
                populate(index, cells[1], cells[2], cells[3]);
                index++;
            }
        }

        /// <summary>
        /// An event's cells: its occurrence, the engine hours (h, the ECM keeps seconds), the
        /// active time (hh:mm:ss) and the count.
        /// </summary>
        private string[] EventCells(int index, FeatureLogParameters logEvent)
        {
            TimeSpan activeTime = TimeSpan.FromSeconds(logEvent.ActiveTime);
            return new[]
            {
                string.Format(CultureInfo.CurrentCulture, GetText("Occurrence"), index + 1),
                (logEvent.TotalEngineHour / 3600.0).ToString("0.0", CultureInfo.InvariantCulture),
                string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00}", Math.Floor(activeTime.TotalHours), activeTime.Minutes, activeTime.Seconds),
                logEvent.OccurrenceCount.ToString(CultureInfo.InvariantCulture)
            };
        }

        private void AddPrintRows(List<List<string>> rows, string header, ICollection<FeatureLogParameters> events)
        {
            rows.Add(new List<string> { header });
            rows.Add(new List<string> { GetText("OccurrenceColumn"), GetText("EngineHoursColumn"), GetText("ActiveTimeColumn"), GetText("EventCountColumn") });
            if (events.Count == 0)
            {
                rows.Add(new List<string> { GetText("NoDataAvailable") });
            }
            int index = 0;
            foreach (FeatureLogParameters logEvent in events)
            {
                rows.Add(EventCells(index++, logEvent).ToList());
            }
        }

        private void AddGrid(C1FlexGrid offlineGrid, string header, C1FlexGrid grid)
        {
            offlineGrid.Rows.Count++;
            offlineGrid[offlineGrid.Rows.Count - 1, 0] = header;
            for (int row = grid.Rows.Fixed; row < grid.Rows.Count; row++)
            {
                offlineGrid.Rows.Count++;
                CopyRow(grid, row, offlineGrid);
            }
        }

        /// <summary>
        /// Copies the grid's row into the offline grid's last row.
        /// </summary>
        private static void CopyRow(C1FlexGrid grid, int row, C1FlexGrid offlineGrid)
        {
            for (int col = 0; col < grid.Cols.Count; col++)
            {
                offlineGrid[offlineGrid.Rows.Count - 1, col] = grid[row, col];
            }
        }

        /// <summary>
        /// A log that could not be read is reported once for all three.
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
        #endregion
    }
}
