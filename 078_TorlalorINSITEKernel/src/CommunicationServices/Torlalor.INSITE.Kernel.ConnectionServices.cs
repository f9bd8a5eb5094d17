/*
 * Calls a kernel loader from a static constructor, so the call happens when this type initializes.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    internal static class ConnectionServicesClassConstructorLoader
    {
        /// <summary>
        /// The runtime runs a static constructor at most once per application domain.
        /// </summary>
        static ConnectionServicesClassConstructorLoader()
        {
            Torlalor.INSITE.Kernel.ConnectionServicesConstructorLoader.Execute();
        }
    }

}
