namespace Localization
{
    /// <summary>
    /// The part's hidden string table. Its text is not in the code: a lookup returns a placeholder
    /// made from its number.
    /// </summary>
    internal static class Messages
    {
        internal static string diEE97sja(int id)
        {
            return "#" + id;
        }
    }
}
