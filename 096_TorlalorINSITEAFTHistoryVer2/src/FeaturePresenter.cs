using System;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using System.Collections.Generic;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using System.Drawing.Printing;
using Printing;
using System.Globalization;
using System.Linq;
using Torlalor.INSITE.CNL.Factory;

namespace Torlalor.INSITE.AFTHistoryVer2
{
    /// <summary>
    /// Presenter for the aftertreatment history page, sitting between IFeatureView and
    /// IFeatureModel. The throttle, boost pressure and exhaust lists below keep each event category
    /// separate, so each grid can be filled from its own list.
    /// </summary>
    public class FeaturePresenter : ECMPropertyPageHelper, IFeaturePresenter
    {
        /// <summary>
        /// This starts as null, so any member that reads it must only run after a view has been
        /// assigned.
        /// </summary>
        private IFeatureView _featureView = null;
        /// <summary>
        /// This starts as null until SetModel supplies a model, so model calls must come after
        /// SetModel.
        /// </summary>
        private IFeatureModel _featureModel = null;
        private ILocalizedStringProvider _systemCleaningTextProvider;
        /// <summary>
        /// This lock object is created once per instance, so every lock taken on it shares one
        /// monitor. It is not readonly, so assigning a new object would let two threads hold
        /// different locks at the same time.
        /// </summary>
        private object syncObject = new object();
        /// <summary>
        /// This has no value until one is assigned, so error reporting through it needs that
        /// assignment to happen first.
        /// </summary>
        private IErrorDisplay _errorDisplay;
        /// <summary>
        /// This holds registry key path for user settings
        /// </summary>
        private string _userSettingsKey = string.Empty;
        /// <summary>
        /// This is list use to keep track of throttle event
        /// </summary>
        List<FeatureParameters> throttleParameters = new List<FeatureParameters>();
        /// <summary>
        /// This is list use to keep track of boost pressure event
        /// </summary>
        List<FeatureParameters> boostPressureListParameters = new List<FeatureParameters>();
        /// <summary>
        /// This is list use to keep track of exhause event
        /// </summary>
        List<FeatureParameters> exhaustParameters = new List<FeatureParameters>();

        /// <summary>
        /// The parameterless constructor leaves the view, the model and the error display at their
        /// null or unset defaults, and the three event lists empty.
        /// </summary>
        public FeaturePresenter()
        {
            _systemCleaningTextProvider = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            _systemCleaningTextProvider.StringTable = FeatureResources.ResourceManager;
        }
        /// <summary>
        /// Featrue presenter parameteerised constructor
        /// </summary>
        /// <param name="featureView">
        /// This holds the refence object of featureview
        /// </param>
        public FeaturePresenter(IFeatureView featureView) : this()
        {
            _featureView = featureView;
            _featureView.SetModel += SetModel;
            _featureView.OnInit += Init;
            _featureView.OnLoadUIPage += LoadUIPage;
            _featureView.OnUnload += Unload;
        }
        /// <summary>
        /// this methos set the dependency with model
        /// </summary>
        /// <param name="featureModel">
        /// featurw mopdel
        /// </param>
        public void SetModel(IFeatureModel featureModel)
        {
            if (featureModel != null)
            {
                _featureModel = featureModel;
                _featureModel.ErrorOccurred -= _featureView_RunButtonClicked;
                _featureModel.ErrorOccurred += _featureView_RunButtonClicked;
            }
        }
        /// <summary>
        /// this method load UI page
        /// </summary>
        public void LoadUIPage()
        {
            _featureView.SetTitle(GetText("Title"));
            _featureView.SetSubtitle(GetText("Subtitle"));
            _featureView.SetButtonText(GetText("HelpButton"), GetText("PrintButton"), GetText("SaveButton"), GetText("RefreshButton"));
            _featureView.SetGroupBoxHeader(GetText("SystemCleaningLogHeader"));
            _featureView.SetComboBoxLabel(GetText("SelectLog"));
            _featureView.UpdateData();
        }
        /// <summary>
        /// This method handle initialization of properties
        /// </summary>
        /// <param name="regKeyPath">Registry Key Path</param>
        /// <param name="errorDisplayValue">Error Display value</param>
        /// <param name="kernel">Kernel</param>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            _userSettingsKey = regKeyPath;
            _errorDisplay = errorDisplayValue as IErrorDisplay;
        }

