namespace Torlalor.INSITE.EngineFuelSupplyPumpOverrideTest
{
    /// <summary>
    /// Fixed numbers of the test: the monitor rates (ms), the operation and its response, and
    /// the monitor grid's layout.
    /// </summary>
    internal static class TestConstants
    {
        public const int MonitorPollingRate = 0;
        public const int MonitorUpdateRate = 1000;

        /// <summary>
        /// The value of the enable token when the ECM's application supports the test.
        /// </summary>
        public const int TestIsEnabled = 1;

        public const int OperationSuccess = 0;

        /// <summary>
        /// The override operation (0x00710003); the contract names no id, so it carries the
        /// test's name.
        /// </summary>
        public const int OperationID = 7405571;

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
}
