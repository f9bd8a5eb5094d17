namespace Torlalor.INSITE.AFTCBPMatterSensorRegenerationTest
{
  /// <summary>
  /// Error codes, with None as 0. StopOperationFailed lies outside the 48000 range.
  /// </summary>
  public enum TestError
  {
    None = 0,
    FailedToReadParameterData = 48000, // 0x0000BB80
    FailedToReadTestStatusEnum = 48001, // 0x0000BB81
    StopOperationFailed = 15047 // 0x00003AC7
  }
}
