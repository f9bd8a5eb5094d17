namespace Torlalor.JALNOTEC.ExhaustThrottleHysteresisTest
{
    /// <summary>
    /// Fixed numbers and names of the test: the monitors' rates (ms), the operation and its
    /// answers, and its texts.
    /// </summary>
    internal static class TestConstants
    {
        public const int MonitorPollingRate = 0;

        public const int MonitorUpdateRate = 1000;

        public const int OperationSuccess = 0;

        public const int InvalidApplicationState = 65533;

        /// <summary>
        /// The test operation (0x00110002); the contract names no id, so it carries the test's
        /// name (EXHAUST_THROTTLE_SERVICE_HYSTERESIS_TEST).
        /// </summary>
        public const int OperationID = 1114114;

        public const string ResourceBaseName = "Torlalor.JALNOTEC.ExhaustThrottleHysteresisTest.TestResources";
    }
}
