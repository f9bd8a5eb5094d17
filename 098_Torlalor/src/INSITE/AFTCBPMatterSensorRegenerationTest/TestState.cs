namespace Torlalor.INSITE.AFTCBPMatterSensorRegenerationTest
{
  /// <summary>
  /// Stages of a test. Initialize is 0, so an unset TestState reads as Initialize.
  /// </summary>
  public enum TestState
  {
    Initialize,
    Precondition,
    Running,
    Stopped,
    OperationFailed,
    InvalidAppState
  }
}