        /// <summary>
        /// Populating data for the non custom parameters
        /// to parameter grid
        /// </summary>
        /// <param name="SelectedParameterIndex">
        /// Selected Parameter Id
        /// </param>
        public void PopulateMaxConditionDataGrid(int SelectedParameterIndex)
        {
            if (_featureView == null || _featureModel == null)
            {
                return;
            }
            ICollection<FeatureParameters> logs = SelectedParameterIndex < 0 ? new List<FeatureParameters>() : _featureModel.InternalReadLogStruct(SelectedParameterIndex);
            _featureView.SetUPGrid(logs.Count, MaxConditionGrid);
            foreach (FeatureParameters log in logs)
            {
                _featureView.UpdateLogOccurrence(0, Occurrence(SelectedParameterIndex), MaxConditionGrid);
                _featureView.UpdateLogSDOCIT(0, log.SDOCIT, MaxConditionGrid);
                _featureView.UpdateLogMaxDieselOxidationOutletTemp(0, log.MaxDieselOxidationOutletTemp, MaxConditionGrid);
                _featureView.UpdateLogMaxSCRIntakeTemp(0, log.MaxSCRIntakeTemp, MaxConditionGrid);
                _featureView.UpdateLogMaxSystemCleanDiffPressure(0, log.MaxSystemCleanDiffPressure, MaxConditionGrid);
            }
        }
        /// <summary>
        /// To print the datagrid data.
        /// This method first fills the data to a local grid,
        /// then print the filled grid using system print feature
        /// </summary>
        /// <param name="offlineGrid">
        /// OfflineGrid as parameter
        /// </param>
        public void PrintGridData(C1FlexGrid offlineGrid)
        {
            PrintSettings settings = pdSystemCollaborationAllData();
            pdAllSystemCleaning_BeginPrint(settings, ref offlineGrid);
            settings.Print();
        }
        /// <summary>
        /// This method prepares the offline grid
        /// </summary>
        /// <param name="_systemCleaningData">
        /// System cleaning data as parameter
        /// </param>
        /// <returns>
        /// Returns the Offline grid
        /// </returns>
        public C1FlexGrid prepareOfflineGrid(C1FlexGrid _systemCleaningData)
        {
            C1FlexGrid offlineGrid = new C1FlexGrid();
            List<string[]> rows = ReadRows(_featureModel);
            offlineGrid.Cols.Count = rows[0].Length;
            offlineGrid.Rows.Count = rows.Count;
            for (int row = 0; row < rows.Count; row++)
            {
                for (int col = 0; col < rows[row].Length; col++)
                {
                    offlineGrid[row, col] = row < _systemCleaningData.Rows.Count && col < _systemCleaningData.Cols.Count
                        ? _systemCleaningData[row, col] : rows[row][col];
                }
            }
            return offlineGrid;
        }
        /// <summary>
        /// This function unloads the presenter
        /// </summary>
        public void Unload()
        {
            if (_featureModel != null)
            {
                _featureModel.ErrorOccurred -= _featureView_RunButtonClicked;
            }
            _featureView.SetModel -= SetModel;
            _featureView.OnInit -= Init;
            _featureView.OnLoadUIPage -= LoadUIPage;
            _featureView.OnUnload -= Unload;
        }
        #region Printing Logic
        /// <summary>
        /// Begin printing of the Print document.
        /// </summary>
        /// <param name="e">The print settings</param>
        /// <param name="offlineGrid">Reference of offline grid</param>
        void pdAllSystemCleaning_BeginPrint(PrintSettings e, ref C1FlexGrid offlineGrid)
        {
            offlineGrid = offlineGrid ?? new C1FlexGrid();
            e.Grid = offlineGrid;
            e.CurrentRow = 0;
        }
        /// <summary>
        /// This method opens Print Dialog
        /// </summary>
        /// <returns>
        /// Returns the print dilog for printing calla down. 
        /// </returns>
        private PrintDialog OpenPrintDialog()
        {
            return new PrintDialog { UseEXDialog = true, AllowSomePages = false };
        }
        /// <summary>
        /// This method creates new print document with appropriate
        /// event-handler for printing all the system cleaning data
        /// </summary>
        /// <returns>
        /// Returns the print settings for printing all the data.
        /// </returns>
        private PrintSettings pdSystemCollaborationAllData()
        {
            PrintSettings settings = new PrintSettings();
            settings.Printer.DocName = GetDocName();
            settings.BeginPrint += pdSystemCleaningAllEventData_BeginPrint;
            settings.PrintPage += pdSystemCollaborationAllData_PrintPage;
            settings.EndPrint += pdSystemCleaningAllEventData_EndPrint;
            return settings;
        }
        /// <summary>
        /// This method decide start of new Page
        /// to be printed
        /// </summary>
        /// <param name="e">The print settings</param>
        void pdSystemCleaningAllEventData_BeginPrint(PrintSettings e)
        {
            e.Printer.StartDoc();
            e.Printer.Paragraph = GetDocName();
            e.Printer.Paragraph = string.Empty;
        }
        /// <summary>
        /// This method handles the end of printing
        /// </summary>
        /// <param name="e">The print settings</param>
        void pdSystemCleaningAllEventData_EndPrint(PrintSettings e)
        {
            e.Printer.EndDoc();
        }

