namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    /// <summary>
    /// How a test run ended: completed (the summary was shown) or aborted.
    /// </summary>
    public enum TestResult
    {
        Completed,
        Aborted
    }
}
