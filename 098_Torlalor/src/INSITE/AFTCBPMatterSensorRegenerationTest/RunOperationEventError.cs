namespace Torlalor.INSITE.AFTCBPMatterSensorRegenerationTest
{
  /// <summary>
  /// Separates a failed start from a failed read.
  /// </summary>
  public enum RunOperationEventError
  {
    StartOperationFailed,
    ReadOperationFailed
  }
}
