namespace Torlalor.JALNOTEC.CNL.Help
{
    /// <summary>
    /// The host's help for the JALNOTEC add-ins: the INSITE help provider.
    /// </summary>
    public interface IContextSensitiveHelpProvider : Torlalor.INSITE.CNL.Help.IContextSensitiveHelpProvider
    {
    }
}
