namespace Torlalor.INSITE.FuelSystemPerformanceMonitor
{
    using C1.Win.C1FlexGrid;

    /// <summary>
    /// Interface for FSPM Features Presenter.
    /// </summary>
    public interface IFSPMFeaturesPresenter
    {
        /// <summary>
        /// To initialize the Features UI page.
        /// </summary>
        /// <param name="regKeyPath">Register file path.</param>
        /// <param name="errorDisplayValue">Error display value</param>
        /// <param name="kernel">Kernel.</param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// Load Fuel System Performance Monitor Feature Status UI page.
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Update Fuel System Performance Monitor feature model object.
        /// </summary>
        /// <param name="featureModel">Fuel System Performance Monitor feature model object.</param>
        void SetModel(IFSPMFeaturesModel featureModel);

        /// <summary>
        /// Unload Fuel System Performance Monitor feature.
        /// </summary>
        void Unload();

        /// <summary>
        /// To export the data present in Engine Information and Performance grid.
        /// </summary>
        void Export();

        /// <summary>
        /// Print the flex grid (Grids merged and placed in one grid)
        /// </summary>
        /// <param name="offlineGrid">Instance of the Grid</param>
        void PrintGridData(C1FlexGrid offlineGrid);

        /// <summary>
        /// Print Preview the flex grid (Grids merged and placed in one grid)
        /// </summary>
        /// <param name="offlineGrid">Instance of the Grid</param>
        void PrintPreview(C1FlexGrid offlineGrid);

        /// <summary>
        /// Merge FSPM Engine information and performance grid in offline mode.
        /// </summary>
        /// <param name="_MonitorGridData">Engine information grid data</param>
        /// <param name="_performanceData">Performance monitor grid data</param>
        /// <returns>Merged grid</returns>
        C1FlexGrid PrepareOfflineGrid(C1FlexGrid _MonitorGridData, C1FlexGrid _performanceData);

        /// <summary>
        /// Invokes reset operations on click of reset performance counter button.
        /// </summary>
        void ResetClicked();
    }
}
