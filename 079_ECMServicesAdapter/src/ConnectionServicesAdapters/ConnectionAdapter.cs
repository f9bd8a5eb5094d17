using System;
using System.Runtime.InteropServices;
using ECMSERVICESAPILib;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using MessageLogger = Torlalor.INSITE.Kernel.MessageLogger;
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
        /// <summary>
        /// Only the adaptee is stored; m_systemAdapter is never assigned in this class.
        /// </summary>
        public ConnectionAdapter( Torlalor.INSITE.Kernel.ECMServicesAPI.IConnection adaptee )
        {
            m_wrappedConnection = adaptee;
        }

        public void CloseCLIPSession()
        {
        }

        /// <summary>
        /// Connection info is not kept, so connectionInfo still returns null afterwards.
        /// </summary>
        public void Connect( string connectionInfo )
        {
        }

        public IDataLink DataLink
        {
            get 
            {
                return default( IDataLink );
            }
        }

        public void Disconnect()
        {
        }

        public void HardDisconnect()
        {
        }

        /// <summary>
        /// ID is always null, so callers keying on it get no usable value.
        /// </summary>
        public string ID
        {
            get
            {
                return default( string );
            }
        }

        /// <summary>
        /// Reads true before Connect and after Disconnect or HardDisconnect alike.
        /// </summary>
        public bool IsConnected
        {
            get 
            {
               return true;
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

        public void ReconnectToPreviousSession( string bstrXMLSessionInfo, string bstrModuleID )
        {
        }

        public void ReestablishCommunication( string bstrUserSerialNumber, string bstrToolSerialNumber, bool vbRSGREnabled )
        {
        }

        public void Reinitialize()
        {

        }

        /// <summary>
        /// Always null; callers must check before use.
        /// </summary>
        public ISystemOld System
        {
            get 
            {
                  return default( ISystemOld );
            }
        }

        public string connectionInfo
        {
            get 
            {
              return default(string);
            }
        }

        /// <summary>
        /// Returns the enum's zero value for every connection.
        /// </summary>
        public ConnectionTypesEnum type
        {
            get { return default( ConnectionTypesEnum ); }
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
