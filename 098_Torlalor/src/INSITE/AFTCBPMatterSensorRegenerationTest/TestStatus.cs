namespace Torlalor.INSITE.AFTCBPMatterSensorRegenerationTest
{
  /// <summary>
  /// Values are status codes read from the engine controller, so they must not be renumbered;
  /// members are not in numeric order.
  /// </summary>
  public enum TestStatus
  {
    Inactive = 0,
    Active = 1,
    EngineStopped = 2,
    ECMFaults = 3,
    TransmissionInGear = 8,
    LowExhaustTemp = 6,
    TestPass = 21, // 0x15
    TestFail = 22, // 0x16
    TestOperationInitiated = 99, // 0x63
    HighExhaustTemp = 10, // 0x0A
    NotInNormalMode = 11, // 0x0B
    HighNOx = 12, // 0x0C
    AirHandlingSystemFailure = 31, // 0x1F
    ClutchOrServiceBrakePressed = 32, // 0x20
    EngineProtectionActive = 33, // 0x21
    EngineNotWarmup = 34, // 0x22
    GovernorError = 35, // 0x23
    OEMSensorError = 36, // 0x24
    ParkingBrakeNotEngaged = 37, // 0x25
    PTOActive = 38, // 0x26
    ThrottlePressed = 39, // 0x27
    VehicleSpeedHigh = 40, // 0x28
    RetarderRequestActive = 41, // 0x29
    /// <summary>
    /// No code the ECM reports: the presenter's status before the first one is read.
    /// </summary>
    Ready = 254, // 0xFE
    /// <summary>
    /// Stands for any status code that has no named member.
    /// </summary>
    Unknown = 255 // 0xFF
  }
}
