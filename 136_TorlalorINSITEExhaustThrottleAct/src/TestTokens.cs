namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    /// <summary>
    /// Contains constants for tokens used in the test.
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// Specifies the ETA test status token.
        /// </summary>
        public const string ETATestStatus = "16831899";

        /// <summary>
        /// Specifies the ETA test enable token.
        /// </summary>
        public const string TestEnable = "16831898";

        // Allow for querying test status and starting a test without daisy chaining
        /// <summary>
        /// Specifies the ETA test user selective token.
        /// </summary>
        public const string TestUserSelective = "16831869";

        /// <summary>
        /// Specifies the exhaust air throttle position token.
        /// </summary>
        public const string ExhaustAirThrottlePosition = "16826136";

        /// <summary>
        /// Specifies the exhaust air throttle position commanded token.
        /// </summary>
        public const string ExhaustAirThrottlePositionCommanded = "16826138";

        /// <summary>
        /// Specifies the test state token.
        /// </summary>
        public const int TestStateToken = 16788037;
    }
}
