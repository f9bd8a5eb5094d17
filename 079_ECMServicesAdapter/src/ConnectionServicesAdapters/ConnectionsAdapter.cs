using System.Collections.Generic;
using System.Runtime.InteropServices;
using ECMSERVICESAPILib;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.DataServices;
namespace ECMServicesAdapter.ConnectionServicesAdapters
{
    [
        GuidAttribute( "7BDD4733-8523-439E-8759-5D655FCFF6BA" ), 
        ComVisible( true ), 
        ClassInterface( ClassInterfaceType.None ), 
        ProgId( "ECMServices.Connections.1" )
    ]
    public class ConnectionsAdapter : IConnectionsOld
    {
        private Torlalor.INSITE.Kernel.ECMServicesAPI.IConnections m_adaptee;
        /// <summary>
        /// The connections added here, keyed by connection id; m_connectionIds keeps their order.
        /// </summary>
        private Dictionary<string, ConnectionAdapter> m_connections;
        private List<int> m_connectionIds;

        public ConnectionsAdapter( Torlalor.INSITE.Kernel.ECMServicesAPI.IConnections adaptee )
        {
            m_adaptee = adaptee;
            m_connections = new Dictionary<string, ConnectionAdapter>();
            m_connectionIds = new List<int>();
        }

        /// <summary>
        /// The kernel's active connection; -1 when there is none.
        /// </summary>
        public int ActiveConnectionId
        {
            get { return m_adaptee.ActiveConnectionId; }
        }

        /// <summary>
        /// Adds a visible kernel connection of the type. A type the kernel has no connection for
        /// (CT_NoConnection, CT_PCL_UDS, or one the kernel refuses) gives null.
        /// </summary>
        public IConnectionOld Add( ConnectionTypesEnum type )
        {
            Torlalor.INSITE.Kernel.ECMServicesAPI.IConnection connection;
            switch ( type )
            {
                case ConnectionTypesEnum.CT_Physical: connection = m_adaptee.Add( ConnectionType.Physical, true ); break;
                case ConnectionTypesEnum.CT_Simulator: connection = m_adaptee.Add( ConnectionType.Simulator, true ); break;
                case ConnectionTypesEnum.CT_Image:
                case ConnectionTypesEnum.CT_Image_Print: connection = m_adaptee.Add( ConnectionType.Image, true ); break;
                case ConnectionTypesEnum.CT_PCL_PJ1939: connection = m_adaptee.Add( ConnectionType.J1939, true ); break;
                default: connection = null; break;
            }
            if ( connection == null )
            {
                return null;
            }
            ConnectionAdapter adapter = new ConnectionAdapter( connection );
            connection.ConnectionStatusChanged += OnConnectionStatusChangedEvent;
            m_connections[adapter.ID] = adapter;
            m_connectionIds.Add( connection.ConnectionId );
            return adapter;
        }

        /// <summary>
        /// Removes (and so disconnects) the kernel connection; an unknown id is ignored.
        /// </summary>
        public void Remove( string connectionID )
        {
            if ( m_connections.Remove( connectionID ) )
            {
                int connectionId = int.Parse( connectionID );
                m_connectionIds.Remove( connectionId );
                m_adaptee.Remove( connectionId );
            }
        }

        /// <summary>
        /// A connection by its ID (a string) or by its position (a number); null when there is none.
        /// </summary>
        public IConnectionOld get_Item( object key )
        {
            ConnectionAdapter connection = null;
            if ( key is string )
            {
                m_connections.TryGetValue( (string)key, out connection );
            }
            else
            {
                int index = System.Convert.ToInt32( key );
                if ( index >= 0 && index < m_connectionIds.Count )
                {
                    connection = m_connections[m_connectionIds[index].ToString()];
                }
            }
            return connection;
        }

        public int Count
        {
            get { return m_connections.Count; }
        }

        /// <summary>
        /// A connection added here follows its kernel connection's system: none once it is
        /// terminated, the rebuilt one after a reinitialization.
        /// </summary>
        private void OnConnectionStatusChangedEvent( object sender, Torlalor.INSITE.Kernel.ECMServicesAPI.ConnectionStatusEventArgs connectionStatusEventArgs )
        {
            ConnectionAdapter adapter;
            if ( m_connections.TryGetValue( connectionStatusEventArgs.ConnectionId.ToString(), out adapter ) )
            {
                adapter.UpdateSystem();
            }
        }
   }
}
