using System.Globalization;

namespace mWL3XZqkSf3vdTWnGk
{
    /// <summary>
    /// The hidden resource keys of the simulator's language table. They are not decoded here:
    /// each key stands as a placeholder made from its number ("#12").
    /// </summary>
    internal static class cfBsW4euObyLv2byHB
    {
        internal static string q3vfdTWnG(int id)
        {
            return "#" + id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
