namespace LookupStrings
{
    /// <summary>
    /// The push application's hidden string table. Its texts are not decoded here: each string
    /// stands as a placeholder made from its number ("#1312").
    /// </summary>
    internal static class StringTable
    {
        internal static string GetString(int id)
        {
            return "#" + id.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
