namespace Torlalor.JALNOTEC.ExhaustThrottleHysteresisTest
{
    /// <summary>
    /// The test's tokens. The contract names none: the test's own carry its name in the sample ECM
    /// and metadata (the part's range 0x0011nnnn); the test state argument is the one the other
    /// tests share.
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// The service hysteresis test status (a TestStatus value), 0x00110001.
        /// </summary>
        public const string TestStatus = "1114113";

        /// <summary>
        /// The test operation's argument: an OperationInputArgument (0 start, 1 stop).
        /// </summary>
        public const int TestStateToken = 16788037;

        /// <summary>
        /// The monitor parameter: the exhaust throttle position (%), 0x00110003.
        /// </summary>
        public const string ExhaustThrottlePosition = "1114115";
    }
}
