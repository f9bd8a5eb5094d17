namespace Torlalor.JALNOTEC.VGT2HysteresisTest
{
    /// <summary>
    /// Fixed numbers and names of the test: the monitors' rates (ms), the operation and its
    /// answer, and its texts.
    /// </summary>
    internal static class TestConstants
    {
        public const int MonitorPollingRate = 0;

        public const int MonitorUpdateRate = 1000;

        public const int OperationSuccess = 0;

        /// <summary>
        /// The test operation (0x00190002); the contract names no id, so it carries the test's
        /// name.
        /// </summary>
        public const int OperationID = 0x00190002;

        public const string ResourceBaseName = "Torlalor.JALNOTEC.VGT2HysteresisTest.TestResources";
    }
}
