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
using TorlalorECUCollections;
using ECUCollections;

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
            _connectionId = connectionId;
            _disconnectCallbacks = new Dictionary<int, ECMServicesAPI.IDisconnectCallback>();
        }

        public event EventHandler<ECMServicesAPI.ConnectionStatusEventArgs> ConnectionStatusChanged;

        public event ECMServicesAPI.ConnectionStatusChangedDelegate OnConnectionStatusChanged;

        public ECMServicesAPI.IConnectionConfiguration ConnectionConfiguration
        {
            get { return _connectionConfiguration; }
        }

        public int ConnectionId
        {
            get { return _connectionId; }
        }

        public bool IsConnected
        {
            get { return _isConnected; }
            protected set { _isConnected = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public ECMServicesAPI.ISystems Systems
        {
            get { return _systems; }
            protected set { _systems = value; }
        }

        /// <summary>
        /// Register a call back to be invoked when the connection is disconnected
        /// </summary>
        /// <param name="callback">function to be called when the connection is disconnected</param>
        /// <returns>cookie to be used when unregistering the callback</returns>
        public int RegisterDisconnectCallback(ECMServicesAPI.IDisconnectCallback callback)
        {
            int cookie = System.Threading.Interlocked.Increment(ref _nextCookie) - 1;
            lock (_lock)
            {
                _disconnectCallbacks.Add(cookie, callback);
            }
            return cookie;
        }

        /// <summary>
        /// Removes the disconnect callback specified by the cookie
        /// </summary>
        /// <param name="cookie">cookie returned by RegisterDisconnectCallback</param>
        public void UnregisterDisconnectCallback(int cookie)
        {
            // An unknown or already removed cookie is ignored.
            lock (_lock)
            {
                _disconnectCallbacks.Remove(cookie);
            }
        }

        /// <summary>
        /// Subclasses override this to refuse a disconnect. The base always allows it.
        /// </summary>
        public virtual bool CanDisconnect
        {
            get { return true; }
        }

        /// <summary>
        /// The callbacks are told first, while the connection is still up; then the connector
        /// disconnects. The event is raised unless the caller passes fireEvent as false. A connection
        /// that is not connected, or that refuses (CanDisconnect) when not forced, is left as it is.
        /// </summary>
        public virtual void Disconnect(bool forceDisconnect, bool fireEvent = true)
        {
            if (!_isConnected || (!forceDisconnect && !CanDisconnect))
            {
                return;
            }

            List<ECMServicesAPI.IDisconnectCallback> callbacks;
            lock (_lock)
            {
                callbacks = new List<ECMServicesAPI.IDisconnectCallback>(_disconnectCallbacks.Values);
            }
            foreach (ECMServicesAPI.IDisconnectCallback callback in callbacks)
            {
                callback.BeforeDisonnect();
            }

            lock (_lock)
            {
                _connector.ModuleLost -= OnModuleLost;
                _connector.Disconnect(_connectionId);
                Clean();
            }

            if (fireEvent)
            {
                FireConnectionStatusChanged(ECMServicesAPI.ConnectionStatus.ConnectionTerminated);
            }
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
            _isConnected = false;
            _systems = null;
        }

        /// <summary>
        /// Builds the systems again from what the connector now reports about the connection.
        /// </summary>
        public virtual void Reinitialize()
        {
            lock (_lock)
            {
                BuildSystem();
            }
            FireConnectionStatusChanged(ECMServicesAPI.ConnectionStatus.ConnectionReestablished);
        }

        /// <summary>
        /// One system of the ECUs the connector reports on this connection (one IECUProperties an
        /// ECU); supported smart devices go among its other devices, the rest are Torlalor ECUs.
        /// </summary>
        protected virtual void BuildSystem()
        {
            ISystemProperties systemProperties = _connector.GetConnectionProperties(_connectionId);

            NetworkServices.System system = new NetworkServices.System();
            system.ConnectionId = _connectionId;
            system.SystemType = SystemTypes.TORLALOR_ON_HIGHWAY;
            system.Name = NetworkServices.Resources.Labels.TORLALORONHIGHWAY;
            system.TorlalorECUs = new TorlalorECUList();
            system.OtherDevices = new ECUList();

            BusManager busManager = new BusManager(_connector, null, SystemInformationProvider);
            foreach (ECMServicesAPI.IECUProperties ecuProperties in systemProperties)
            {
                busManager.AddECU(system, ecuProperties, _connectionId, true);
            }

            NetworkServices.Systems systems = new NetworkServices.Systems();
            systems.Add(system);
            _systems = systems;
        }

        /// <summary>
        /// A module of this connection no longer answers (the connector's ModuleLost): the
        /// connection reports its ECU lost.
        /// </summary>
        protected void OnModuleLost(int connectionId, int sourceAddress)
        {
            if (connectionId == _connectionId)
            {
                FireConnectionStatusChanged(ECMServicesAPI.ConnectionStatus.ConnectionToECULost);
            }
        }

        /// <summary>
        /// Has the connector prepare communication with each Torlalor ECU of the connection.
        /// </summary>
        protected virtual void PrepareConnection()
        {
            foreach (ECMServicesAPI.ISystem system in _systems)
            {
                foreach (ECMServicesAPI.ITorlalorECU ecu in system.TorlalorECUs)
                {
                    _connector.PrepareConnection(_connectionId, ecu.SourceAddress);
                }
            }
        }

        /// <summary>
        /// Static, like _connector, so setting it affects every connection.
        /// </summary>
        public static IConnector Connector
        {
            get { return _connector; }
            set { _connector = value; }
        }

        /// <summary>
        /// Tells which devices are smart devices when systems are built; static like Connector, and
        /// null when the kernel has no metadata (every device is then a Torlalor ECU).
        /// </summary>
        internal static ISystemInformationProvider SystemInformationProvider { get; set; }

        /// <summary>
        /// Status changes are published through both ConnectionStatusChanged and
        /// OnConnectionStatusChanged.
        /// </summary>
        protected void FireConnectionStatusChanged(ECMServicesAPI.ConnectionStatus status)
        {
            _status = status;
            ConnectionStatusChanged?.Invoke(this, new ECMServicesAPI.ConnectionStatusEventArgs(_connectionId, status));
            OnConnectionStatusChanged?.Invoke(_connectionId, status);
            if (status == ECMServicesAPI.ConnectionStatus.ConnectionEstablished)
            {
                HandleConnectionEstablished(this);
            }
        }

        public abstract string FirmwareVersion { get; }

        public abstract ECMServicesAPI.IConnection ConnectSystem(ECMServicesAPI.ISystem system, ECMServicesAPI.IConnectionConfiguration connectionConfiguration);

        public abstract ECMServicesAPI.IConnection ConnectSystems(ECMServicesAPI.ISystems systems, ECMServicesAPI.IConnectionConfiguration connectionConfiguration);

        public abstract ECMServicesAPI.IConnection Connect(ECMServicesAPI.IConnectionConfiguration connectionConfiguration);

        /// <summary>
        /// The highest GTIS level among the connection's Torlalor ECUs; Unknown when it has none.
        /// </summary>
        public ECMServicesAPI.GTISLevel GTISLevel
        {
            get
            {
                ECMServicesAPI.GTISLevel level = ECMServicesAPI.GTISLevel.Unknown;
                if (_systems != null)
                {
                    foreach (ECMServicesAPI.ISystem system in _systems)
                    {
                        foreach (ECMServicesAPI.ITorlalorECU ecu in system.TorlalorECUs)
                        {
                            if (ecu.GTISLevel > level) level = ecu.GTISLevel;
                        }
                    }
                }
                return level;
            }
        }

        public ECMServicesAPI.GTISLevel GetConnectionGTISLevel(int connectionId)
        {
            return (connectionId == _connectionId) ? GTISLevel : ECMServicesAPI.GTISLevel.Unknown;
        }

        public event Action<ECMServicesAPI.IConnection> OnNewConnectionEstablished;

        /// <summary>
        /// Removing this connection disconnects it (forced).
        /// </summary>
        public void Remove(int connectionId)
        {
            if (connectionId == _connectionId)
            {
                Disconnect(true);
            }
        }

        private void HandleConnectionEstablished(ECMServicesAPI.IConnection o)
        {
            OnNewConnectionEstablished?.Invoke(o);
        }
    }
}
