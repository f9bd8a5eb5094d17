namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    /// <summary>
    /// Whether the test is to be left once the error's dialog is shown.
    /// </summary>
    public enum QuitOnDisplayDialogue
    {
        No,
        Yes
    }
}
