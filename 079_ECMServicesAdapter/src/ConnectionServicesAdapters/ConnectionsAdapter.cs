using System.Collections.Generic;
using System.Runtime.InteropServices;
using ECMSERVICESAPILib;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.DataServices;
using MessageLogger = Torlalor.INSITE.Kernel.MessageLogger;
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
        /// Keyed by connection id; nothing in this class adds entries, so Count stays 0.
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
        /// Always 0, whatever the adaptee reports.
        /// </summary>
        public int ActiveConnectionId
        {
            get { return default( int ); }
        }

        /// <summary>
        /// Returns null for every connection type and adds nothing to m_connections.
        /// </summary>
        public IConnectionOld Add( ConnectionTypesEnum type )
        {
            return null;
        }

        public void Remove( string connectionID )
        {
        }

        /// <summary>
        /// Returns null for any key, including one a caller got from Add.
        /// </summary>
        public IConnectionOld get_Item( object key )
        {
        	return null;
        }

        public int Count
        {
            get { return m_connections.Count; }
        }

        /// <summary>
        /// Not subscribed to any event in the constructor, so status changes reach nothing here.
        /// </summary>
        private void OnConnectionStatusChangedEvent( object sender, Torlalor.INSITE.Kernel.ECMServicesAPI.ConnectionStatusEventArgs connectionStatusEventArgs )
        {
        }
   }
}
