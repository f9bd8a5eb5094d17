namespace Torlalor.INSITE.CoolingFansControlTest
{
    /// <summary>
    /// Tab page tag strings.
    /// </summary>
    static class TestTokens
    {
        /// <summary>
        /// The test status
        /// </summary>
        public const string TestStatus = "16833087";
        /// <summary>
        /// The cooling fan set 2.
        /// </summary>
        public const string Cooling_Fan_Set_2 = "16833089";
        /// <summary>
        /// The cooling fan set 1.
        /// </summary>
        public const string Cooling_Fan_Set_1 = "16833088";
        /// <summary>
        /// The state machine current state.
        /// </summary>
        public const int TestStateToken = 16788037;
    }
}
