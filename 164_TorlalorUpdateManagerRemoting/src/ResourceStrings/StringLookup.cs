namespace Torlalor.UpdateManager.Remoting.ResourceStrings
{
    /// <summary>
    /// The remoting part's hidden string table. Its texts are not decoded here: each string
    /// stands as a placeholder made from its number ("#152").
    /// </summary>
    internal static class StringLookup
    {
        internal static string GetString(int id)
        {
            return "#" + id.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
