using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.SystemMonitors;
using VSPrinter8Lib;

namespace Torlalor.INSITE.SystemMonitors
{
    /// <summary>
    /// Presenter of the system monitors page: a gray row a supported and enabled TIS (feature
    /// monitor) with its name across the grid, under it a row a parameter the TIS uses (name, value,
    /// unit); the values follow the ECM while the page is open. It also gives the grid's data for
    /// text and image print.
    /// </summary>
    public class FeaturesPresenter : IFeaturesPresenter
    {
        private readonly IFeaturesView featuresView;
        private readonly ILocalizedStringProvider localizedStrings;
        private IFeaturesModel featuresModel;
        private IErrorDisplay errorDisplay;
        private string registryKeyPath;

        /// <summary>The grid row of each TIS's parameter ("tis:parameter").</summary>
        private readonly Dictionary<string, int> parameterRows = new Dictionary<string, int>();

        /// <summary>The print data: a row a TIS (its name) and a row a parameter (name, value, unit).</summary>
        private readonly List<string[]> printRows = new List<string[]>();

        /// <summary>The first error the model raised while the page was filled; None when none.</summary>
        private FeatureError readError;

        /// <summary>
        /// A presenter without a page, for the text and image print data.
        /// </summary>
        public FeaturesPresenter()
        {
            localizedStrings = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            localizedStrings.StringTable = SystemMonitorsResources.ResourceManager;
        }

        /// <summary>
        /// A presenter wired to the view's events.
        /// </summary>
        public FeaturesPresenter(IFeaturesView featuresView) : this()
        {
            this.featuresView = featuresView;
            this.featuresView.OnInit += Init;
            this.featuresView.OnLoadUIPage += LoadUIPage;
            this.featuresView.OnUnload += Unload;
            this.featuresView.SetModel += SetModel;
        }

        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            registryKeyPath = regKeyPath;
            errorDisplay = errorDisplayValue as IErrorDisplay;
        }

        /// <summary>
        /// Sets the model and listens to its values and errors; a null model is ignored.
        /// </summary>
        public void SetModel(IFeaturesModel featureModel)
        {
            if (featureModel != null)
            {
                Unsubscribe();
                featuresModel = featureModel;
                featuresModel.MonitorUpdated += FeaturesModel_MonitorUpdated;
                featuresModel.ErrorOccurred += FeaturesModel_ErrorOccurred;
            }
        }

        /// <summary>
        /// A model of the presenter's own on the given kernel, connection and ECU.
        /// </summary>
        public void InitModel(object pKernel, string bstrConnetionId, int ModuleID)
        {
            FeaturesModel model = new FeaturesModel();
            model.setKernel(registryKeyPath, pKernel, bstrConnetionId, ModuleID);
            SetModel(model);
        }

        /// <summary>
        /// The page's texts, then the grid: a gray merged row a TIS shown, a row a parameter with its
        /// value read from the ECM; then the values are followed. Without a model the page is disabled.
        /// </summary>
        public void LoadUIPage()
        {
            featuresView.SetTitle(GetText("Title"));
            featuresView.SetSubtitle(GetText("Subtitle"));
            featuresView.SetButtonText(GetText("HelpButton"), GetText("PrintButton"));
            featuresView.SetMonitorGridHeader(GetText("ParameterColumn"), GetText("ValueColumn"), GetText("UnitColumn"));
            if (featuresModel == null)
            {
                featuresView.DisableUI();
                return;
            }
            readError = FeatureError.None;
            featuresModel.GetSupportedEnabledTISAndParam(new List<int>());
            GetParametersValuesForImagePrint(false);
            featuresView.SetMonitorGridRowCount(printRows.Count);
            List<int> tisRows = new List<int>();
            for (int row = 0; row < printRows.Count; row++)
            {
                if (printRows[row].Length == 1)
                {
                    featuresView.ChangeRowColorToGray(row, 0, row, 2, printRows[row][0]);
                    tisRows.Add(row);
                }
                else
                {
                    featuresView.PopulateMonitorGrid(row, printRows[row][0], printRows[row][2]);
                    featuresView.UpdateGridData(row, printRows[row][1]);
                }
            }
            featuresView.RowIdsToBeMerged(tisRows);
            ShowReadError();
            featuresModel.StartMonitoring();
        }

