using System;
using System.Runtime.InteropServices;
using ECMSERVICESAPILib;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
namespace ECMServicesAdapter.ConnectionServicesAdapters
{
    [
        GuidAttribute( "7201B5A4-33B2-4FDC-86FB-B1356D656869" ), 
        ComVisible( true ), 
        ClassInterface( ClassInterfaceType.None ), 
        ProgId( "ECMServices.Connection.1" )
    ]
    public class ConnectionAdapter : IConnectionOld
    {
        private Torlalor.INSITE.Kernel.ECMServicesAPI.IConnection m_wrappedConnection;
        private string m_sName = "";
        private SystemAdapter m_systemAdapter;
        private string m_connectionInfo;
        /// <summary>
        /// Wraps the kernel connection; its system is taken when it connects.
        /// </summary>
        public ConnectionAdapter( Torlalor.INSITE.Kernel.ECMServicesAPI.IConnection adaptee )
        {
            m_wrappedConnection = adaptee;
        }

        /// <summary>
        /// Suspends the kernel connection's communication with its ECUs (ConnectionSuspended);
        /// requests made meanwhile wait until it is reestablished.
        /// </summary>
        public void CloseCLIPSession()
        {
            m_wrappedConnection.SuspendCommunication( PrimaryECUId() );
        }

        /// <summary>
        /// Connects the kernel connection with a configuration for its type: the image file path
        /// for an image connection, the protocol for a physical one; a simulator needs none.
        /// </summary>
        public void Connect( string connectionInfo )
        {
            m_connectionInfo = connectionInfo;
            ( (ISystemConnector)m_wrappedConnection ).Connect( CreateConfiguration( connectionInfo ) );
            UpdateSystem();
        }

        /// <summary>
        /// Takes the system the kernel connection has now; null when it has none.
        /// </summary>
        internal void UpdateSystem()
        {
            m_systemAdapter = ( m_wrappedConnection.Systems == null || m_wrappedConnection.Systems.Count == 0 ) ? null : new SystemAdapter( m_wrappedConnection, m_wrappedConnection.Systems[0] );
        }

        private int PrimaryECUId()
        {
            return m_wrappedConnection.Systems[0].PrimaryECUId;
        }

        private IConnectionConfiguration CreateConfiguration( string connectionInfo )
        {
            switch ( m_wrappedConnection.ConnectionType )
            {
                case ConnectionType.Simulator:
                    return new SimulatorConnectionConfiguration();
                case ConnectionType.Image:
                    return new ImageConnectionConfiguration { ImageFilePath = connectionInfo };
                default:
                    return new PhysicalConnectionConfiguration { ProtocolString = connectionInfo };
            }
        }

        public IDataLink DataLink
        {
            get 
            {
                return default( IDataLink );
            }
        }

        /// <summary>
        /// A disconnect the connection refuses (CanDisconnect) leaves it connected.
        /// </summary>
        public void Disconnect()
        {
            m_wrappedConnection.Disconnect( false );
        }

        public void HardDisconnect()
        {
            m_wrappedConnection.Disconnect( true );
        }

        /// <summary>
        /// The kernel connection's id, the key of this connection in the connections.
        /// </summary>
        public string ID
        {
            get
            {
                return m_wrappedConnection.ConnectionId.ToString();
            }
        }

        public bool IsConnected
        {
            get 
            {
               return m_wrappedConnection.IsConnected;
            }
        }

        /// <summary>
        /// The only state this adapter keeps itself; it starts as an empty string, not null.
        /// </summary>
        public string Name
        {
            get
            {
                return m_sName;
            }
            set
            {
                m_sName = value;
            }
        }

        /// <summary>
        /// Resumes the communication with the module (its ECU id); the kernel keeps the session
        /// itself, so the session information is not used.
        /// </summary>
        public void ReconnectToPreviousSession( string bstrXMLSessionInfo, string bstrModuleID )
        {
            m_wrappedConnection.ResumeCommunication( int.Parse( bstrModuleID ) );
        }

        /// <summary>
        /// Resumes the communication that CloseCLIPSession suspended (ConnectionResumed); the
        /// serial numbers and the RSGR switch have no counterpart in the kernel.
        /// </summary>
        public void ReestablishCommunication( string bstrUserSerialNumber, string bstrToolSerialNumber, bool vbRSGREnabled )
        {
            m_wrappedConnection.ResumeCommunication( PrimaryECUId() );
        }

        public void Reinitialize()
        {
            m_wrappedConnection.Reinitialize();
        }

        /// <summary>
        /// The system found when the connection connected; null before that.
        /// </summary>
        public ISystemOld System
        {
            get 
            {
                  return m_systemAdapter;
            }
        }

        public string connectionInfo
        {
            get 
            {
              return m_connectionInfo;
            }
        }

        /// <summary>
        /// The type of the kernel connection; the datalink kinds (J1939 aside) are physical.
        /// </summary>
        public ConnectionTypesEnum type
        {
            get
            {
                switch ( m_wrappedConnection.ConnectionType )
                {
                    case ConnectionType.Simulator: return ConnectionTypesEnum.CT_Simulator;
                    case ConnectionType.Image: return ConnectionTypesEnum.CT_Image;
                    case ConnectionType.J1939: return ConnectionTypesEnum.CT_PCL_PJ1939;
                    default: return ConnectionTypesEnum.CT_Physical;
                }
            }
        }

        public void ConnectSystem( Object ModuleAddressesInSystem )
        {
        }

        public ISystemsOld GetDetectedSystems()
        {
      	        	return default( ISystemsOld );
        }
    }//class
}//namespace
