using System;
using System.Collections.Generic;

using Torlalor.INSITE.Kernel.INSITEImageReader;
using Torlalor.INSITE.Kernel.NetworkServices;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using ECMServicesAPI = Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.CommunicationServices;
using System.Runtime.InteropServices;
using System.Resources;
using MessageType = Torlalor.INSITE.MessageLogger.MessageType;
using Torlalor.INSITE.Kernel.MetadataServices;

namespace Torlalor.INSITE.Kernel.ConnectionServices
{
    /// <summary>
    /// Exposes IConnectionEvents as the COM event source, so COM clients can subscribe to this
    /// connection's events.
    /// </summary>
    [ComSourceInterfaces(typeof (ECMServicesAPI.IConnectionEvents))]
    public abstract class Connection : ECMServicesAPI.IConnection, ECMServicesAPI.ISystemConnector
    {
        /// <summary>
        /// Static, so cookies come from one counter shared by every connection. Starting at 1 keeps
        /// the first cookie nonzero.
        /// </summary>
        protected static int _nextCookie = 1;
        /// <summary>
        /// Static, so one connector is shared by all connections rather than each holding its own.
        /// </summary>
        protected static IConnector _connector;

        /// <summary>
        /// Per instance, so locking one connection never blocks another.
        /// </summary>
        protected object _lock = new object();
        protected int _connectionId;
        protected ECMServicesAPI.IConnectionConfiguration _connectionConfiguration;
        protected bool _isConnected;
        protected string _name;
        protected ECMServicesAPI.ConnectionStatus _status;
        protected ECMServicesAPI.ISystems _systems;
        /// <summary>
        /// Keyed by the cookie handed out at registration, so a callback is removed by cookie, not
        /// by reference.
        /// </summary>
        protected Dictionary<int, ECMServicesAPI.IDisconnectCallback> _disconnectCallbacks;

        static Connection()
        {
        }

        protected Connection(int connectionId)
        {
        }

        public event EventHandler<ECMServicesAPI.ConnectionStatusEventArgs> ConnectionStatusChanged;

        public event ECMServicesAPI.ConnectionStatusChangedDelegate OnConnectionStatusChanged;

        public ECMServicesAPI.IConnectionConfiguration ConnectionConfiguration { get; }

        public int ConnectionId { get; }

        public bool IsConnected { get; protected set; }

        public string Name { get; set; }

        public ECMServicesAPI.ISystems Systems { get; protected set; }

        /// <summary>
        /// Register a call back to be invoked when the connection is disconnected
        /// </summary>
        /// <param name="callback">function to be called when the connection is disconnected</param>
        /// <returns>cookie to be used when unregistering the callback</returns>
        public int RegisterDisconnectCallback(ECMServicesAPI.IDisconnectCallback callback)
        {
            return 0;
        }

        /// <summary>
        /// Removes the disconnect callback specified by the cookie
        /// </summary>
        /// <param name="cookie">cookie returned by RegisterDisconnectCallback</param>
        public void UnregisterDisconnectCallback(int cookie)
        {
        }

        /// <summary>
        /// Subclasses override this to refuse a disconnect. The base always allows it.
        /// </summary>
        public virtual bool CanDisconnect
        {
            get { return true; }
        }

        /// <summary>
        /// The event is raised unless the caller passes fireEvent as false.
        /// </summary>
        public virtual void Disconnect(bool forceDisconnect, bool fireEvent = true)
        {
        }

        public abstract ECMServicesAPI.ConnectionType ConnectionType { get; }

        public abstract void ResumeCommunication(int ecuId);

        public abstract void SuspendCommunication(int ecuId);

        public abstract void SuspendCommunicationSynchronously(int ecuId);

        /// <summary>
        /// Private, so subclasses cannot call it directly.
        /// </summary>
        private void Clean()
        {
        }

        public virtual void Reinitialize()
        {
        }

        protected virtual void BuildSystem()
        {
        }

        protected virtual void PrepareConnection()
        {
        }

        /// <summary>
        /// Static, like _connector, so setting it affects every connection.
        /// </summary>
        public static IConnector Connector { get; set; }

        /// <summary>
        /// Status changes are published through both ConnectionStatusChanged and
        /// OnConnectionStatusChanged.
        /// </summary>
        protected void FireConnectionStatusChanged(ECMServicesAPI.ConnectionStatus status)
        {
        }

        public abstract string FirmwareVersion { get; }

        public abstract ECMServicesAPI.IConnection ConnectSystem(ECMServicesAPI.ISystem system, ECMServicesAPI.IConnectionConfiguration connectionConfiguration);

        public abstract ECMServicesAPI.IConnection ConnectSystems(ECMServicesAPI.ISystems systems, ECMServicesAPI.IConnectionConfiguration connectionConfiguration);

        public abstract ECMServicesAPI.IConnection Connect(ECMServicesAPI.IConnectionConfiguration connectionConfiguration);

        public ECMServicesAPI.GTISLevel GTISLevel
        {
            get { return default(ECMServicesAPI.GTISLevel); }
        }

        public ECMServicesAPI.GTISLevel GetConnectionGTISLevel(int connectionId)
        {
            return default(ECMServicesAPI.GTISLevel);
        }

        public event Action<ECMServicesAPI.IConnection> OnNewConnectionEstablished;

        public void Remove(int connectionId)
        {
        }

        private void HandleConnectionEstablished(ECMServicesAPI.IConnection o)
        {
        }
    }
}
