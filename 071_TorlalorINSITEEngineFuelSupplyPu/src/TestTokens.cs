namespace Torlalor.INSITE.EngineFuelSupplyPumpOverrideTest
{
    /// <summary>
    /// Controller parameter ids of the test, as strings for the data service and the monitors.
    /// The contract names none: the test's own tokens carry its name in the sample metadata, in
    /// the part's range 0x0071nnnn; the engine speed and the test state are those the other
    /// override tests read.
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// Whether the ECM's application supports the test (1 enabled).
        /// </summary>
        public const string TestEnable = "7405569";

        /// <summary>
        /// The Test Status Enum (TestStatus).
        /// </summary>
        public const string TestStatus = "7405570";

        /// <summary>
        /// The operation's argument: OperationInputArgument (0 start, 1 stop).
        /// </summary>
        public const int TestStateToken = 16788037;

        // Monitored parameters, in the rows of the monitor grid
        public const string EngineSpeed = "16782467";
        public const string FuelSupplyPressure = "7405572";
        public const string OverrideTimer = "7405573";

        public static readonly string[] MonitorParameters = { EngineSpeed, FuelSupplyPressure, OverrideTimer };
    }
}
