namespace Torlalor.JALNOTEC.AftertreatmentSCRAirSupplyValveClickTestRightBank
{
    /// <summary>
    /// The ECM parameters the test reads, as the tokens (ids as text) the monitors take. The test
    /// names no ids of its own: its status and click time are the parameters 0x003D0001 and
    /// 0x003D0002 of the sample ECM (table 0x003D, after the part's number).
    /// </summary>
    internal static class TestTokens
    {
        // AFT_SCR_AIR_SUPPLY_VALVE_CLICK_TEST_STATUS_RB: a TestStatus value
        public const string TestStatus = "3997697";

        // AFT_SCR_AIR_SUPPLY_VALVE_CLICK_TIME_RB: the click time, in seconds
        public const string ClickTime = "3997698";

        // ENGINE_SPEED
        public const string EngineSpeed = "1179649";

        // The operation's test state argument (OperationInputArgument: 0 start, 1 stop)
        public const int TestStateToken = 16788037;
    }
}
