namespace Torlalor.INSITE.FuelSystemPerformanceMonitor
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;
    using C1.Win.C1FlexGrid;
    using Torlalor.INSITE.CNL.Errors;
    using Torlalor.INSITE.CNL.SpecialFeatures;
    using VSPrinter8Lib;

    /// <summary>
    /// Joins the fuel system performance monitor page and its model: the page shows the engine
    /// information and the performance monitor read from the ECM, Reset resets the monitor's
    /// counters on the ECM and shows them again, Export writes both grids to CSV files. The
    /// model's errors are said in the status area (and on the error display, when one is given).
    /// </summary>
    public class FSPMFeaturesPresenter : IFSPMFeaturesPresenter
    {
        private const int ResetSuccess = 0;

        private readonly IFSPMFeaturesView view;

        private IFSPMFeaturesModel model;

        private IErrorDisplay errorDisplay;

        /// <summary>
        /// A presenter that handles the page's events; the page raising OnInit gives its registry
        /// key path and kernel.
        /// </summary>
        public FSPMFeaturesPresenter(IFSPMFeaturesView view)
        {
            this.view = view;
            view.OnInit += (sender, e) => Init(((ECMPropertyPage)sender).RegistryKeyPath, null, ((ECMPropertyPage)sender).Kernel);
            view.SetModel += (sender, e) => SetModel(e.ModelObject);
            view.OnLoadUIPage += (sender, e) => LoadUIPage();
            view.OnUnload += (sender, e) => Unload();
        }

        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            errorDisplay = errorDisplayValue as IErrorDisplay;
        }

        public void SetModel(IFSPMFeaturesModel featureModel)
        {
            model = featureModel;
            model.ErrorOccurred += OnModelErrorOccurred;
        }

        /// <summary>
        /// Shows the page's texts and both grids; on an image connection there is nothing to reset
        /// or export, so the instructions and buttons are hidden and the grids disabled.
        /// </summary>
        public void LoadUIPage()
        {
            view.SetTitle(FSPMLocalizedStrings.TITLE_FSPM);
            view.SetSubtitle(Text("Subtitle"));
            view.SetButtonText(Text("Help"), Text("Export"), Text("Reset"), Text("Show"));
            view.SetInstruction(Text("Instruction"), Text("InstructionText"));
            view.SetStatusTitle(Text("Status"));
            view.SetEngineInformationGrid(Text("EngineInformation"), Text("Parameter"), Text("Value"));
            view.SetPerformanceMonitorGrid(Text("PerformanceMonitor"), Text("Parameter"), Text("Value"));
            ShowGrids();
            if (model.IsImageConnection())
            {
                view.HideInstructionBox();
                view.ChangeResetBtnState(false);
                view.DisableUI();
            }
        }

        public void Unload()
        {
            if (model != null)
            {
                model.ErrorOccurred -= OnModelErrorOccurred;
                model = null;
            }
        }

        /// <summary>
        /// Writes both grids, read from the ECM now, to FSPM_EngineInformation_&lt;time&gt;.csv and
        /// FSPM_PerformanceMonitor_&lt;time&gt;.csv in the model's export folder, and says where; a
        /// failure is said through the model's error.
        /// </summary>
        public void Export()
        {
            string folder = model.GetCSVFileLocation();
            string time = DateTime.Now.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture);
            if (model.Export(Path.Combine(folder, "FSPM_EngineInformation_" + time + ".csv"), Path.Combine(folder, "FSPM_PerformanceMonitor_" + time + ".csv")))
            {
                view.UpdateStatusArea(Text("Exported") + " " + folder);
            }
        }

        /// <summary>
        /// Prints the grid under the title, a line a row, its cells separated by tabs.
        /// </summary>
        public void PrintGridData(C1FlexGrid offlineGrid)
        {
            Document(offlineGrid, false);
        }

        /// <summary>
        /// Shows the grid's print in a preview window.
        /// </summary>
        public void PrintPreview(C1FlexGrid offlineGrid)
        {
            Form preview = new Form { Text = FSPMLocalizedStrings.TITLE_FSPM, Size = new System.Drawing.Size(640, 480) };
            VSPrinter printer = Document(offlineGrid, true);
            printer.Dock = DockStyle.Fill;
            preview.Controls.Add(printer);
            preview.Show();
        }

        /// <summary>
        /// One grid of the two: the engine information's rows, then the performance monitor's.
        /// </summary>
        public C1FlexGrid PrepareOfflineGrid(C1FlexGrid _MonitorGridData, C1FlexGrid _performanceData)
        {
            C1FlexGrid offlineGrid = new C1FlexGrid();
            offlineGrid.Cols.Count = 2;
            offlineGrid.Rows.Count = 0;
            foreach (C1FlexGrid grid in new[] { _MonitorGridData, _performanceData })
            {
                for (int row = 0; row < grid.Rows.Count; row++)
                {
                    offlineGrid.Rows.Count++;
                    offlineGrid[offlineGrid.Rows.Count - 1, 0] = grid[row, 0];
                    offlineGrid[offlineGrid.Rows.Count - 1, 1] = grid[row, 1];
                }
            }
            return offlineGrid;
        }

        /// <summary>
        /// Resets the counters on the ECM, the button faded while it runs; once reset, both grids
        /// are read again. A reset the ECM refuses is said in the status area.
        /// </summary>
        public void ResetClicked()
        {
            view.ChangeResetBtnFade(false);
            if (model.PerformReset() == ResetSuccess)
            {
                view.UpdateStatusArea(Text("ResetComplete"));
                ShowGrids();
            }
            else
            {
                view.UpdateStatusArea(Text("ResetFailed"));
            }
            view.ChangeResetBtnFade(true);
        }

        private void ShowGrids()
        {
            view.PopulateEngineInformationGrid(model.GetEngineInformationGridData());
            view.PopulatePerformanceMonitorGrid(model.GetPerformanceMonitorGridData());
        }

        private VSPrinter Document(C1FlexGrid grid, bool preview)
        {
            VSPrinter printer = new VSPrinter { DocName = FSPMLocalizedStrings.TITLE_FSPM, Preview = preview };
            printer.StartDoc();
            printer.Paragraph = FSPMLocalizedStrings.TITLE_FSPM;
            for (int row = 0; row < grid.Rows.Count; row++)
            {
                printer.Paragraph = Convert.ToString(grid[row, 0], CultureInfo.CurrentCulture) + "\t" + Convert.ToString(grid[row, 1], CultureInfo.CurrentCulture);
            }
            printer.EndDoc();
            return printer;
        }

        /// <summary>
        /// A value that cannot be read leaves nothing whole to export.
        /// </summary>
        private void OnModelErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            view.UpdateStatusArea(Text(e.Error.ToString()));
            if (e.Error == FSPMFeatureError.FailedToReadParameterData)
            {
                view.DisableExportButton();
            }
            if (errorDisplay != null)
            {
                errorDisplay.ShowError((int)e.Error);
            }
        }

        private static string Text(string key)
        {
            return FSPMLocalizedStrings.GetString(key);
        }
    }
}
