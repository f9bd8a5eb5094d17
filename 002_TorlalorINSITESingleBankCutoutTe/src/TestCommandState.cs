namespace Torlalor.INSITE.SingleBankCutoutTest
{
    /// <summary>
    /// Specifies values that represent test commands.
    /// </summary>
    public enum TestCommandState
    {
        /// <summary>Start the single bank cutout test procedure.</summary>
        Start = 0,

        /// <summary>Stop the single bank cutout test procedure.</summary>
        Stop = 1
    }
}
