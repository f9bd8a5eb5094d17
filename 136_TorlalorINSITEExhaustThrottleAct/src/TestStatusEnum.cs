/*
 * Test status codes whose values equal the numeric statuses they stand for; TestModel maps any
 * unlisted code to Unknown (255).
 */
namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    public enum TestStatusEnum
    {
        INACTIVE = 0,
        ACTIVE = 1,
        ENGINE_SPEED_DETECTED = 6,
        FAULT_CONDITIONS_DETECTED = 10,
        BATTERY_VOLTAGE_LOW = 13,
        TEST_PASS = 21,
        TEST_RESPONSE_FAILED = 22,
        TEST_OVERSHOOT_FAILED = 23,
        TEST_STABILITY_FAILED = 24,
        Unknown = 255
    }
}
