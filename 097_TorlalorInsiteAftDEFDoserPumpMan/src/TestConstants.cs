namespace Torlalor.Insite.AftDEFDoserPumpManualOverrideTest
{
    /// <summary>
    /// Constants. Do not include tokens, use TestTokens.cs
    /// </summary>
    internal static class TestConstants
    {
        /// <summary>
        /// Monitor update rate
        /// </summary>
        public const int MonitorUpdateRate = 0;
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
        /// Operation ID for Run Operation Test
        /// </summary>
        public const int OperationID = 241;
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
        /// Grid row index of Test Timer
        /// </summary>
        public const int RowOf_TestTimer = 1;
        /// <summary>
        /// Grid row index of Test Mode
        /// </summary>
        public const int RowOf_TestMode = 2;
        /// <summary>
        /// Grid row index of DEF Doser Pump Frequency
        /// </summary>
	    public const int RowOf_AftDEFDoserPumpFrequency = 3;
        /// <summary>
        /// Grid row index of Test Time
        /// </summary>
        public const int RowOf_TestTime = 4;
        /// <summary>
        /// Grid row index of DEF Pressure Sensor Voltage
        /// </summary>
        public const int RowOf_AftDEFPressureSensorVoltage = 5;
        /// <summary>
        /// Grid row index of Pressure Peak Value
        /// </summary>
        public const int RowOf_AftDEFPressurePeakValue = 6;
        /// <summary>
        /// Grid row index of Pressure Average Value
        /// </summary>
        public const int RowOf_AftDEFPressureAverageValue = 7;
    }
}
