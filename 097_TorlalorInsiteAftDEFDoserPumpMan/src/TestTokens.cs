namespace Torlalor.Insite.AftDEFDoserPumpManualOverrideTest
{
    /// <summary>
    /// Constants for OEM download variables Tokens.
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// AFT DEF Doser Pump Manual Override Test Status
        /// </summary>
		public const string AftDEFDoserPumpManualOverrideTestStatus = "16831864";

        /// <summary>
        /// Test Enable
        /// </summary>
        public const string TestEnable = "16831860";
        /// <summary>
        /// Test User Selective
        /// </summary>
        public const string TestUserSelective = "16831861";
        /// <summary>
        /// Test Timer
        /// </summary>
        public const string TestTimer = "16831865";
        /// <summary>
        /// Test Mode
        /// </summary>
        public const string TestMode = "16831863";
        /// <summary>
        /// AFT_DEF_Doser_Pump_Frequency
        /// </summary>
        public const string AftDEFDoserPumpFrequency = "16831630";
        /// <summary>
        /// Test Time
        /// </summary>
        public const string TestTime = "16831862";
        /// <summary>
        /// AFT Diesel Exhaust FluidPressure Sensor Voltage
        /// </summary>
        public const string AftDieselExhaustFluidPressureSensorVoltage = "16809678";
        /// <summary>
        /// AFT DEF Pressure Peak Value
        /// </summary>
        public const string AftDEFPressurePeakValue = "16831644";
        /// <summary>
        /// AFT DEF Pressure Average Value
        /// </summary>
        public const string AftDEFPressureAverageValue = "16831669";
        /// <summary>
        /// Test State Token
        /// </summary>
		public const int TestStateToken = 16788037;
        /// <summary>
        /// Pump Command Requested
        /// </summary>
        public const int PumpCommandRequested = 16831866; 
    }
}
