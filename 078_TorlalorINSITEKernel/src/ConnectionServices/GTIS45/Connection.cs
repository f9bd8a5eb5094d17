using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.ConnectionServices.GTIS45
{
    /// <summary>
    /// A connection of the GTIS 4.5 kernel to the ECUs on a datalink, a simulated ECM or an ECM
    /// image. All three go through the connector, which picks the protocol for the configuration's
    /// connection type.
    /// </summary>
    public class Connection : Torlalor.INSITE.Kernel.ConnectionServices.Connection
    {
        private ConnectionType _connectionType;

        internal Connection(int connectionId, ConnectionType connectionType)
            : base(connectionId)
        {
            _connectionType = connectionType;
        }

        public override ConnectionType ConnectionType
        {
            get { return _connectionType; }
        }

        /// <summary>
        /// The data services of this connection, set by the kernel; null until then.
        /// </summary>
        public IDataServices DataServices { get; set; }

        public override string FirmwareVersion
        {
            get { return _connector.GetFirmwareVersion(_connectionId); }
        }

        /// <summary>
        /// Connects with the configuration alone; the connector finds the ECUs.
        /// </summary>
        public override IConnection Connect(IConnectionConfiguration connectionConfiguration)
        {
            return Connected(connectionConfiguration, delegate { _connector.Connect(connectionConfiguration, _connectionId); });
        }

        public override IConnection ConnectSystem(ISystem system, IConnectionConfiguration connectionConfiguration)
        {
            return Connected(connectionConfiguration, delegate { _connector.ConnectSystem(_connectionId, connectionConfiguration, system); });
        }

        public override IConnection ConnectSystems(ISystems systems, IConnectionConfiguration connectionConfiguration)
        {
            return Connected(connectionConfiguration, delegate
            {
                foreach (ISystem system in systems)
                {
                    _connector.ConnectSystem(_connectionId, connectionConfiguration, system);
                }
            });
        }

        public override void SuspendCommunication(int ecuId)
        {
            _connector.SuspendCommunication(_connectionId);
            FireConnectionStatusChanged(ConnectionStatus.ConnectionSuspended);
        }

        /// <summary>
        /// The connector's suspend returns when communication is suspended.
        /// </summary>
        public override void SuspendCommunicationSynchronously(int ecuId)
        {
            SuspendCommunication(ecuId);
        }

        public override void ResumeCommunication(int ecuId)
        {
            _connector.ResumeCommunication(_connectionId);
            FireConnectionStatusChanged(ConnectionStatus.ConnectionResumed);
        }

        /// <summary>
        /// Runs the connector's connect, then builds the systems from what it reports and prepares
        /// the ECUs; a module it loses later is reported (OnModuleLost). A failure is logged and
        /// passed on; the connection then stays unconnected.
        /// </summary>
        private IConnection Connected(IConnectionConfiguration connectionConfiguration, global::System.Action connect)
        {
            lock (_lock)
            {
                _connectionConfiguration = connectionConfiguration;
                try
                {
                    connect();
                    BuildSystem();
                    PrepareConnection();
                }
                catch (global::System.Exception ex)
                {
                    Logger.Log(MessageType.Error, "Connection " + _connectionId + " (" + _connectionType + "): connect failed: " + ex.Message);
                    _systems = null;
                    throw;
                }
                _isConnected = true;
                _connector.ModuleLost += OnModuleLost;
            }
            FireConnectionStatusChanged(ConnectionStatus.ConnectionEstablished);
            return this;
        }
    }
}
