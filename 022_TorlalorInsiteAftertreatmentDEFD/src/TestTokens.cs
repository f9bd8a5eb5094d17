namespace Torlalor.Insite.AftertreatmentDEFDoserAirValveOverrideTest
{
    /// <summary>
    /// The test's tokens. The contract names none but the test state token the DEF doser tests
    /// share; the others carry the test's name in the sample ECM and metadata.
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// AFT DEF Doser Air Valve Override Test Status (a TestStatus value)
        /// </summary>
        public const string TestStatus = "2228226";

        /// <summary>
        /// AFT DEF Doser Air Valve Override Test Mode: the valve position the test commands (a
        /// TestMode value), an argument of the test operation
        /// </summary>
        public const int TestMode = 2228227;

        /// <summary>
        /// AFT DEF Doser Air Valve Override Test Timer
        /// </summary>
        public const string TestTimer = "2228228";

        /// <summary>
        /// DEF Pressure
        /// </summary>
        public const string DEFPressure = "16808328";

        /// <summary>
        /// Engine Speed
        /// </summary>
        public const string EngineSpeed = "16782467";

        /// <summary>
        /// Test State Token: the start/stop argument (an OperationInputArgument) of the test
        /// operation
        /// </summary>
        public const int TestStateToken = 16788037;

        /// <summary>
        /// The parameters the monitor grid shows, in its row order.
        /// </summary>
        public static readonly string[] MonitorParameters = { TestTimer, DEFPressure, EngineSpeed };
    }
}
