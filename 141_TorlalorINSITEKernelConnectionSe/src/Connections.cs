/*
 * Holds the connections the application keeps, tracks which one is active and sets the static
 * connector that every Connection uses. New connections come from ConnectionFactory or from a
 * detected system, and only those passed to Keep join the list and its id history. Removal
 * notifies the connection and then drops it from both lists, so the active id falls back to the
 * one kept before it.
 */
using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45;
using Torlalor.JALNOTEC.Kernel.ICLServices.Communication;

namespace Torlalor.INSITE.Kernel.ConnectionServicesPreGTIS45
{
    public class Connections : List<IConnection>, IConnections
    {
        /// <summary>
        /// Ids in the order connections were kept; the last entry is the active connection.
        /// </summary>
        private readonly List<int> _connIdHistory;


        #region Fields

        private readonly IConnector _connector;

        #endregion

        #region Referenced .Net

        public Connections(IConnector connector, IMetadataServices metadataServices, ISystemInformationProvider systemInfoProvider)
        {
            _connector = connector;
            _connIdHistory = new List<int>();
            // Sets the static connector shared by all Connection instances, so the most recently
            // built Connections decides it for every connection.
            Connection.Connector = connector;
        }

        #endregion

        #region Methods

        /// <summary>
        /// A visible connection is kept in this list and becomes the active one; a temporary one
        /// (for detection) is only returned.
        /// </summary>
        public IConnection Add(ConnectionType connectionType, bool isVisibleConnection)
        {
            Connection connection = ConnectionFactory.CreateNewConnection(connectionType);
            if (connection != null && isVisibleConnection) Keep(connection);
            return connection;
        }

        public IConnection AddConnectionForSystem(ISystem detectedSystem)
        {
            IConnection connection = DetectedSystemConnectedMessageHandler.AddConnectionForSystem(detectedSystem);
            if (connection != null) Keep(connection);
            return connection;
        }

        /// <summary>
        /// Connects a temporary J1939 connection with the configuration, disconnects it and returns
        /// the systems it found; each system keeps that connection for AddConnectionForSystem.
        /// </summary>
        public ISystems Detect(IPhysicalConnectionConfiguration connectionConfiguration)
        {
            Connection connection = ConnectionFactory.CreateNewConnection(ConnectionType.J1939);
            connection.Connect(connectionConfiguration);
            ISystems systems = connection.Systems;
            // Forced disconnect; the systems read before it are still returned, or an empty
            // Systems when none were found.
            connection.Disconnect(true);
            return systems ?? new Systems();
        }

        private void Keep(IConnection connection)
        {
            base.Add(connection);
            _connIdHistory.Add(connection.ConnectionId);
        }

        public IConnection Get(int connectionId)
        {
            // SingleOrDefault throws if two kept connections share an id, so ids must be unique in
            // the list.
            return this.SingleOrDefault(conn => conn.ConnectionId == connectionId);
        }

        public IConnection GetConnection(int connectionId)
        {
            return Get(connectionId);
        }

        public void Remove(int connectionId)
        {
            IConnection conn = Get(connectionId);
            if (conn == null) return;
            conn.Remove(connectionId);
            Remove(conn);
            _connIdHistory.Remove(connectionId);
        }

        public int Count { get { return base.Count; } }

        public int ActiveConnectionId
        {
            get
            {
                // Example: keeping ids 3 then 5 gives 5, removing 5 gives 3, and removing 3 as
                // well gives -1.
                if (_connIdHistory.Count == 0)
                {
                    return -1;
                }
                else
                {
                    return _connIdHistory.Last();
                }
            }
        }

        #endregion
    }
}
