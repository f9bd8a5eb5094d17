namespace Torlalor.JALNOTEC.ExhaustThrottleAutoZeroTest
{
    /// <summary>
    /// Fixed numbers of the test: the monitors' rates (ms), the operation and its answer, the
    /// monitor grid's layout and its texts.
    /// </summary>
    internal static class TestConstants
    {
        public const int MonitorPollingRate = 0;

        public const int MonitorUpdateRate = 1000;

        public const int OperationSuccess = 0;

        /// <summary>
        /// The test operation (0x00100002); the contract names no id, so it carries the test's
        /// name (EXHAUST_THROTTLE_AUTO_ZERO_TEST).
        /// </summary>
        public const int OperationID = 0x00100002;

        public const int NameColumnIndex = 0;
        public const int ValueColumnIndex = 1;
        public const int UnitsColumnIndex = 2;

        /// <summary>
        /// Row 0 of the monitor grid holds the headers; the monitors follow from row 1.
        /// </summary>
        public const int HeaderRow = 0;
        public const int FirstMonitorRow = 1;

        /// <summary>
        /// Shown for a value that cannot be read.
        /// </summary>
        public const string NotAvailable = "-";

        public const string ResourceBaseName = "Torlalor.JALNOTEC.ExhaustThrottleAutoZeroTest.TestResources";
    }

    /// <summary>
    /// The test's tokens. The contract names none: the test's own carry its name in the sample ECM
    /// and metadata (the part's range 0x0010nnnn); the engine speed and the test state are 016's,
    /// the exhaust throttle position 011's.
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// The auto-zero test's status (a TestStatus value), 0x00100001.
        /// </summary>
        public const string TestStatus = "1048577";

        /// <summary>
        /// The test operation's argument: an OperationInputArgument (0 start, 1 stop).
        /// </summary>
        public const int TestStateToken = 16788037;

        // Monitored parameters, in the rows of the monitor grid
        public const string EngineSpeed = "16782467";
        public const string BatteryVoltage = "1048579";
        public const string ExhaustThrottlePosition = "1114115";

        public static readonly string[] MonitorParameters = { EngineSpeed, BatteryVoltage, ExhaustThrottlePosition };
    }
}
