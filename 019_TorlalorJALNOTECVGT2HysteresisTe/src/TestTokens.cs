namespace Torlalor.JALNOTEC.VGT2HysteresisTest
{
    /// <summary>
    /// The test's tokens. The contract names none: the test's own carry its name in the sample ECM
    /// and metadata (the part's range 0x0019nnnn); the test state argument and the engine speed
    /// are the ones the other tests share.
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// VGT2 hysteresis test status (a TestStatus value).
        /// </summary>
        public const string TestStatus = "1638401";

        /// <summary>
        /// The test operation's argument: an OperationInputArgument (0 start, 1 stop).
        /// </summary>
        public const int TestStateToken = 16788037;

        // Monitored parameters, in their order on the page
        public const string EngineSpeed = "16782467";

        public const string VGT2PositionCommanded = "1638404";

        public const string VGT2PositionMeasured = "1638405";

        public static readonly string[] MonitorParameters = { EngineSpeed, VGT2PositionCommanded, VGT2PositionMeasured };
    }
}
