namespace Torlalor.INSITE.CNL.Help
{
    /// <summary>
    /// The host's help: shows the help topic of a page.
    /// </summary>
    public interface IContextSensitiveHelpProvider
    {
        /// <summary>
        /// Shows the help topic of the page that gives this information.
        /// </summary>
        void ShowHelp(IHelpInformation helpInformation);
    }
}
