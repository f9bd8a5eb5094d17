namespace Torlalor.JALNOTEC.WastegateControlValveOverrideTest
{
    /// <summary>
    /// The test's tokens. The contract names none: the test's own carry its name in the sample ECM
    /// and metadata (the part's range 0x0158nnnn); the engine speed and the test state argument are
    /// the ones the other tests share.
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// The override test status (a TestStatus value), 0x01580001.
        /// </summary>
        public const string TestStatus = "22544385";

        /// <summary>
        /// The test operation's argument: an OperationInputArgument (0 start, 1 stop).
        /// </summary>
        public const int TestStateToken = 16788037;

        /// <summary>
        /// The engine speed (rpm), ENGINE_SPEED.
        /// </summary>
        public const string EngineSpeed = "1179649";

        /// <summary>
        /// The wastegate control valve position (%), 0x01580003.
        /// </summary>
        public const string WastegatePosition = "22544387";

        /// <summary>
        /// The ECM's fault list: its fault code (0 none), count and active flag, 0x01580004-06.
        /// </summary>
        public const string FaultCode = "22544388";

        public const string FaultCount = "22544389";

        public const string FaultActive = "22544390";

        /// <summary>
        /// The monitor parameters, in the order the page shows them.
        /// </summary>
        public static readonly string[] MonitorParameters = { EngineSpeed, WastegatePosition };
    }
}
