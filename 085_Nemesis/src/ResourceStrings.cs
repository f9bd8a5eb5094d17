using System.Globalization;

namespace Nemesis
{
    /// <summary>
    /// The simulated devices' hidden string table. Its texts are not decoded here: each string
    /// stands as a placeholder made from its number ("#1358").
    /// </summary>
    internal static class ResourceStrings
    {
        internal static string Itc2S2rhe(int id)
        {
            return "#" + id.ToString(CultureInfo.InvariantCulture);
        }

        internal static string GetString(int id)
        {
            return "#" + id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
