namespace Torlalor.UpdateManager.Resources
{
    /// <summary>
    /// The names of update results in the installation history.
    /// Hidden strings: each member gives a placeholder made from its name.
    /// </summary>
    public static class LOC_UpdateResults
    {
        public static string J8w56VFjv4x1T8U9qbD
        {
            get { return "#J8w56VFjv4x1T8U9qbD"; }
        }
    }
}
