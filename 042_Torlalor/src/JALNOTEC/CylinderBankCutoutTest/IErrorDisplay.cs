namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    /// <summary>
    /// The error display of the test kernel: the JALNOTEC error display, told how it shows
    /// messages itself.
    /// </summary>
    public interface IErrorDisplay : Torlalor.JALNOTEC.CNL.Errors.IErrorDisplay
    {
        /// <summary>
        /// "None" when the page shows the test's messages itself.
        /// </summary>
        string MessageDisplayMode { get; set; }
    }
}
