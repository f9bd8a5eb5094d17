namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    /// <summary>
    /// The cylinder bank the cutout is for, as the ECM's cutout enable gives it: None when the ECM
    /// is not configured with the cylinder cutout.
    /// </summary>
    public enum BankSelectedForCutout
    {
        None = 0,
        BankOne = 1,
        BankTwo = 2
    }
}
