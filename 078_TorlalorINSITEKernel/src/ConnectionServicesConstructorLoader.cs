namespace Torlalor.INSITE.Kernel
{
    /// <summary>
    /// One-time set-up of the connection services, run by their loader class's static constructor.
    /// Nothing needs setting up before first use, so it returns at once.
    /// </summary>
    internal static class ConnectionServicesConstructorLoader
    {
        internal static void Execute()
        {
        }
    }
}
