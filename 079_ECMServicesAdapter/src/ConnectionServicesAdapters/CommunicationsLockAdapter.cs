using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMSERVICESAPILib;
using System.Runtime.InteropServices;

namespace ECMServicesAdapter.ConnectionServicesAdapters
{
   // ECMServices.CommunicationsLock.1
   [
       GuidAttribute( "3C69804B-3CBF-428D-91AF-ED2BF84752AE" ), 
       ComVisible( true ), 
       ClassInterface( ClassInterfaceType.None ),
       ProgId( "ECMServices.CommunicationsLock.1" )
    ]
    public class CommunicationsLockAdapter : ICommunicationsLock
    {
       /// <summary>
       /// The wrapped kernel connection, kept as passed in, possibly null.
       /// </summary>
       private Torlalor.INSITE.Kernel.ECMServicesAPI.IConnection m_adaptee;
       private bool m_readLocked;
       private bool m_writeLocked;
       private string m_owner;
       private string m_reason;
       private IDataServiceOld m_lockingService;
       public CommunicationsLockAdapter( Torlalor.INSITE.Kernel.ECMServicesAPI.IConnection connection ) 
       {
          m_adaptee = connection;
       }

        /// <summary>
        /// Whether the kernel connection allows a disconnect; the locks here do not change that.
        /// </summary>
        public bool CanDisconnect()
        {
        	return m_adaptee.CanDisconnect;
        }
        
        public bool IsReadLocked
        {
           get { 
               return m_readLocked;
            }
        }

        public bool IsWriteLocked
        {
           get
           {
              return m_writeLocked;
           }
        }

        /// <summary>
        /// Records the lock of the type with its owner and reason, for the data service given.
        /// </summary>
        public void Lock( IDataServiceOld DataService, LockTypesEnum type, string Owner, string Reason )
        {
           m_lockingService = DataService;
           m_owner = Owner;
           m_reason = Reason;
           if ( type == LockTypesEnum.LT_Read )
           {
              m_readLocked = true;
           }
           else
           {
              m_writeLocked = true;
           }
        }

        public string Owner
        {
           get
           {
              return m_owner;
           }
        }

        public string Reason
        {
           get
           {
              return m_reason;
           }
        }

        /// <summary>
        /// The callback is told before the connection disconnects; pCookie is what unregisters it.
        /// </summary>
        public void RegisterDisconnectCallback( IDisconnectCallbackOld pCallback, ref int pCookie )
        {
           DataServicesAdapters.DisconnectCallbackAdapter callback = new DataServicesAdapters.DisconnectCallbackAdapter( pCallback );
           pCookie = m_adaptee.RegisterDisconnectCallback( callback );
           callback.Cookie = pCookie;
        }

        /// <summary>
        /// Only the data service that locked can unlock; another one leaves the locks as they are.
        /// </summary>
        public void Unlock( IDataServiceOld DataService )
        {
           if ( DataService == m_lockingService )
           {
              m_readLocked = false;
              m_writeLocked = false;
              m_owner = null;
              m_reason = null;
              m_lockingService = null;
           }
        }

        public void UnregisterDisconnectCallback( int cookie )
        {
           m_adaptee.UnregisterDisconnectCallback( cookie );
        }
   }//class
}//namespace
