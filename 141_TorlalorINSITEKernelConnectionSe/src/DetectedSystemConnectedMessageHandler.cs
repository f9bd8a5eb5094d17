using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.ConnectionServicesPreGTIS45
{
    /// <summary>
    /// Connects a system that detection found: a new connection of the kind that found it, with
    /// the same configuration, to the modules of that system only.
    /// </summary>
    internal static class DetectedSystemConnectedMessageHandler
    {
        public static IConnection AddConnectionForSystem(ISystem detectedSystem)
        {
            Connection detectedBy = ((System)detectedSystem).Connection;
            Connection connection = ConnectionFactory.CreateNewConnection(detectedBy.ConnectionType);
            return connection.ConnectSystem(detectedSystem, detectedBy.ConnectionConfiguration);
        }
    }
}
