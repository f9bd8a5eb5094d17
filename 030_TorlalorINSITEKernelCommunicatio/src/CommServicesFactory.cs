namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    /// <summary>
    /// Creates the objects a request processor talks to the modules through.
    /// </summary>
    internal static class CommServicesFactory
    {
        public static CommunicationClient CreateCommunicationClient()
        {
            return new CommunicationClient();
        }
    }
}
