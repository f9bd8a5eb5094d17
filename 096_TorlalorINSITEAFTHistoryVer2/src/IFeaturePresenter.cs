using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.AFTHistoryVer2
{
  /// <summary>
  /// Interface outlining the members required for a Presenter to function.
  /// </summary>
  public interface IFeaturePresenter
  {
    /// <summary>
    /// Performs initialization for the feature and stores input parameters for later use.
    /// </summary>
    /// <param name="regKeyPath">Absolute path to the DLL registry key for the feature.</param>
    /// <param name="errorDisplayValue">Message display mechanism.</param>
    /// <param name="kernel">Application kernel.</param>
    void Init(string regKeyPath, object errorDisplayValue, object kernel);

    /// <summary>
    /// Loads the UI to be displayed for the feature.
    /// </summary>
    void LoadUIPage();

    /// <summary>
    /// Gives the Presenter an implmentation of the Model.
    /// </summary>
    /// <param name="featureModel">Model which provides features with their underlying data and functions.</param>
    void SetModel(IFeatureModel featureModel);

    /// <summary>
    /// Unloads the UI.
    /// </summary>
    void Unload();
    /// <summary>
    /// The index should come from the view's combo box selection, as returned by SetComboboxValues.
    /// </summary>
    void PopulateMaxConditionDataGrid(int SelectedParameterIndex);
    void PopulateSystemCleaningDataGrid();

    /// <summary>
    /// Prints the grid passed in, so a prepared offline grid can be printed instead of the live
    /// one.
    /// </summary>
    void PrintGridData(C1FlexGrid _systemCleaningData);
    void SaveLogDataIntoCsv(string filePath);
    /// <summary>
    /// Returns a grid built from the one passed in for output that is not on screen.
    /// </summary>
    C1FlexGrid prepareOfflineGrid(C1FlexGrid _systemCleaningData);
    /// <summary>
    /// Must run before the grids are populated, since the model needs the connection and module to
    /// read data.
    /// </summary>
    void InitModel(object pKernel, string bstrConnetionId, int ModuleID);
    /// <summary>
    /// Returns the log data as text for printing, using the connection given rather than the one
    /// stored at Init.
    /// </summary>
    string PopulateDataForTextPrint(object pKernel, string bstrConnetionId, int ModuleID);
 }
}
