namespace Placeholders
{
    /// <summary>
    /// Called at the start of every member of the preprocessed file; it has nothing to prepare.
    /// </summary>
    internal static class EmptyHelper
    {
        internal static void Warmup()
        {
        }
    }
}
