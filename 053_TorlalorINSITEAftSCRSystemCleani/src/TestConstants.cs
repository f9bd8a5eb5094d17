namespace Torlalor.INSITE.AftSCRSystemCleaningTest
{
    /// <summary>
    /// Fixed numbers of the test: the monitor rates (ms) and the operation and its responses.
    /// </summary>
    internal static class TestConstants
    {
        public const int MonitorPollingRate = 0;
        public const int MonitorUpdateRate = 1000;

        /// <summary>
        /// The value of the enable token when the ECM supports the test.
        /// </summary>
        public const int TestIsEnabled = 1;

        public const int OperationSuccess = 0;

        /// <summary>
        /// The cleaning test operation; the contract names no id, so it carries the test's name.
        /// </summary>
        public const int OperationID = 5439491;
    }
}
