using System.Collections.Generic;

using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.CommunicationServices;
using MessageType = Torlalor.INSITE.MessageLogger.MessageType;
using Torlalor.INSITE.Kernel.MetadataServices;

namespace Torlalor.INSITE.Kernel.ConnectionServices
{
    /// <summary>
    /// Derives from List, so the inherited List members can also change the contents alongside the
    /// id-based methods here.
    /// </summary>
    public class Connections : List<ECMServicesAPI.IConnection>, ECMServicesAPI.IConnections
    {
        private IConnector _connector;
        private List<int> _idList;
        private NetworkServices.NetworkServices _networkServices;
        private ECMServicesAPI.IPhysicalConnectionConfiguration _detectionConfiguration;

        /// <summary>
        /// The connector is handed to every connection (Connection.Connector) and, with the
        /// metadata, to the network services that detect systems.
        /// </summary>
        public Connections(IConnector connector, ECMServicesAPI.IMetadataServices metadataServices, ISystemInformationProvider systemInfoProvider)
        {
            _connector = connector;
            _idList = new List<int>();
            Connection.Connector = connector;
            Connection.SystemInformationProvider = systemInfoProvider;
            _networkServices = new NetworkServices.NetworkServices(connector, metadataServices, systemInfoProvider);
        }

        /// <summary>The kernel's data services, handed to every GTIS4.5 connection made here.</summary>
        public IDataServices DataServices { get; set; }

        /// <summary>
        /// A visible connection is kept here and becomes the active one; an invisible one is only
        /// returned (a temporary connection for detection). An unknown type gives null.
        /// </summary>
        public ECMServicesAPI.IConnection Add(ECMServicesAPI.ConnectionType connectionType, bool isVisibleConnection)
        {
            Connection connection = ConnectionFactory.CreateNewConnection(connectionType);
            if (connection == null)
            {
                return null;
            }

            GTIS45.Connection gtis45Connection = connection as GTIS45.Connection;
            if (gtis45Connection != null)
            {
                gtis45Connection.DataServices = DataServices;
            }

            if (isVisibleConnection)
            {
                base.Add(connection);
                _idList.Add(connection.ConnectionId);
            }
            return connection;
        }

        /// <summary>
        /// A new visible physical connection, connected to the detected system with the
        /// configuration of the last Detect.
        /// </summary>
        public ECMServicesAPI.IConnection AddConnectionForSystem(ECMServicesAPI.ISystem detectedSystem)
        {
            Connection connection = (Connection)Add(ECMServicesAPI.ConnectionType.Physical, true);
            connection.ConnectSystem(detectedSystem, _detectionConfiguration);
            return connection;
        }

        /// <summary>
        /// Detects the systems on the datalink through the network services, on a temporary
        /// connection.
        /// </summary>
        public ECMServicesAPI.ISystems Detect(ECMServicesAPI.IPhysicalConnectionConfiguration connectionConfiguration)
        {
            ECMServicesAPI.IConnection detectionConnection = Add(connectionConfiguration.ConnectionType, false);
            _detectionConfiguration = connectionConfiguration;
            return _networkServices.Detect(connectionConfiguration, detectionConnection.ConnectionId);
        }

        /// <summary>
        /// Declaring Count here hides List.Count. A caller holding this object as a List reference
        /// reads the base property, which gives the same number.
        /// </summary>
        public int Count
        {
            get { return base.Count; }
        }

        /// <summary>
        /// Null when no connection here has the id.
        /// </summary>
        public ECMServicesAPI.IConnection Get(int connectionId)
        {
            return Find(delegate(ECMServicesAPI.IConnection connection) { return connection.ConnectionId == connectionId; });
        }

        public ECMServicesAPI.IConnection GetConnection(int connectionId)
        {
            return Get(connectionId);
        }

        /// <summary>
        /// Takes a connection id, not a list index. For removal by position, the inherited RemoveAt
        /// is the method that applies.
        /// </summary>
        public void Remove(int connectionId)
        {
            ECMServicesAPI.IConnection connection = Get(connectionId);
            // An unknown id is ignored.
            if (connection == null)
            {
                return;
            }
            connection.Remove(connectionId);
            base.Remove(connection);
            _idList.Remove(connectionId);
        }

        /// <summary>
        /// The id of the last connection added that is still here; -1 when there is none.
        /// </summary>
        public int ActiveConnectionId
        {
            get { return (_idList.Count == 0) ? -1 : _idList[_idList.Count - 1]; }
        }
    }
}
