namespace Torlalor.INSITE.SingleBankCutoutTest
{
    /// <summary>
    /// Specifies the structure for the DTC 93 that holds the cylinder bank targeted
    /// for cutout testing and whether single bank cutout testing is actually active.
    /// </summary>
    public enum SingleBankCutoutStatus
    {
        /// <summary>No bank selected and Single-bank Cutout Testing Disabled.</summary>
        NoCutout = 0,

        /// <summary>Cylinder Bank A selected and Single-bank Cutout Testing Enabled.</summary>
        Bank_A_Cutout = 1,

        /// <summary>Cylinder Bank B selected and Single-bank Cutout Testing Enabled.</summary>
        Bank_B_Cutout = 2
    }
}
