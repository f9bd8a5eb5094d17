namespace Torlalor.JALNOTEC.FuelControlValveTest
{
    /// <summary>
    /// Controller parameter ids of the test, as strings for the data service and the monitors.
    /// The part names none: the test's own tokens carry its name in the sample metadata, in the
    /// part's range 0x0135nnnn; the engine speed and the test state are those the other tests use.
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// The Test Status Enum (TestStatusEnum), an enumeration of the metadata.
        /// </summary>
        public const string TestStatus = "20250625";

        /// <summary>
        /// Battery Conservation (1 enabled): the ECM may power itself down while the test runs.
        /// </summary>
        public const string BatteryConservation = "20250629";

        /// <summary>
        /// The operation's argument: OperationInputArgument (0 start, 1 stop).
        /// </summary>
        public const int TestStateToken = 16788037;

        // Monitored parameters, in the rows of the monitor grid
        public const string EngineSpeed = "16782467";
        public const string FuelRailPressure = "20250627";
        public const string FuelControlValveDutyCycle = "20250628";

        public static readonly string[] MonitorParameters = { EngineSpeed, FuelRailPressure, FuelControlValveDutyCycle };
    }
}
