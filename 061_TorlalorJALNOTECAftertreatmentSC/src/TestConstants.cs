namespace Torlalor.JALNOTEC.AftertreatmentSCRAirSupplyValveClickTestRightBank
{
    /// <summary>
    /// Fixed numbers of the test. Tokens are in TestTokens.
    /// </summary>
    internal static class TestConstants
    {
        // Monitor polling rate (0: read at the update rate) and update rate, in milliseconds
        public const int MonitorPollingRate = 0;
        public const int MonitorUpdateRate = 1000;

        // The click test operation; the ECM knows it by the test's name
        // (AFTERTREATMENT_SCR_AIR_SUPPLY_VALVE_CLICK_TEST_RIGHT_BANK)
        public const int OperationID = 3997696;

        // The click times the ECM takes, in seconds
        public const int MinimumClickTime = 1;
        public const int MaximumClickTime = 60;

        // Monitor grid: the heading row, then one row a monitor parameter
        public const int HeaderRow = 0;
        public const int NameColumnIndex = 0;
        public const int ValueColumnIndex = 1;
        public const int UnitsColumnIndex = 2;

        // The base name of the test's texts (TestResources.resx)
        public const string ResourceBaseName = "Torlalor.JALNOTEC.AftertreatmentSCRAirSupplyValveClickTestRightBank.TestResources";
    }
}
