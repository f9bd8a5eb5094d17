using Torlalor.INSITE.Kernel.NetworkServices;
using Torlalor.INSITE.Kernel.CommunicationServices;
using INSITERegistryAPI = Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.ConnectionServices
{
    /// <summary>
    /// Only static members are declared and the class is abstract, so it is used through
    /// CreateNewConnection without being instantiated.
    /// </summary>
    internal abstract class ConnectionFactory
    {
        /// <summary>
        /// Static and starting at 1, so the count is shared across all calls.
        /// </summary>
        private static int s_totalCreatedConnections = 1;

        public static Connection CreateNewConnection(
            INSITERegistryAPI.ConnectionType connectionType)
        {
            return null;
        }
    }
}
