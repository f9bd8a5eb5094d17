using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Torlalor.INSITE.AFTSCRSystemHealthMonitor
{
  /// <summary>
  /// Joins the SCR system health monitor page and its model: handles the page's events, fills
  /// the page from the model and shows the model's monitor updates and errors on the page's
  /// thread.
  /// </summary>
  public sealed class FeaturePresenter : IFeaturePresenter
  {
    #region Private Attributes

    /// <summary>
    /// Row 0 of the monitor grid is its header.
    /// </summary>
    private const int HeaderRowCount = 1;

    private readonly IFeatureView mView;

    private IFeatureModel mModel;

    private IErrorDisplay mErrorDisplay;

    private ILocalizedStringProvider mLocalizer;

    /// <summary>
    /// The grid row of each monitored parameter.
    /// </summary>
    private readonly Dictionary<string, int> mRows = new Dictionary<string, int>();

    private bool mLoaded;

    #endregion // Private Attributes

    #region Constructor

    /// <summary>
    /// Handles the view's events from now on.
    /// </summary>
    public FeaturePresenter(IFeatureView featureView)
    {
      mView = featureView;
      mView.OnInit += Init;
      mView.SetModel += SetModel;
      mView.OnLoadUIPage += LoadUIPage;
      mView.OnStartFeature += StartFeature;
      mView.OnStopFeature += StopFeature;
      mView.OnResetParameters += ResetParameters;
      mView.OnUnload += Unload;
    }

    #endregion // Constructor

    #region IFeaturePresenter Implementation

    public void Init(string regKeyPath, object errorDisplayValue, object kernel)
    {
      mErrorDisplay = errorDisplayValue as IErrorDisplay;
      mLocalizer = (ILocalizedStringProvider)CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0));
      mLocalizer.StringTable = FeatureResources.ResourceManager;
    }

    public void SetModel(IFeatureModel featureModel)
    {
      mModel = featureModel;
      mModel.MonitorUpdated += OnMonitorUpdated;
      mModel.ErrorOccurred += OnErrorOccurred;
    }

    /// <summary>
    /// The texts, one grid row for each monitored parameter (name, value, unit), the monitor's
    /// status; then monitoring starts.
    /// </summary>
    public void LoadUIPage()
    {
      mView.SetTitle(GetText("Title"));
      mView.SetSubtitle(GetText("Subtitle"));
      mView.SetButtonText(GetText("Help"), GetText("ResetMonitor"));
      mView.SetGroupBoxHeader(GetText("MonitorStatus"), GetText("Monitors"));

      IList<string> parameters = mModel.MonitorParameters;
      mView.SetMonitorGridRowCount(HeaderRowCount + parameters.Count);
      mView.SetUpGridHeader(GetText("Parameter"), GetText("Value"), GetText("Unit"));
      mRows.Clear();
      for (int index = 0; index < parameters.Count; index++)
      {
        int row = HeaderRowCount + index;
        ParameterDisplayInfo displayInfo = mModel.GetParameterDisplayInfo(parameters[index]);
        mView.UpdateMonitorGrid(row, displayInfo.Text, displayInfo.Unit);
        mView.UpdateMonitorGridParameterValue(row, mModel.GetDisplayValue(parameters[index]));
        mRows.Add(parameters[index], row);
      }
      mView.UpdateStatusArea(mModel.GetDisplayValue(mModel.MonitorStatusParameter));
      mView.ChangeStateOfResetButton(true);

      mLoaded = true;
      mModel.StartMonitoring();
    }

    /// <summary>
    /// Resets the monitor; the reset button stays disabled while it runs. The status area then
    /// shows the monitor's status as the ECM gives it, or that the reset failed.
    /// </summary>
    public void StartFeature()
    {
      mView.ChangeStateOfResetButton(false);
      try
      {
        switch (mModel.ResetMonitor())
        {
          case FeatureState.ResetComplete:
            mView.UpdateStatusArea(mModel.GetDisplayValue(mModel.MonitorStatusParameter));
            break;
          case FeatureState.ResetFailed:
            mView.UpdateStatusArea(GetText("ResetNotDone"));
            break;
        }
      }
      finally
      {
        mView.ChangeStateOfResetButton(true);
      }
    }

    public void StopFeature()
    {
      mLoaded = false;
      if (mModel != null)
      {
        mModel.StopMonitoring();
      }
    }

    public void ResetParameters()
    {
      mRows.Clear();
      mView.SetMonitorGridRowCount(HeaderRowCount);
    }

    public void Unload()
    {
      if (mModel != null)
      {
        mModel.MonitorUpdated -= OnMonitorUpdated;
        mModel.ErrorOccurred -= OnErrorOccurred;
      }
    }

    #endregion // IFeaturePresenter Implementation

    #region Model Events

    private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
    {
      OnPage(() =>
      {
        int row;
        if (mRows.TryGetValue(e.ParameterId, out row))
        {
          mView.UpdateMonitorGridParameterValue(row, e.DisplayValue);
        }
        else if (e.ParameterId == mModel.MonitorStatusParameter)
        {
          mView.UpdateStatusArea(e.DisplayValue);
        }
      });
    }

    private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
    {
      if (mErrorDisplay != null)
      {
        mErrorDisplay.ShowError(e.Message);
      }
    }

    #endregion // Model Events

    #region Private Methods

    /// <summary>
    /// Runs the update on the page's thread (the view is a control there), while the page is
    /// loaded.
    /// </summary>
    private void OnPage(Action update)
    {
      Action show = () =>
      {
        if (mLoaded)
        {
          update();
        }
      };
      ISynchronizeInvoke page = mView as ISynchronizeInvoke;
      if (page != null && page.InvokeRequired)
      {
        page.BeginInvoke(show, null);
      }
      else
      {
        show();
      }
    }

    private string GetText(string id)
    {
      return mLocalizer.GetLocalizedString(id);
    }

    #endregion // Private Methods
  }
}
