namespace Torlalor.INSITE.AFTSCRSystemCleaningTest
{
  using System;
  using Torlalor.INSITE.CNL.Localization;

  /// <summary>
  /// Names of the presenter's texts in TestResources.resx.
  /// </summary>
  internal enum Strings
  {
    StartTestMessage,
    StartTestTitle,
    NoDeviceMessage,
    TestFailure,
    TestFailedMessage,
    ElapsedTimeMessage,
    MinimumTimeMessage,
    TestCompletedMessage,
    BtnStop_Click
  }

  /// <summary>
  /// Display names of the rows the presenter fills.
  /// </summary>
  internal static class DisplayNames
  {
    public const string EngineSpeed = "Engine Speed";
    public const string CleaningMethod = "Cleaning Method";
    public const string EngineState = "Engine State";
    public const string Timer = "Elapsed Time";
    public const string MinimumTimer = "Minimum Test Time";
  }

  /// <summary>
  /// Looks a text up by the name of its key (a Strings, TestStrings or TestStatus value).
  /// </summary>
  internal static class LocalizedStringProviderExtensions
  {
    public static string GetValue(this ILocalizedStringProvider provider, Enum key)
    {
      return provider.GetLocalizedString(key.ToString());
    }
  }
}
