namespace Torlalor.JALNOTEC.ShutOffValveSolenoidActuatorTest
{
    /// <summary>
    /// Tokens can be passed to the ECM to access info such as test status.
    /// </summary>
    internal static class TestTokens
    {
        // Test Status 
        public const string TestStatus = "16809089";// TST_FDSS_TEST_STATUS_S_TESTSTATUS 

        // Test Enable 
        public const string TestEnable = "16808917";// TST_FDSS_TEST_STATUS_S_TESTENABLE 

        //Test User Selection 
        public const string TestUserSelective = "16809081";// TST_FDSS_S_USERSELECTION

        // Get Battery Voltage
        public const string TestBatteryVoltage = "16788754";// DIAG_BATT_VOLTAGE

        // Get FDSS Valve Current
        public const string TestFDSSVCurrent = "16797686";// TST_FDSS_TEST_CURRENT

        // Get FDSS Valve Resistance
        public const string TestFDSSVResistance = "16797687";// TST_FDSS_TEST_RESISTANCE

        // Get FDSS Valve Status
        public const string TestFDSSValveStatus = "16827647";// TST_FDSS_TEST_VALVE_STATUS

        // Test Timer
        public const string TestTimer = "16809087";// TST_FDSS_TEST_TIMER

        // Engine Serial Number Monitor Param Id
        public const string EngineSerialNumber = "16785851";

        // ECM Code Monitor Param Id
        public const string ECMCode = "16777346";

        // Engine Hours Monitor Param Id
        public const string EngineHours = "16777244";

        // Engine Distance Monitor Param Id
        public const string EngineDistance = "16789270";

        /// <summary>
        /// Kept as int, unlike the string tokens above, so it is used where a numeric id is
        /// expected.
        /// </summary>
        public const int TestStateToken = 16788037;

        public const int TestModeToken = 16809090;
    }
}
