using Torlalor.INSITE.CNL.Errors;
using System;

namespace Torlalor.INSITE.AFTSCRSystemHealthMonitor
{
  /// <summary>
  /// The page of the SCR system health monitor: it shows what the presenter hands it and tells
  /// the presenter, through its events, when it is initialized, loaded, given its model, reset by
  /// the user and unloaded.
  /// </summary>
  public interface IFeatureView
  {
    void SetButtonText(string helpButtonText, string resetButtonText);

    void SetTitle(string title);

    void SetSubtitle(string subTitle);

    void SetGroupBoxHeader(string statusHeader, string monitorsHeader);

    void SetUpGridHeader(string monitorHeaderGridName, string monitorHeaderGridValue, string monitorHeaderGridUnits);

    void ChangeStateOfResetButton(bool state);

    /// <summary>
    /// Fills the name and unit cells of a row; the grid must already have the row
    /// (SetMonitorGridRowCount).
    /// </summary>
    void UpdateMonitorGrid(int row, string displayName, string unit);

    void UpdateStatusArea(string status);

    void UpdateMonitorGridParameterValue(int row, string value);

    void SetMonitorGridRowCount(int rowCount);

    event Action OnLoadUIPage;

    event Action OnUnload;

    event Action<IFeatureModel> SetModel;

    event Action<string, IErrorDisplay, object> OnInit;

    /// <summary>
    /// The user asked for the monitor to be reset.
    /// </summary>
    event Action OnStartFeature;

    event Action OnStopFeature;

    event Action OnResetParameters;
  }
}
