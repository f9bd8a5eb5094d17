namespace Torlalor.INSITE.AFTSCRSystemCleaningTest
{
  /// <summary>
  /// Test token values.
  /// </summary>
  internal static class TestTokens
  {
    /// <summary>
    /// Token for the ECM_TEST_STATUS
    /// </summary>
    public const string TestStatus = "16827731";
    /// <summary>
    /// Token for the ECM_CLEANING_ENABLE
    /// </summary>
    public const string TestEnable = "16830839";
    /// <summary>
    /// Token for the ECM_CLEANING_USER_SELECTABLE
    /// </summary>
    public const string TestUserSelective = "16827721";

    /// <summary>
    /// The leg number registers the ECM reads.
    /// </summary>
    public const int LegNumber = 16827124;

    /// <summary>
    /// The test state token
    /// </summary>
    public const int TestStateToken = 16788037;
  }
}
