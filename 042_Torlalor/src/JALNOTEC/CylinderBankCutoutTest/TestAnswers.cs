namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    /// <summary>
    /// The user's answer to the test's question at its start: run the cutout tests, or quit and
    /// see the summary.
    /// </summary>
    public enum TestAnswers
    {
        RunTest,
        Quit
    }
}
