using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors;
using System;

namespace Torlalor.INSITE.AFTHistoryVer2
{
  public interface IFeatureView
  {


    /// <summary>
    /// The title, subtitle, header, label and button text setters only place text passed in by the
    /// presenter.
    /// </summary>
    void SetTitle(string title);
    void SetSubtitle(string subTitle);
    void SetButtonText(string helpButtonText, string PrintButtonText, string SaveButtonText, string RefreshButtonText);
    void SetGroupBoxHeader(string SystemCleaningLogGridHeader);
    void SetComboBoxLabel(string SelectLog);
    /// <summary>
    /// Fills the log selector and returns the selected index, which is passed on to
    /// PopulateMaxConditionDataGrid.
    /// </summary>
    int SetComboboxValues();
    /// <summary>
    /// Update the occurance log value using grid name and row values.
    /// </summary>
    /// <param name="row"></param>
    /// <param name="displayOccurrence"></param>
    /// <param name="gridName"></param>
    void UpdateLogOccurrence(int row, string displayOccurrence,string gridName);

    /// <summary>
    /// Update the ECMRunTime value using grid name and row.
    /// </summary>
    /// <param name="row"></param>
    /// <param name="displayECMRunTime"></param>
    /// <param name="gridName"></param>
    void UpdateLogECMRunTime(int row, object displayECMRunTime,string gridName);

    /// <summary>
    /// Update the ECMRealTime value using grid name and row.
    /// </summary>
    /// <param name="row"></param>
    /// <param name="displayECMRealTime"></param>
    /// <param name="gridName"></param>
    void UpdateLogECMRealTime(int row, object displayECMRealTime, string gridName);

    /// <summary>
    /// Update the Start Soot Load Level value using grid name and row.
    /// </summary>
    /// <param name="row"></param>
    /// <param name="displayStartSootLoadLevel"></param>
    /// <param name="gridName"></param>
    void UpdateLogStartSootLoadLevel(int row, object displayStartSootLoadLevel,string gridName);

    /// <summary>
    /// Update the End Soot Load Level value using grid name and row.
    /// </summary>
    /// <param name="row"></param>
    /// <param name="displayEndSootLoadLevel"></param>
    /// <param name="gridName"></param>
    void UpdateLogEndSootLoadLevel(int row, object displayEndSootLoadLevel, string gridName);

    /// <summary>
    /// Update the Sdoc It value using grid name and row.
    /// </summary>
    /// <param name="row"></param>
    /// <param name="displaySDOCIT"></param>
    /// <param name="gridName"></param>
    void UpdateLogSDOCIT(int row, object displaySDOCIT,string gridName);

    /// <summary>
    /// Update the Max Diesel Oxidation Outlet Temp value using grid name and row.
    /// </summary>
    /// <param name="row"></param>
    /// <param name="displayMaxDieselOxidationOutletTemp"></param>
    /// <param name="gridName"></param>
    void UpdateLogMaxDieselOxidationOutletTemp(int row, object displayMaxDieselOxidationOutletTemp,string gridName);

    /// <summary>
    /// Update the Max SCR Intake Temp value using grid name and row.
    /// </summary>
    /// <param name="row"></param>
    /// <param name="displayMaxSCRIntakeTemp"></param>
    /// <param name="gridName"></param>
    void UpdateLogMaxSCRIntakeTemp(int row, object displayMaxSCRIntakeTemp,string gridName);

    /// <summary>
    /// Update the System Cleaning Diff Pressure value using grid name and row.
    /// </summary>
    /// <param name="row"></param>
    /// <param name="displayMaxSystemCleanDiffPressure"></param>
    /// <param name="gridName"></param>
    void UpdateLogMaxSystemCleanDiffPressure(int row, object displayMaxSystemCleanDiffPressure,string gridName);
    /// <summary>
    /// Turns off user controls, for example after a read fails.
    /// </summary>
    void DisableUI();

    /// <summary>
    /// Event exposed for when the UI loads the page.
    /// </summary>
    event Action OnLoadUIPage;

    /// <summary>
    /// Exposed for Presenter subscription to unload the UI page.
    /// </summary>
    event Action OnUnload;

    /// <summary>
    /// Sets up the View with member data from the Model.
    /// </summary>
    event Action<IFeatureModel> SetModel;

    /// <summary>
    /// Gives the View a Presenter.
    /// </summary>
    event Action<string, IErrorDisplay, object> OnInit;

    /// <summary>
    /// Refreshes the view with the latest data from the model.
    /// </summary>
    void UpdateData();


    void UpdateUI();
     /// <summary>
     /// Must be called before the UpdateLog methods so that the rows they address already exist in
     /// the named grid.
     /// </summary>
     void SetUPGrid(int rowCount, string gridName);


  }
}
