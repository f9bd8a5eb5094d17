namespace Torlalor.INSITE.SingleBankCutoutTest
{
    /// <summary>
    /// Specifies the engine cylinder bank targeted for cutout testing.
    /// </summary>
    public enum BankSelectedForCutout
    {
        /// <summary>Cylinder Bank A.</summary>
        Bank_A = 1,

        /// <summary>Cylinder Bank B.</summary>
        Bank_B = 2
    };
}