        /// <summary>
        /// This method is used to get the document name
        /// </summary>
        /// <returns>
        /// Returns document name.
        /// </returns>
        private static string GetDocName()
        {
            return FeatureResources.ResourceManager.GetString("Title", CultureInfo.CurrentUICulture);
        }
        /// <summary>
        /// This method prints the grid using default paper source
        /// </summary>
        /// <param name="e">The print settings</param>
        void pdSystemCollaborationAllData_PrintPage(PrintSettings e)
        {
            for (; e.CurrentRow < e.Grid.Rows.Count; e.CurrentRow++)
            {
                string[] cells = new string[e.Grid.Cols.Count];
                for (int col = 0; col < cells.Length; col++)
                {
                    cells[col] = Convert.ToString(e.Grid[e.CurrentRow, col], CultureInfo.CurrentCulture);
                }
                e.Printer.Paragraph = string.Join("\t", cells).TrimEnd('\t');
            }
        }
        /// <summary>
        /// This is callback from one of the button events
        /// </summary>
        /// <param name="e">
        /// object as parameter
        /// </param>
        private static void PrintPreviewDialog1_StartPagePreview(object e)
        {

        }
        /// <summary>
        /// This is callback from one of the button events
        /// </summary>
        /// <param name="e">
        /// odject as parameter
        /// </param>
        private static void PrintPreviewDialog1_EndPagePreview(object e)
        {

        }
        /// <summary>
        /// This is callback from one of the button events
        /// </summary>
        /// <param name="e">
        /// parameters as e
        /// </param>
        private string PrintingCallback(object e)
        {
            return GetDocName();
        }
        #endregion

        /// <summary>
        /// Method for populating Dummy data for 
        /// System cleaning results grid
        /// </summary>
        /// <param name="e">
        /// Error object
        /// </param>
        /// <param name="o">
        /// Argument as parameter
        /// </param>
        void _featureView_RunButtonClicked(object e, FeatureErrorOccurredEventArgs o)
        {
            lock (syncObject)
            {
                if (readError != FeatureError.None)
                {
                    return;
                }
                readError = o.Error;
            }
            if (_errorDisplay != null)
            {
                _errorDisplay.Show(string.Format(CultureInfo.CurrentCulture, GetText(o.Error.ToString()), (int)o.Error), GetText("Title"));
            }
            _featureView?.DisableUI();
        }

        /// <summary>
        /// Method to Display Empty System Cleaning Results.
        /// </summary>
        public void PopulateSystemCleaningDataGrid()
        {
            if (_featureView == null || _featureModel == null)
            {
                return;
            }
            readError = FeatureError.None;
            int row = 0;
            ICollection<FeatureParameters> logs = _featureModel.InternalReadLogArray();
            _featureView.SetUPGrid(logs.Count, SystemCleaningGrid);
            foreach (FeatureParameters log in logs)
            {
                string[] cells = LogCells(row, log);
                _featureView.UpdateLogOccurrence(row, cells[0], SystemCleaningGrid);
                _featureView.UpdateLogECMRunTime(row, cells[1], SystemCleaningGrid);
                _featureView.UpdateLogECMRealTime(row, cells[2], SystemCleaningGrid);
                _featureView.UpdateLogStartSootLoadLevel(row, log.StartSootLoadLevel, SystemCleaningGrid);
                _featureView.UpdateLogEndSootLoadLevel(row++, log.EndSootLoadLevel, SystemCleaningGrid);
            }
        }

