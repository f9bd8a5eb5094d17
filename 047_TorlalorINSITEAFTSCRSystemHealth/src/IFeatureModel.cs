using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.AFTSCRSystemHealthMonitor
{
  /// <summary>
  /// The logic of the SCR system health monitor: reads the monitor's status and parameters from
  /// the ECM, monitors them and resets the monitor. Monitor updates and errors come as events, on
  /// the kernel's threads.
  /// </summary>
  public interface IFeatureModel
  {
    /// <summary>
    /// The tokens of the parameters shown in the monitor grid, in row order.
    /// </summary>
    IList<string> MonitorParameters { get; }

    /// <summary>
    /// The token of the monitor's status, shown in the status area.
    /// </summary>
    string MonitorStatusParameter { get; }

    ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

    /// <summary>
    /// The parameter's value as the ECM holds it, shown through the metadata (units,
    /// enumerations).
    /// </summary>
    string GetDisplayValue(string parameterId);

    void StartMonitoring();

    void StopMonitoring();

    /// <summary>
    /// Asks the user, then runs the monitor's reset on the ECM.
    /// </summary>
    FeatureState ResetMonitor();

    event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

    event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
  }
}
