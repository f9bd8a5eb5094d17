using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.AFTSCRSystemHealthMonitor
{
  /// <summary>
  /// The helper of the SCR system health monitor page: reads the monitor's status and the SCR
  /// values from the ECM through the helper's data service, monitors them and runs the monitor's
  /// reset. The page takes it as its help provider too.
  /// </summary>
  [ComVisible(true)]
  [ProgId("Torlalor.AFTSCRSystemHealthMonitorModel.1")]
  [Guid("3D0E7B52-6A4C-4F8E-9C21-47B5E0A3C1F7")]
  [ClassInterface(ClassInterfaceType.None)]
  public class FeatureModel : ECMPropertyPageHelper, IFeatureModel, ICustomHelpProvider
  {
    #region Private Attributes

    private static readonly string[] mMonitorParameters =
    {
      FeatureTokens.AFTSCRConversionEfficiency,
      FeatureTokens.AFTIntakeNOxCorrected,
      FeatureTokens.AFTOutletNOxCorrected,
      FeatureTokens.AFTDieselExhaustFluidQuality
    };

    private IECUDataService mDataService;

    private IMonitorManager mMonitorManager;

    private ILocalizedStringProvider mLocalizer;

    private bool mMonitoring;

    #endregion // Private Attributes

    #region Events

    public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

    public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

    #endregion // Events

    #region Constructor

    /// <summary>
    /// Parameterless, so the host can create it by its ProgId.
    /// </summary>
    public FeatureModel()
    {
    }

    #endregion // Constructor

    #region ECMPropertyPageHelper Implementation

    protected override void Init(string regKeyPath)
    {
      base.Init(regKeyPath);
      mDataService = (IECUDataService)GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
      mMonitorManager = (IMonitorManager)GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
      mLocalizer = (ILocalizedStringProvider)CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0));
      mLocalizer.StringTable = FeatureResources.ResourceManager;
    }

    protected override void UnLoad()
    {
      StopMonitoring();
      base.UnLoad();
    }

    #endregion // ECMPropertyPageHelper Implementation

    #region IFeatureModel Implementation

    public IList<string> MonitorParameters
    {
      get { return mMonitorParameters; }
    }

    public string MonitorStatusParameter
    {
      get { return FeatureTokens.MonitorStatus; }
    }

    /// <summary>
    /// The parameter's name and unit as the metadata gives them for the ECM.
    /// </summary>
    public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
    {
      int id = Convert.ToInt32(parameterId, CultureInfo.InvariantCulture);
      IECU ecu = ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId);
      IParameter parameter = mDataService.ReadParameter(id);
      return new ParameterDisplayInfo
      {
        Text = ECMServices.MetadataServices.GetParameterDisplayNameInEnglish(id, ecu == null ? 0 : ecu.ECUType),
        Unit = ECMServices.MetadataServices.GetUnitShortNameInEnglish(parameter.UnitId)
      };
    }

    public string GetDisplayValue(string parameterId)
    {
      return mDataService.ReadParameter(Convert.ToInt32(parameterId, CultureInfo.InvariantCulture)).DisplayValue;
    }

    /// <summary>
    /// Monitors the grid's parameters and the status; each new value is read again through the
    /// data service, so it is shown as the metadata describes it.
    /// </summary>
    public void StartMonitoring()
    {
      if (mMonitoring)
      {
        return;
      }
      mMonitoring = true;
      foreach (string token in AllMonitored())
      {
        IMonitor monitor = mMonitorManager.GetMonitor(token);
        monitor.DataChanged += OnMonitorDataChanged;
        monitor.Start(FeatureTokens.MonitorPollingRate, FeatureTokens.MonitorUpdateRate);
      }
    }

    public void StopMonitoring()
    {
      if (!mMonitoring)
      {
        return;
      }
      mMonitoring = false;
      foreach (string token in AllMonitored())
      {
        IMonitor monitor = mMonitorManager.GetMonitor(token);
        monitor.Stop();
        monitor.DataChanged -= OnMonitorDataChanged;
      }
    }

    /// <summary>
    /// Asks the user first (No is the default); then runs the reset operation. A reset the ECM
    /// refuses or fails is reported through ErrorOccurred.
    /// </summary>
    public FeatureState ResetMonitor()
    {
      if (ShowMessageBox(mLocalizer.GetLocalizedString("ResetQuestion"), MessageButtons.YesNo, MessageDefaultButton.Second) != MessageResult.Yes)
      {
        return FeatureState.Cancelled;
      }

      Operation reset = EventLog.BeginOperation("ResetMonitor");
      try
      {
        IGroup outParams;
        int result = mDataService.ExecuteOperation(FeatureTokens.ResetOperationID, new ParameterValueGroup(), out outParams);
        if (result != 0)
        {
          RaiseErrorOccurred(string.Format(CultureInfo.CurrentCulture, mLocalizer.GetLocalizedString("ResetFailedCode"), result));
          return FeatureState.ResetFailed;
        }
        return FeatureState.ResetComplete;
      }
      catch (ECMServicesException ex)
      {
        HandleException(ex);
        RaiseErrorOccurred(string.Format(CultureInfo.CurrentCulture, mLocalizer.GetLocalizedString("ResetFailed"), ex.Message));
        return FeatureState.ResetFailed;
      }
      finally
      {
        EventLog.CommitOperation(reset);
      }
    }

    #endregion // IFeatureModel Implementation

    #region ICustomHelpProvider Implementation

    /// <summary>
    /// The feature ships no help file: the request is written to the log.
    /// </summary>
    public void ShowHelp(IHelpInformation helpInformation)
    {
      Logger.Log(MessageType.Info, "AFT SCR System Health Monitor: no help file for topic " + helpInformation.GUID);
    }

    #endregion // ICustomHelpProvider Implementation

    #region Private Methods

    private IEnumerable<string> AllMonitored()
    {
      foreach (string token in mMonitorParameters)
      {
        yield return token;
      }
      yield return FeatureTokens.MonitorStatus;
    }

    private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
    {
      try
      {
        string value = GetDisplayValue(e.ParameterToken);
        EventHandler<MonitorUpdatedEventArgs> handler = MonitorUpdated;
        if (handler != null)
        {
          handler(this, new MonitorUpdatedEventArgs(e.ParameterToken, value));
        }
      }
      catch (Exception ex)
      {
        // A read that fails between two updates (the connection closing) is only logged.
        HandleException(ex);
      }
    }

    private void RaiseErrorOccurred(string message)
    {
      EventHandler<ErrorOccurredEventArgs> handler = ErrorOccurred;
      if (handler != null)
      {
        handler(this, new ErrorOccurredEventArgs(message));
      }
    }

    #endregion // Private Methods
  }
}
