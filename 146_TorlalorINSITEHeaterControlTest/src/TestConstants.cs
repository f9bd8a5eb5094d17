namespace Torlalor.INSITE.HeaterControlTest
{
    /// <summary>
    /// Fixed numbers of the test: the monitor rates (ms), the operation and its answer, and the
    /// layout of the monitor and input grids.
    /// </summary>
    internal static class TestConstants
    {
        public const int MonitorPollingRate = 0;
        public const int MonitorUpdateRate = 1000;

        public const int OperationSuccess = 0;

        /// <summary>
        /// The heater control test operation (0x01460002); the contract names no id, so it carries
        /// the test's name.
        /// </summary>
        public const int OperationID = 0x01460002;

        public const int NameColumnIndex = 0;
        public const int ValueColumnIndex = 1;
        public const int UnitsColumnIndex = 2;

        /// <summary>
        /// Row 0 of the monitor grid holds the headers; the monitors follow from row 1.
        /// </summary>
        public const int HeaderRow = 0;
        public const int FirstMonitorRow = 1;

        /// <summary>
        /// The rows of the input grid: the heater's mode, then the cabin heater's.
        /// </summary>
        public const int HeaterInputRow = 0;
        public const int CabinHeaterInputRow = 1;
    }

    /// <summary>
    /// Controller parameter ids of the test, as strings for the data service and the monitors.
    /// The contract names none: the test's own tokens carry its name in the sample metadata, in
    /// the part's range 0x0146nnnn; the test state is 016's.
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// The test's status (TestStatus).
        /// </summary>
        public const string TestStatus = "21364737";

        /// <summary>
        /// The operation's arguments: OperationInputArgument (0 start, 1 stop) and the TestMode of
        /// the heater and of the cabin heater (-1 not selected, 0 on, 1 off).
        /// </summary>
        public const int TestStateToken = 16788037;
        public const string HeaterMode = "21364739";
        public const string CabinHeaterMode = "21364740";

        // Monitored parameters, in the rows of the monitor grid
        public const string CabCoolantTemperature = "21364741";
        public const string BatteryCoolantTemperature = "21364742";
        public const string SupplyVoltage = "21364743";

        public static readonly string[] MonitorParameters = { CabCoolantTemperature, BatteryCoolantTemperature, SupplyVoltage };
    }
}
