namespace Torlalor.UpdateManager.Resources
{
    /// <summary>
    /// The date format of the installation history.
    /// Hidden strings: each member gives a placeholder made from its name.
    /// </summary>
    public static class LOC_DateTimeFormat
    {
        public static string G8IyjNyviYM0BxLNybm
        {
            get { return "#G8IyjNyviYM0BxLNybm"; }
        }
    }
}
