/*
 * Numbers the test's display texts, which are looked up by member name.
 */
namespace Torlalor.INSITE.AFTCBPMatterSensorRegenerationTest
{
  using Torlalor.INSITE.CNL.Localization;

  internal enum MessageIDs
  {
    Title = 1,
    Subtitle = 2,
    Instructions = 3,
    StatusHeader = 4,
    MonitorsHeader = 5,
    InstructionsHeader = 6,
    ShowButton = 7,
    Inactive = 8,
    Active = 9,
    ECMFaults = 10,
    EngineStopped = 11,
    TransmissionInGear = 12,
    LowExhaustTemp = 13,
    TestPass = 14,
    TestFail = 15,
    TestOperationInitiated = 16,
    /// <summary>
    /// The names follow TestStatus, but the numbers differ. TransmissionInGear is 12 here and 8
    /// there, so casting one enum to the other by value picks the wrong text.
    /// </summary>
    HighExhaustTemp = 17,
    NotInNormalMode = 18,
    HighNOx = 19,
    AirHandlingSystemFailure = 20,
    ClutchOrServiceBrakePressed = 21,
    EngineProtectionActive = 22,
    EngineNotWarmup = 23,
    GovernorError = 24,
    OEMSensorError = 25,
    ParkingBrakeNotEngaged = 26,
    PTOActive = 27,
    ThrottlePressed = 28,
    VehicleSpeedHigh = 29,
    RetarderRequestActive = 30,
    InvalidApplication = 31,
    /// <summary>
    /// Not in numeric order, and 32 and 33 are unused.
    /// </summary>
    WarningHeader = 35, // 0x00000023
    StopTest = 34, // 0x00000022
    ReadOperationFailed = 36 // 0x00000024
  }
}