        /// <summary>
        /// Stops listening to the view and the model.
        /// </summary>
        public void Unload()
        {
            Unsubscribe();
            if (featuresView != null)
            {
                featuresView.OnInit -= Init;
                featuresView.OnLoadUIPage -= LoadUIPage;
                featuresView.OnUnload -= Unload;
                featuresView.SetModel -= SetModel;
            }
        }

        /// <summary>
        /// A copy of the grid, its merged rows' text in the first column only.
        /// </summary>
        public C1FlexGrid prepareOfflineGrid(C1FlexGrid _monitorGridView)
        {
            C1FlexGrid offlineGrid = new C1FlexGrid();
            offlineGrid.Cols.Count = _monitorGridView.Cols.Count;
            offlineGrid.Rows.Count = _monitorGridView.Rows.Count;
            for (int row = 0; row < _monitorGridView.Rows.Count; row++)
            {
                for (int col = 0; col < _monitorGridView.Cols.Count; col++)
                {
                    bool merged = col > 0 && Equals(_monitorGridView[row, col], _monitorGridView[row, 0]);
                    offlineGrid[row, col] = merged ? null : _monitorGridView[row, col];
                }
            }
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

        /// <summary>
        /// The print data from the model's TIS shown: a row a TIS (its name), then a row a parameter
        /// it uses (name, the value read from the ECM or N/A, unit); for the page, the parameters'
        /// grid rows are kept too.
        /// </summary>
        public void GetParametersValuesForImagePrint(bool isDataForTextPrint)
        {
            printRows.Clear();
            if (!isDataForTextPrint)
            {
                parameterRows.Clear();
            }
            foreach (int tisId in featuresModel.SupportedAndEnabledTISIdList)
            {
                printRows.Add(new[] { featuresModel.GetParameterDisplayInfo(tisId.ToString(CultureInfo.InvariantCulture)).DisplayName });
                foreach (string parameterId in featuresModel.SupportedMonitorParametersList[tisId].Keys)
                {
                    ParameterDisplayInfo info = featuresModel.GetParameterDisplayInfo(parameterId);
                    IParameter parameter = featuresModel.GetParameterDisplayValue(int.Parse(parameterId, CultureInfo.InvariantCulture));
                    if (!isDataForTextPrint)
                    {
                        parameterRows[tisId + ":" + parameterId] = printRows.Count;
                    }
                    printRows.Add(new[] { info.DisplayName, parameter == null ? GetText("NotAvailable") : parameter.DisplayValue, info.DisplayUnits });
                }
            }
        }

        /// <summary>
        /// The grid's data as text, read by a model on the given kernel, connection and ECU: a line a
        /// TIS and a line a parameter (name, value, unit), the cells separated by tabs.
        /// </summary>
        public string PopulateDataForTextPrint(object pKernel, string bstrConnetionId, int ModuleID)
        {
            InitModel(pKernel, bstrConnetionId, ModuleID);
            featuresModel.GetSupportedEnabledTISAndParam(new List<int>());
            GetParametersValuesForImagePrint(true);
            return string.Join(Environment.NewLine, printRows.Select(row => string.Join("\t", row).TrimEnd('\t')));
        }

        private void ShowReadError()
        {
            if (readError != FeatureError.None && errorDisplay != null)
            {
                errorDisplay.Show(string.Format(CultureInfo.CurrentCulture, GetText(readError.ToString()), (int)readError), GetText("Title"));
            }
        }

        private void Unsubscribe()
        {
            if (featuresModel != null)
            {
                featuresModel.MonitorUpdated -= FeaturesModel_MonitorUpdated;
                featuresModel.ErrorOccurred -= FeaturesModel_ErrorOccurred;
            }
        }

        private string GetText(string id)
        {
            return localizedStrings.GetLocalizedString(id);
        }

        /// <summary>
        /// A monitored value goes to its parameter's row under the TIS.
        /// </summary>
        private void FeaturesModel_MonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            for (int index = 0; index < e.ParameterIds.Length && featuresView != null; index++)
            {
                int row;
                if (parameterRows.TryGetValue(e.TisId + ":" + e.ParameterIds[index].ToString(CultureInfo.InvariantCulture), out row))
                {
                    featuresView.UpdateGridData(row, string.IsNullOrEmpty(e.Values[index]) ? GetText("NotAvailable") : e.Values[index]);
                }
            }
        }

        /// <summary>
        /// The first error while the page is filled is kept, to be shown once.
        /// </summary>
        private void FeaturesModel_ErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            if (readError == FeatureError.None)
            {
                readError = e.Error;
            }
        }
    }
}