        /// <summary>
        /// Method for saving Sytem cleaning data into CSV file.
        /// </summary>
        /// <param name="filePath">
        /// FileName Path as parameter
        /// </param>
        public void SaveLogDataIntoCsv(string filePath)
        {
            File.WriteAllLines(filePath, ReadRows(_featureModel).Select(row => string.Join(",", row.Select(CsvCell))));
        }

        /// <summary>
        /// Method for setting kernel values in the model
        /// </summary>
        /// <param name="pKernel">
        ///  the kernel value as COM object.
        /// </param>
        /// <param name="bstrConnetionId">
        /// String value.
        /// </param>
        /// <param name="ModuleID">
        /// Integer value
        /// </param>
        public void InitModel(object pKernel, string bstrConnetionId, int ModuleID)
        {
            FeatureModel model = new FeatureModel();
            model.setKernel(_userSettingsKey, pKernel, bstrConnetionId, ModuleID);
            SetModel(model);
        }

        /// <summary>
        /// Method for exporting Total Exhaust History into Text.
        /// </summary>
        /// <param name="pKernel"> COM object to Kernel</param>
        /// <param name="bstrConnetionId">string value</param>
        /// <param name="ModuleID">integer value</param>
        /// <returns>string value</returns>
        public string PopulateDataForTextPrint( object pKernel, string bstrConnetionId, int ModuleID)
        {
            FeatureModel model = new FeatureModel();
            model.ErrorOccurred += _featureView_RunButtonClicked;
            model.setKernel(_userSettingsKey, pKernel, bstrConnetionId, ModuleID);
            readError = FeatureError.None;
            return string.Join(Environment.NewLine, ReadRows(model).Select(row => string.Join("\t", row)));
        }

        #region Rows
        /// <summary>
        /// The grids' names in the view.
        /// </summary>
        private const string SystemCleaningGrid = "gridSystemCleaning";
        private const string MaxConditionGrid = "gridMaxCondition";

        /// <summary>
        /// The code of the first read error since the logs were last read; None when none.
        /// </summary>
        private FeatureError readError;

        /// <summary>
        /// The logs the model reads, a row a log under the column headers: occurrence, ECM run
        /// time, ECM real time, start and end soot load, then the maximum conditions.
        /// </summary>
        private List<string[]> ReadRows(IFeatureModel model)
        {
            List<string[]> rows = new List<string[]>
            {
                new[] { "OccurrenceColumn", "ECMRunTimeColumn", "ECMRealTimeColumn", "StartSootLoadColumn", "EndSootLoadColumn",
                    "SDOCITColumn", "MaxDOCOutletColumn", "MaxSCRIntakeColumn", "MaxDiffPressureColumn" }.Select(GetText).ToArray()
            };
            int index = 0;
            foreach (FeatureParameters log in model == null ? new List<FeatureParameters>() : model.InternalReadLogArray())
            {
                rows.Add(LogCells(index++, log).Concat(new[] { log.SDOCIT, log.MaxDieselOxidationOutletTemp, log.MaxSCRIntakeTemp, log.MaxSystemCleanDiffPressure }
                    .Select(value => value.ToString(CultureInfo.InvariantCulture))).ToArray());
            }
            return rows;
        }

        /// <summary>
        /// A log's first cells: its occurrence, the ECM run time (hh:mm:ss), the ECM real time
        /// (UTC) and the soot loads.
        /// </summary>
        private string[] LogCells(int index, FeatureParameters log)
        {
            TimeSpan runTime = TimeSpan.FromSeconds(log.ECMRunTime);
            return new[]
            {
                Occurrence(index),
                string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00}", Math.Floor(runTime.TotalHours), runTime.Minutes, runTime.Seconds),
                new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(log.ECMRealTime).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                log.StartSootLoadLevel.ToString(CultureInfo.InvariantCulture),
                log.EndSootLoadLevel.ToString(CultureInfo.InvariantCulture)
            };
        }

        private string Occurrence(int index)
        {
            return string.Format(CultureInfo.CurrentCulture, GetText("Occurrence"), index + 1);
        }

        private static string CsvCell(string cell)
        {
            return cell.IndexOfAny(new[] { ',', '"' }) < 0 ? cell : "\"" + cell.Replace("\"", "\"\"") + "\"";
        }

        private string GetText(string id)
        {
            return _systemCleaningTextProvider.GetLocalizedString(id);
        }
        #endregion
    }
}
