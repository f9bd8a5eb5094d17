using System.Globalization;

namespace Nemesis
{
    /// <summary>
    /// The simulator's hidden string table. Its texts are not decoded here: each string stands as
    /// a placeholder made from its number ("#282") or its name.
    /// </summary>
    internal static class StringResources
    {
        internal static string Stack_Trace_Info
        {
            get { return "#Stack_Trace_Info"; }
        }

        internal static string ugxg8JNWu(int id)
        {
            return "#" + id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
