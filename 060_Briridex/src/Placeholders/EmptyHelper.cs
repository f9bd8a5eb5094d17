namespace Placeholders
{
    /// <summary>
    /// Called by the Initialize methods in PacketQueue.cs; it has nothing to prepare.
    /// </summary>
    internal static class EmptyHelper
    {
        internal static void Warmup()
        {
        }
    }
}
