namespace Torlalor.INSITE.AftHydrocarbonDoserSysTest
{
    /// <summary>
    /// The test's tokens. The contract names none: the status carries the test's name in the
    /// sample ECM and metadata (the part's own range 0x0144nnnn); the test state argument is the
    /// one the other aftertreatment tests share.
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// AFT Hydrocarbon Doser System Test Status (a TestStatusEnum value).
        /// </summary>
        public const string TestStatus = "21233665";

        /// <summary>
        /// The test operation's argument: an OperationInputArgument (0 start, 1 stop).
        /// </summary>
        public const int TestStateToken = 16788037;
    }
}
