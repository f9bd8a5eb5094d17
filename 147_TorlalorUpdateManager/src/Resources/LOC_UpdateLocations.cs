namespace Torlalor.UpdateManager.Resources
{
    /// <summary>
    /// The names of update locations in the installation history.
    /// Hidden strings: each member gives a placeholder made from its name.
    /// </summary>
    public static class LOC_UpdateLocations
    {
        public static string IZVk0hZlA
        {
            get { return "#IZVk0hZlA"; }
        }

        public static string VqxH7r92Fgf4T3FFFa2
        {
            get { return "#VqxH7r92Fgf4T3FFFa2"; }
        }
    }
}
