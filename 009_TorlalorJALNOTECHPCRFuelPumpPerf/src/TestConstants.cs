namespace Torlalor.JALNOTEC.HPCRFuelPumpPerformanceTest
{
    /// <summary>
    /// Fixed numbers and names of the test: the monitors' rates (ms), the operation and its
    /// answers, its texts and where its logs go.
    /// </summary>
    internal static class TestConstants
    {
        public const int MonitorPollingRate = 0;

        public const int MonitorUpdateRate = 1000;

        public const int OperationSuccess = 0;

        public const int InvalidArgs = 1;

        public const int InvalidApplicationState = 65533;

        /// <summary>
        /// The test operation (0x00090002); the contract names no id, so it carries the test's
        /// name.
        /// </summary>
        public const int OperationID = 0x00090002;

        /// <summary>
        /// The engine speed at which the engine is off: the test starts only then.
        /// </summary>
        public const int EngineOffSpeed = 0;

        public const string ResourceBaseName = "Torlalor.JALNOTEC.HPCRFuelPumpPerformanceTest.TestResources";

        /// <summary>
        /// The folders of the HPCR tests' logs: the raw data under the common application data
        /// folder, the CSV export under the user's application data folder.
        /// </summary>
        public const string HPCRfolderPath = "Valnero\\INSITE\\Logs";

        public const string TargetPath = "Torlalor_Inc\\CIC\\Export";

        public const string CSVFilePrefix = "HPCRFuelPumpPerformance";

        public const string RawDataFilePrefix = "HPCRFuelPumpPerformanceRawData";

        public const string CSVFormat = ".csv";

        public const string FileTimeFormat = "yyyyMMdd-HHmmss";

        public const string DateFormat = "yyyy-MM-dd";

        public const string TimeFormat = "HH:mm:ss";

        public const string hyphan = "-";

        public const string Comma = ",";

        public const string quotation = "\"";

        /// <summary>
        /// Written as the first CSV line so spreadsheet tools read the comma as the field separator.
        /// </summary>
        public const string CommonSep = "sep=,";
    }
}
