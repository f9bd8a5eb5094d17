using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45;

namespace Torlalor.INSITE.Kernel.ConnectionServicesPreGTIS45
{
    public class Connections : List<IConnection>, IConnections
    {
        /// <summary>
        /// The last entry is treated as the active connection id.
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
        }

        #endregion

        #region Methods

        /// <summary>
        /// The new connection is returned to the caller but is not added to this list.
        /// </summary>
        public IConnection Add(ConnectionType connectionType, bool isVisibleConnection)
        {
            Connection connection = ConnectionFactory.CreateNewConnection(connectionType);
            return connection;
        }

        public IConnection AddConnectionForSystem(ISystem detectedSystem)
        {
            return DetectedSystemConnectedMessageHandler.AddConnectionForSystem(detectedSystem);
        }

        public ISystems Detect(IPhysicalConnectionConfiguration connectionConfiguration)
        {
            return null;
        }

        public IConnection Get(int connectionId)
        {
            // Throws if two entries share the id; returns null if none matches.
            return this.SingleOrDefault(conn => conn.ConnectionId == connectionId);
        }

        public void Remove(int connectionId)
        {
            IConnection conn = Get(connectionId);
            // An unknown id is ignored.
            if (conn == null) return;
            // The connection is notified before it is removed from the list.
            conn.Remove(connectionId);
            Remove(conn);
        }

        public int Count { get { return base.Count; } }

        /// <summary>
        /// Returns -1 when no id has been recorded.
        /// </summary>
        public int ActiveConnectionId
        {
            get
            {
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
