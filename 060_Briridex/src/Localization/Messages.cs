namespace Localization
{
    /// <summary>
    /// The part's hidden string table. Its text is not in the code: a lookup returns a placeholder
    /// made from its name and number (no "#", since the first one names an HTTP remoting URI).
    /// </summary>
    internal static class Messages
    {
        internal static string diEE97sja(int id)
        {
            return "diEE97sja" + id;
        }
    }
}
