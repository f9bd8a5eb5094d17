namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    /// <summary>
    /// The pass mark: passed when the ECM carried out both sub-tests on the bank, failed when it
    /// refused one, not run before both have an answer.
    /// </summary>
    public enum TestPassResult
    {
        NotRun,
        Passed,
        Failed
    }
}
