namespace Torlalor.INSITE.AftHydrocarbonDoserSysTest
{
    /// <summary>
    /// Fixed numbers of the test: the status monitor's rates (ms) and the operation and its
    /// answers.
    /// </summary>
    internal static class TestConstants
    {
        public const int MonitorPollingRate = 0;

        public const int MonitorUpdateRate = 1000;

        public const int OperationSuccess = 0;

        public const int InvalidArg = 1;

        public const int InvalidApplicationState = 65533;

        /// <summary>
        /// The test operation (0x01440002); the contract names no id, so it carries the test's
        /// name.
        /// </summary>
        public const int OperationID = 0x01440002;
    }
}
