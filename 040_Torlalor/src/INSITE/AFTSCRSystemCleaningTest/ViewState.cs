namespace Torlalor.INSITE.AFTSCRSystemCleaningTest
{
  /// <summary>
  /// State of the page's buttons: ready to start, a test running, or the test stopped.
  /// </summary>
  internal enum ViewState
  {
    Ready,
    Running,
    Stopped
  }
}
