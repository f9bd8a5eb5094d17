namespace Torlalor.UpdateManager.Resources
{
    /// <summary>
    /// Captions joining product and update names in the installation history.
    /// Hidden strings: each member gives a placeholder made from its name.
    /// </summary>
    public static class LOC_UpdateTypeCaptions
    {
        public static string oEaPLF2Z9iJi8cJHK0
        {
            get { return "#oEaPLF2Z9iJi8cJHK0"; }
        }
    }
}
