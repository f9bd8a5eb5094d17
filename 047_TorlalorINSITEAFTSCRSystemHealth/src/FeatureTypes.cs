using System;

namespace Torlalor.INSITE.AFTSCRSystemHealthMonitor
{
  /// <summary>
  /// How a reset of the monitor ended.
  /// </summary>
  public enum FeatureState
  {
    /// <summary>The user answered No: nothing was sent to the ECM.</summary>
    Cancelled,
    ResetComplete,
    /// <summary>The ECM refused or failed the reset; ErrorOccurred tells why.</summary>
    ResetFailed
  }

  /// <summary>
  /// What the monitor grid shows of a parameter besides its value.
  /// </summary>
  public class ParameterDisplayInfo
  {
    public string Text { get; set; }

    public string Unit { get; set; }
  }

  /// <summary>
  /// A new value of a monitored parameter, as it is shown.
  /// </summary>
  public class MonitorUpdatedEventArgs : EventArgs
  {
    public MonitorUpdatedEventArgs(string parameterId, string displayValue)
    {
      ParameterId = parameterId;
      DisplayValue = displayValue;
    }

    public string ParameterId { get; private set; }

    public string DisplayValue { get; private set; }
  }

  /// <summary>
  /// An error of the feature, with the text shown to the user.
  /// </summary>
  public class ErrorOccurredEventArgs : EventArgs
  {
    public ErrorOccurredEventArgs(string message)
    {
      Message = message;
    }

    public string Message { get; private set; }
  }

  /// <summary>
  /// The ECM's parameters and operation the monitor uses. The part names none: the tokens of the
  /// SCR values are those the other SCR tests name; the status and the reset are the feature's own.
  /// </summary>
  internal static class FeatureTokens
  {
    public const string AFTSCRConversionEfficiency = "16820653";
    public const string AFTIntakeNOxCorrected = "16820130";
    public const string AFTOutletNOxCorrected = "16820175";
    public const string AFTDieselExhaustFluidQuality = "16816339";
    public const string MonitorStatus = "4702";

    /// <summary>The operation that resets the monitor (AFT_SCR_SYSTEM_HEALTH_MONITOR_RESET).</summary>
    public const int ResetOperationID = 4701;

    public const int MonitorPollingRate = 0;
    public const int MonitorUpdateRate = 1000;
  }
}
