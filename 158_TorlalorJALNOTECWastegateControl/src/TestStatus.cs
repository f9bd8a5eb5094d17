/*
 * Status codes for the test: values are explicit rather than sequential, with the prohibited
 * states at 2–4, results at 21–24 and UNKNOWN at 255.
 */
namespace Torlalor.JALNOTEC.WastegateControlValveOverrideTest
{
    /// <summary>
    /// to get the current test status
    /// </summary>
    public enum TestStatus
    {
        INACTIVE = 0,
        ACTIVE = 1,
        TEST_PASS = 21,
        PROHIBITED_FC = 2,
        PROHIBITED_BATTERY_STATUS_INVALID = 3,
        PROHIBITED_ENGINE_SPEED_NO_ZERO = 4,
        TEST_RESPONSE_FAIL = 22,
        TEST_FUNCTION_FAIL = 23,
        TEST_BOTH_FAIL = 24,
        UNKNOWN = 255
    }
}
