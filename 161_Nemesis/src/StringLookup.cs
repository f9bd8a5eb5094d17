using System.Globalization;

namespace StringTable
{
    /// <summary>
    /// The facade's hidden string table. Its texts are not decoded here: each string stands as a
    /// placeholder made from its number ("#486").
    /// </summary>
    internal static class StringLookup
    {
        internal static string sEYHTjRU8b(int id)
        {
            return "#" + id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
