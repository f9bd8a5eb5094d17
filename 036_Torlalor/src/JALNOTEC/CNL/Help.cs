using Torlalor.JALNOTEC.CNL.Localization;

namespace Torlalor.JALNOTEC.CNL.Help
{
    /// <summary>
    /// The help file a feature names in its resources (the text "HelpFile").
    /// </summary>
    public static class HelpFile
    {
        /// <summary>
        /// The help file loaded last; null when the feature names none.
        /// </summary>
        public static string FileName { get; private set; }

        public static void LoadHelpFile(AssemblyResourceManager resources)
        {
            FileName = resources == null ? null : resources.GetString("HelpFile");
        }
    }
}
