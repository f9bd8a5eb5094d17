namespace Torlalor.JALNOTEC.TorqueOverBoostOffsetTableTest
{
    // Test constants
    static class TestConstants
    {
        // Test common constants
        // Milliseconds between monitor reads; 0 would read without a pause.
        public const int MonitorUpdateRate = 1000;
        /// <summary>
        /// No polling rate of its own: the monitors sample at the update rate.
        /// </summary>
        public const int MonitorPollingRate = 0;

        public const int OperationSuccess = 0;
        /// <summary>
        /// This failure code is distinct from OperationSuccess, so a result can be tested against
        /// each separately.
        /// </summary>
        public const int InvalidApplicationState = 0xFFFD;
        public const int OperationID = 0;

        // Column index
        public const int NameColumnIndex = 0x00;
        public const int ValueColumnIndex = 0x01;
        public const int UnitsColumnIndex = 0x02;

        // Grid col-indices
        public const int FirstColumnIndex = 0x00;
        public const int SecondColumnIndex = 0x01;
        public const int ThirdColumnIndex = 0x02;

        // Grid row-indices
        public const int FirstRowIndex = 0x00;
        public const int ThirdRowIndex = 0x02;

        /// <summary>
        /// Kept as a plain int, so scaling with it uses integer arithmetic unless a double is
        /// involved.
        /// </summary>
        public const int HundredValOfCAFMNLD = 100;

        public const int simValue = 15;
        /// <summary>
        /// Tolerance for comparing doubles, since read-back values may not match written values bit
        /// for bit.
        /// </summary>
        public const double AccuracyDifference = 0.001;
        public const string DevMode="1";
        /// <summary>
        /// DevMode and EEmode share the string "1", so these mode strings are not unique among
        /// themselves.
        /// </summary>
        public const string DefaultMode="0";
        public const string EEmode = "1";

        //RAM MODE TOKEN
        public const string RamMode = "0";
        // AUTOMATED RESTORE
        public const string SimulatorZeroEngineSpeed = "0";
        /// <summary>
        /// The simulator engine speed is set to this string again after being set to zero.
        /// </summary>
        public const string SimulatorOrgEngineSpeed  = "1500"; 
    }
}
