namespace Torlalor.JALNOTEC.CNL.Errors
{
    /// <summary>
    /// The error display of the JALNOTEC add-ins: the INSITE error display.
    /// </summary>
    public interface IErrorDisplay : Torlalor.INSITE.CNL.Errors.IErrorDisplay
    {
    }
}
