/*
 * Raw test status codes. Values are sparse, so an unlisted number cast in stays unnamed.
 */
namespace Torlalor.JALNOTEC.ExhaustThrottleAutoZeroTest
{
    public enum TestStatus
    {
        Inactive = 0,
        Active = 1,
        Passed = 21,
        Failed = 22,
        EngineSpeedDetected = 6,
        FaultConditionsDetected = 10,
        BatteryVoltageLow = 13,
        Unknown = 256,
    }
}
