/*
 * Creates a connection for the Physical, Simulator and Image types, each as a GTIS45.Connection
 * under a fresh id; any other type is logged as an error and gives null.
 */
using Torlalor.INSITE.Kernel.NetworkServices;
using Torlalor.INSITE.Kernel.CommunicationServices;
using INSITERegistryAPI = Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.ConnectionServices
{
    internal abstract class ConnectionFactory
    {
        /// <summary>
        /// Next id to hand out; Interlocked.Increment minus one yields the value before the
        /// increment, so ids run 1, 2, 3 and stay distinct across threads.
        /// </summary>
        private static int s_totalCreatedConnections = 1;

        /// <summary>
        /// Creates the connection for the type under the next id; an unknown type is logged and
        /// gives null.
        /// </summary>
        public static Connection CreateNewConnection(
            INSITERegistryAPI.ConnectionType connectionType)
        {
            if ((connectionType == INSITERegistryAPI.ConnectionType.Physical) ||
                (connectionType == INSITERegistryAPI.ConnectionType.Simulator) ||
                (connectionType == INSITERegistryAPI.ConnectionType.Image))
            {
                return new GTIS45.Connection(System.Threading.Interlocked.Increment(ref s_totalCreatedConnections) - 1, connectionType);
            }
            Logger.Log(MessageType.Error, "Cannot create Connection object of Type=" + connectionType);
            return null;
        }
    }
}
