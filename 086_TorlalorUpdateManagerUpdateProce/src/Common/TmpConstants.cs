namespace Torlalor.UpdateManager.Common
{
    /// <summary>
    /// The command that lets the user restart Windows after an installation that needs a restart.
    /// </summary>
    public static class TmpConstants
    {
        /// <summary>The Windows program that shows the shut-down dialog.</summary>
        public const string WIN_EXPLORER_EXE = "shutdown.exe";

        /// <summary>Shows the dialog only: the user chooses there to restart.</summary>
        public const string DIALOG_ONLY = "/i";
    }
}
