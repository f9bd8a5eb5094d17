/*
 * Values handed to the test model: the status key and two token numbers.
 */
namespace Torlalor.INSITE.ExtThrottleActuatorInstallCalibrateTest
{
    internal static class TestTokens
    {
        public const string TestStatus = "16827830";
        public const int TestModeToken = 16827833;
        public const int TestStateToken = 16788037;
    }
}
