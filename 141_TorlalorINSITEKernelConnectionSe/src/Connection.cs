/*
 * Abstract base for one link to vehicle systems. It holds the link's id, configuration, connected
 * flag and the systems found on it, while subclasses implement connecting, suspending
 * communication and reading firmware. One static IConnector, set by Connections, serves every
 * instance for opening sessions and dropping links. Status changes all go through
 * FireConnectionStatusChanged, which the IsConnected setter, Reinitialize and Remove use to notify
 * listeners. Disconnect runs the registered disconnect callbacks before it marks the link closed
 * and asks the connector to drop it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45;
using Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45;
using Torlalor.INSITE.MessageLogger;
using Torlalor.JALNOTEC.Kernel.ICLServices.Communication;

namespace Torlalor.INSITE.Kernel.ConnectionServicesPreGTIS45
{
    /// <summary>
    /// ComSourceInterfaces names IConnectionEvents as the interface through which this class's
    /// events are exposed to COM clients.
    /// </summary>
    [ComSourceInterfaces(typeof(IConnectionEvents))]
    public abstract class Connection : IConnection, ISystemConnector
    {
        #region Fields


        /// <summary>
        /// Static, so every connection draws cookies from one counter and no two callbacks get the
        /// same cookie; the first cookie handed out is 1.
        /// </summary>
        protected static int _nextCookie = 0;
        /// <summary>
        /// Shared by every instance; Connections assigns it in its constructor, and Disconnect and
        /// PrepareConnection call through it.
        /// </summary>
        protected static IConnector _connector = null;

        protected int _connectionId = -1;
        protected IConnectionConfiguration _connectionConfiguration = null;
        protected bool _isConnected = false;
        protected string _name = null;
        protected ISystems _systems = null;
        /// <summary>
        /// Created lazily by the first RegisterDisconnectCallback; null means no callback was ever
        /// registered on this connection.
        /// </summary>
        protected Dictionary<int, IDisconnectCallback> _disconnectCallbacks = null;


        #endregion

        #region Referenced .Net

        protected Connection(int connectionId)
        {
            _connectionId = connectionId;
        }

        #endregion


        #region Events

        public event EventHandler<ConnectionStatusEventArgs> ConnectionStatusChanged;
        public event ConnectionStatusChangedDelegate OnConnectionStatusChanged;

        #endregion


        #region Properties

        public abstract ConnectionType ConnectionType { get; }


        public IConnectionConfiguration ConnectionConfiguration { get { return _connectionConfiguration; } }

        public int ConnectionId { get { return _connectionId; } }

        /// <summary>
        /// Events fire only on a real change: false to true raises Open, true to false raises
        /// Closed, and setting the same value again raises nothing.
        /// </summary>
        public bool IsConnected { get { return _isConnected; } protected set { if (value != _isConnected) { _isConnected = value; if (value) FireConnectionStatusChanged(ConnectionStatus.Open); else FireConnectionStatusChanged(ConnectionStatus.Closed); } } }

        public string Name { get { return _name; } set { _name = value; } }
        public static IConnector Connector { get { return _connector; } set { _connector = value; } }

        public ISystems Systems { get { return _systems; } protected set { _systems = value; } }

        #endregion


        #region Methods

        public int RegisterDisconnectCallback(IDisconnectCallback callback)
        {
            if (_disconnectCallbacks == null) _disconnectCallbacks = new Dictionary<int, IDisconnectCallback>();
            // Pre-increment makes the stored key and the returned cookie equal; for example, with
            // _nextCookie at 4 the callback is stored under 5 and 5 is returned.
            _disconnectCallbacks.Add(++_nextCookie, callback);
            return _nextCookie;
        }

        public void UnregisterDisconnectCallback(int cookie)
        {
            // An unknown cookie, or no dictionary at all, is ignored without error.
            if (_disconnectCallbacks != null) _disconnectCallbacks.Remove(cookie);
        }

        #endregion


        #region Abstraction

        public abstract void ResumeCommunication(int ecuId);

        public abstract void SuspendCommunication(int ecuId);

        public abstract void SuspendCommunicationSynchronously(int ecuId);

        public virtual bool CanDisconnect { get { return true; } }


        /// <summary>
        /// Callbacks run first, while IsConnected is still true; then the Closed event fires, and
        /// only after that is the connector asked to drop the link, which is skipped when no
        /// connector is set or it is an offline connector.
        /// </summary>
        public virtual void Disconnect(bool forceDisconnect, Boolean fireEvent = true)
        {
            if (_disconnectCallbacks != null)
            {
                foreach (IDisconnectCallback callback in _disconnectCallbacks.Values)
                {
                    callback.BeforeDisonnect();
                }
            }
            IsConnected = false;
            if ((_connector != null)&& (!_connector.IsOfflineConnector))
            {
                _connector.DisconnectConnection(_connectionId, forceDisconnect);
            }
        }

        public virtual void Reinitialize()
        {
            FireConnectionStatusChanged(ConnectionStatus.Reinitialized);
        }

        public abstract string FirmwareVersion { get; }

        public abstract void ConnectSystem(object ModuleAddressesInSystem);

        public abstract IConnection ConnectSystem(ISystem system, IConnectionConfiguration connectionConfiguration);

        public abstract IConnection ConnectSystems(ISystems systems, IConnectionConfiguration connectionConfiguration);

        public abstract IConnection Connect(IConnectionConfiguration connectionConfiguration);


        protected virtual void BuildSystem() { }

        /// <summary>
        /// Opens a session with each Torlalor ECU of the connection's systems, so the connector
        /// keeps the modules in use.
        /// </summary>
        protected virtual void PrepareConnection()
        {
            // A null _systems is walked as an empty collection, so nothing is opened; when there
            // are ECUs, _connector must already be set.
            foreach (ISystem system in _systems ?? new Systems())
            {
                foreach (ITorlalorECU ecu in system.TorlalorECUs)
                {
                    _connector.OpenSession(_connectionId, ecu.SourceAddress, null);
                }
            }
        }

        #endregion

        #region Support

        /// <summary>
        /// Raises the .NET event first and then the delegate event, each only when it has
        /// subscribers; both receive the same id and status.
        /// </summary>
        protected void FireConnectionStatusChanged(ConnectionStatus status)
        {
            if (ConnectionStatusChanged != null) ConnectionStatusChanged(this, new ConnectionStatusEventArgs(_connectionId, status));
            if (OnConnectionStatusChanged != null) OnConnectionStatusChanged(_connectionId, status);
        }

        #endregion

        public GTISLevel GTISLevel { get { return GetConnectionGTISLevel(_connectionId); } }

        /// <summary>
        /// The level of the primary ECU of the connection's first system; Unknown before a system
        /// is connected.
        /// </summary>
        public GTISLevel GetConnectionGTISLevel(int connectionId)
        {
            // Only the first system counts, and the result depends on this instance's systems, not
            // on the connectionId argument.
            ISystem system = (_systems != null && _systems.Count > 0) ? _systems[0] : null;
            IECU primaryECU = system == null ? null : system.GetECU(system.PrimaryECUId);
            return primaryECU == null ? GTISLevel.Unknown : primaryECU.GTISLevel;
        }

        public event Action<IConnection> OnNewConnectionEstablished;

        /// <summary>
        /// Reports the connection as terminated; Connections.Remove calls this just before dropping
        /// the connection from its list.
        /// </summary>
        public void Remove(int connectionId)
        {
              FireConnectionStatusChanged(ConnectionStatus.ConnectionTerminated);
        }
    }
}
