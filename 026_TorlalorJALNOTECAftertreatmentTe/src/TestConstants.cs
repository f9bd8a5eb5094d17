namespace Torlalor.JALNOTEC.AftertreatmentTemperatureSensorTest
{
    /// <summary>
    /// Fixed numbers and names of the test: the monitors' rates (ms), the operation and its
    /// answers, the external file and its texts.
    /// </summary>
    internal static class TestConstants
    {
        public const int MonitorPollingRate = 0;

        public const int MonitorUpdateRate = 1000;

        public const int OperationSuccess = 0;

        public const int InvalidApplicationState = 65533;

        /// <summary>
        /// The test operation (0x00260002); the contract names no id, so it carries the test's
        /// name (AFT_TEMPERATURE_SENSOR_TEST).
        /// </summary>
        public const int OperationID = 2490370;

        /// <summary>
        /// The external file: under the application data folder, its name the prefix and the
        /// time the test ended.
        /// </summary>
        public static readonly string[] ExportFolder = { "Torlalor_Inc", "CIC", "Export" };

        public const string FilePrefix = "DT-ATTS-";

        public const string FileTimeFormat = "MM-dd-yyyy-HH-mm-ss";

        public const string CSVFormat = ".csv";

        public const string Comma = ",";

        public const string DateFormat = "MM/dd/yyyy";

        public const string TimeFormat = "HH:mm:ss";

        public const string ResourceBaseName = "Torlalor.JALNOTEC.AftertreatmentTemperatureSensorTest.TestResources";
    }
}
