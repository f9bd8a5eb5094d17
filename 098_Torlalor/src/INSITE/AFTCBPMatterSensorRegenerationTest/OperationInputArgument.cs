namespace Torlalor.INSITE.AFTCBPMatterSensorRegenerationTest
{
  /// <summary>
  /// The two arguments an operation runs with, Start being 0.
  /// </summary>
  internal enum OperationInputArgument
  {
    Start,
    Stop
  }
}
