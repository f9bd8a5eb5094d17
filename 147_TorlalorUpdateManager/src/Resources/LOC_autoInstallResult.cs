namespace Torlalor.UpdateManager.Resources
{
    /// <summary>
    /// The names of the installation kinds (manual, automatic, push) in the installation history.
    /// Hidden strings: each member gives a placeholder made from its name.
    /// </summary>
    public static class LOC_autoInstallResult
    {
        public static string Auto
        {
            get { return "#Auto"; }
        }

        public static string AutoAuto
        {
            get { return "#AutoAuto"; }
        }

        public static string Push
        {
            get { return "#Push"; }
        }
    }
}
