namespace Torlalor.INSITE.FuelLevelOverrideTest
{
    /// <summary>
    /// Token identifiers used by this test.
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// The test enable.
        /// </summary>
        public const string TestEnable = "16809091";
        /// <summary>
        /// The test user selective.
        /// </summary>
        public const string TestUserSelective = "16809759";

        /// <summary>
        /// The test level.
        /// </summary>
        public const string Fuel_Level = "16827660";

        /// <summary>
        /// The test FLO status.
        /// </summary>
        public const string Fuel_Level_Override_Test_Status = "16815657";

        /// <summary>
        /// The test FLO Timer.
        /// </summary>
        public const string Fuel_Level_Override_Timer = "16814763";

        /// <summary>
        /// Cancel token.
        /// </summary>
        public const int Fuel_Level_Override = 16815870;

        /// <summary>
        /// The test state token.
        /// </summary>
        public const int TestStateToken = 16788037;

    }
}
