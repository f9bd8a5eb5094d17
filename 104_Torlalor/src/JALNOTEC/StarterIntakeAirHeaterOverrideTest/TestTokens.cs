namespace Torlalor.JALNOTEC.StarterIntakeAirHeaterOverrideTest
{
    /// <summary>
    /// Defines the <see cref="TestTokens" />
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// Parameter tokens are kept as strings for parameter lookups; TestStateToken holds the
        /// same number as heaterActuatorTestState, but as an int.
        /// </summary>
        public const string StarterIntakeAirHeaterOverrideTestEnable = "16826453";
      
        public const string TestStatus = "16826911";
        /// <summary>
        /// Defines the heaterActuatorTestState
        /// </summary>
        public const string heaterActuatorTestState = "16826891";

        /// <summary>
        /// Defines the SampleMonitoringParameter
        /// </summary>
        public const string SampleMonitoringParameter = "123456";

        /// <summary>
        /// Defines the MonitorSmartStarterControlTestTimer
        /// </summary>
        public const string MonitorSmartStarterControlTestTimer = "16826913";

        /// <summary>
        /// Defines the MonitorIntakeAirHeaterRelayState
        /// </summary>
        public const string MonitorIntakeAirHeaterRelayState = "16826791";

        /// <summary>
        /// Defines the TestStateToken
        /// </summary>
        public const int TestStateToken = 16826891;

        /// <summary>
        /// Defines the TestState
        /// </summary>
        public const int TestState= 16788037;
    }
}
