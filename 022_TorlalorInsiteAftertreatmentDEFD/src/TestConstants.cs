namespace Torlalor.Insite.AftertreatmentDEFDoserAirValveOverrideTest
{
    /// <summary>
    /// Constants. Do not include tokens, use TestTokens.cs
    /// </summary>
    internal static class TestConstants
    {
        /// <summary>
        /// Monitor polling rate: 0, the monitors read at their update rate
        /// </summary>
        public const int MonitorPollingRate = 0;
        /// <summary>
        /// Monitor update rate in ms
        /// </summary>
        public const int MonitorUpdateRate = 1000;
        /// <summary>
        /// Operation Success Status
        /// </summary>
        public const int OperationSuccess = 0;
        /// <summary>
        /// Operation failed status due to invalid argument
        /// </summary>
        public const int InvalidArguments = 1;
        /// <summary>
        /// Operation failed status due to Invalid Application State
        /// </summary>
        public const int InvalidApplicationState = 65533;
        /// <summary>
        /// Operation ID of the test operation (the contract names none: the sample ECM knows it
        /// by the test's name)
        /// </summary>
        public const int OperationID = 0x00220001;
        /// <summary>
        /// Grid Name Column Index
        /// </summary>
        public const int NameColumnIndex = 0;
        /// <summary>
        /// Grid Value Column Index
        /// </summary>
        public const int ValueColumnIndex = 1;
        /// <summary>
        /// Grid Unit Column Index
        /// </summary>
        public const int UnitsColumnIndex = 2;
        /// <summary>
        /// Grid header row
        /// </summary>
        public const int HeaderRow = 0;
        /// <summary>
        /// Shown for a value that cannot be read
        /// </summary>
        public const string NotAvailable = "-";
    }
}
