namespace Torlalor.INSITE.BatteryRefrigerantCompressorOverrideTest
{
    /// <summary>
    /// Fixed numbers of the test: the monitor rates (ms), the operation and its answer, and the
    /// monitor grid's layout.
    /// </summary>
    internal static class TestConstants
    {
        public const int MonitorPollingRate = 0;
        public const int MonitorUpdateRate = 1000;

        public const int OperationSuccess = 0;

        /// <summary>
        /// The battery refrigerant compressor override test operation (0x01310002); the contract
        /// names no id, so it carries the test's name.
        /// </summary>
        public const int OperationID = 0x01310002;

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
    }

    /// <summary>
    /// Controller parameter ids of the test, as strings for the data service and the monitors.
    /// The contract names none: the test's own tokens carry its name in the sample metadata, in
    /// the part's range 0x0131nnnn; the test state is 016's.
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// The test's status (TestStatusEnum).
        /// </summary>
        public const string TestStatus = "19988481";

        /// <summary>
        /// The operation's argument: OperationInputArgument (0 start, 1 stop).
        /// </summary>
        public const int TestStateToken = 16788037;

        // Monitored parameters, in the rows of the monitor grid
        public const string CompressorSpeed = "19988483";
        public const string RefrigerantPressure = "19988484";
        public const string CoolantTemperature = "19988485";

        public static readonly string[] MonitorParameters = { CompressorSpeed, RefrigerantPressure, CoolantTemperature };
    }
}
