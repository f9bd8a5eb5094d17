namespace Torlalor.INSITE.AFTSCRSystemCleaningTest
{
  /// <summary>
  /// Cleaning methods the controller reports (its cleaning method parameter): Low is soot
  /// cleaning, Medium desorb and High decoke.
  /// </summary>
  public enum SupportedCleaningMethod
  {
    Low,
    Medium,
    High
  }
}
