namespace Torlalor.JALNOTEC.CNL.AddInFramework
{
    /// <summary>
    /// The INSITE add-in core, under the JALNOTEC name.
    /// </summary>
    public class AddInBase : Torlalor.INSITE.CNL.AddInFramework.AddInBase
    {
    }
}
