namespace Torlalor.INSITE.CoolantThermostatActuatorTest
{
    /// <summary>
    /// Fixed numbers and names of the test: the monitor rates (ms), the operation and its answer,
    /// the monitor grid's layout and the external file.
    /// </summary>
    internal static class TestConstants
    {
        public const int MonitorPollingRate = 0;
        public const int MonitorUpdateRate = 1000;

        public const int OperationSuccess = 0;

        /// <summary>
        /// The coolant thermostat actuator test operation (0x00070002); the contract names no id,
        /// so it carries the test's name.
        /// </summary>
        public const int OperationID = 0x00070002;

        public const int NameColumnIndex = 0;
        public const int ValueColumnIndex = 1;
        public const int UnitsColumnIndex = 2;

        /// <summary>
        /// Row 0 of the monitor grid holds the headers; the monitors follow from row 1.
        /// </summary>
        public const int HeaderRow = 0;
        public const int FirstMonitorRow = 1;

        /// <summary>
        /// The external file: under the application data folder, its name the prefix and the
        /// time it is asked for.
        /// </summary>
        public static readonly string[] ExportFolder = { "Torlalor_Inc", "INSITE", "Export" };

        public const string FilePrefix = "DT-CTAT-";

        public const string FileTimeFormat = "MM-dd-yyyy-HH-mm-ss";

        public const string CSVFormat = ".csv";

        public const string Comma = ",";
    }

    /// <summary>
    /// Controller parameter ids of the test, as strings for the data service and the monitors.
    /// The contract names none: the test's own tokens carry its name in the sample metadata, in
    /// the part's range 0x0007nnnn; the engine speed and the test state are 016's.
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// The test's status (TestStatus), 0x00070001.
        /// </summary>
        public const string TestStatus = "458753";

        /// <summary>
        /// The operation's argument: OperationInputArgument (0 start, 1 stop).
        /// </summary>
        public const int TestStateToken = 16788037;

        // Monitored parameters, in the rows of the monitor grid
        public const string EngineSpeed = "16782467";
        public const string ThermostatPosition = "458755";
        public const string BatteryVoltage = "458756";

        public static readonly string[] MonitorParameters = { EngineSpeed, ThermostatPosition, BatteryVoltage };
    }
}
