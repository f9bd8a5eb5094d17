namespace Torlalor.JALNOTEC.FuelControlValveTest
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
        /// The test operation (0x01350002); the part names no id, so it carries the test's name.
        /// </summary>
        public const int OperationID = 20250626;

        /// <summary>
        /// The value of Battery Conservation when it is enabled.
        /// </summary>
        public const int BatteryConservationEnabled = 1;

        public const int NameColumnIndex = 0;
        public const int ValueColumnIndex = 1;
        public const int UnitsColumnIndex = 2;

        /// <summary>
        /// Row 0 of the monitor grid holds the headers; the monitors follow from row 1.
        /// </summary>
        public const int HeaderRow = 0;
        public const int FirstMonitorRow = 1;

        /// <summary>
        /// The base name of the test's texts (TestResources.resx).
        /// </summary>
        public const string ResourceBaseName = "Torlalor.JALNOTEC.FuelControlValveTest.TestResources";
    }
}
