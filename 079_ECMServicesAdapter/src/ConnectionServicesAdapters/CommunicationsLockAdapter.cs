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
       public CommunicationsLockAdapter( Torlalor.INSITE.Kernel.ECMServicesAPI.IConnection connection ) 
       {
          m_adaptee = connection;
       }

        /// <summary>
        /// Any disconnect is allowed, whatever lock calls came before.
        /// </summary>
        public bool CanDisconnect()
        {
        	return true;
        }
        
        /// <summary>
        /// Both lock flags read true regardless of Lock or Unlock calls.
        /// </summary>
        public bool IsReadLocked
        {
           get { 
               return true;
            }
        }

        public bool IsWriteLocked
        {
           get
           {
              return true;
           }
        }

        /// <summary>
        /// Nothing is recorded, so Owner and Reason stay null after a Lock.
        /// </summary>
        public void Lock( IDataServiceOld DataService, LockTypesEnum type, string Owner, string Reason )
        {
        }

        public string Owner
        {
           get
           {
              return default(string);
           }
        }

        public string Reason
        {
           get
           {
              return default(string);
           }
        }

        /// <summary>
        /// pCookie is left as the caller passed it, so a later UnregisterDisconnectCallback gets
        /// back that same value.
        /// </summary>
        public void RegisterDisconnectCallback( IDisconnectCallbackOld pCallback, ref int pCookie )
        {
        }

        public void Unlock( IDataServiceOld DataService )
        {
        }

        public void UnregisterDisconnectCallback( int cookie )
        {
        }
   }//class
}//namespace
