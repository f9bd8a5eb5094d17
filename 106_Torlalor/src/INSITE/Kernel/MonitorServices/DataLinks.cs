using System;
using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    /// <summary>The layers of a connection's datalink.</summary>
    internal enum DataLinkKey : uint
    {
        UpperLayer = 1
    }

    /// <summary>The ECUs on the datalinks of the connections.</summary>
    internal class DataLinks
    {
        public static readonly DataLinks Instance = new DataLinks();

        /// <summary>The source addresses of the ECUs on the connection.</summary>
        public List<int> GetSourceAddressesForDataLink(int connectionId, uint dataLinkKey)
        {
            return Utilities.Connector.GetConnectionProperties(connectionId).Select(ecu => ecu.SourceAddress).ToList();
        }
    }

    /// <summary>The status of the layers of a connection's datalink.</summary>
    internal static class DatalinkLayers
    {
        public static ConnectionStatus DatalinkLayerStatus(int connectionId, uint dataLinkKey, DateTime time)
        {
            IConnection connection = Utilities.GetConnection(connectionId);
            return connection != null && connection.IsConnected ? ConnectionStatus.ConnectionEstablished : ConnectionStatus.ConnectionTerminated;
        }
    }
}
