/*
 * Keeps the open connections in a dictionary keyed by the id each caller chooses, guarded by one
 * lock, and forwards each per-connection call to the Connection stored there. Open checks the id,
 * runs the connect step outside the lock and stores the connection only afterwards, disposing it
 * when the check or the connect step throws; Disconnect removes the entry first, then disconnects
 * and disposes. The forwarding members go through RequireConnection, so an unknown id throws
 * ECMServicesException with ConnectionNotActive. Detection uses no stored connection: it borrows
 * the communication library for the configuration's type, connects under a fixed id and
 * disconnects again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    /// <summary>
    /// Opens, keeps and closes the connections, each under the id its caller chose, and hands out
    /// their reader, writer and operator.
    /// </summary>
    internal class Connector : IConnector
    {
        /// <summary>
        /// The id a detection connects under while it looks for the modules.
        /// </summary>
        private const int DetectionConnectionId = -1;

        /// <summary>
        /// Only this map is locked; calls on a Connection run outside the lock, so one module's
        /// slow answer does not hold up lookups of other ids.
        /// </summary>
        private readonly Dictionary<int, Connection> _connections = new Dictionary<int, Connection>();

        private readonly object _syncObject = new object();

        /// <summary>
        /// The open connection with the id, or null.
        /// </summary>
        internal Connection GetConnection(int connectionId)
        {
            lock (_syncObject)
            {
                Connection connection;
                // Returns null for an unknown id rather than throwing; CommunicationClient.Open
                // and ReportModuleLost rely on that null.
                return _connections.TryGetValue(connectionId, out connection) ? connection : null;
            }
        }

        /// <summary>
        /// Carries the connection id and the source address of the module that stopped answering.
        /// </summary>
        public event Action<int, int> ModuleLost;

        /// <summary>
        /// A communication library reports that the module at the source address no longer
        /// answers on the connection.
        /// </summary>
        internal void ReportModuleLost(int connectionId, int sourceAddress)
        {
            // A loss reported for an id no longer in the map, such as one already disconnected, is
            // dropped.
            if (null != GetConnection(connectionId))
                ModuleLost?.Invoke(connectionId, sourceAddress);
        }

        public IList<int> Detect(IConnectionConfiguration detectionConfiguration)
        {
            // Only the source addresses of the modules found are kept.
            return DetectSystem(detectionConfiguration).Select(ecuProperties => ecuProperties.SourceAddress).ToList();
        }

        public IECUProperties IdentifyDevice(IConnectionConfiguration detectionConfig, int ecuAddress)
        {
            return DetectSystem(detectionConfig).GetECUPropertiesBySourceAddress(ecuAddress);
        }

        public void Connect(IConnectionConfiguration connectionConfiguration, int connectionId)
        {
            // The plain connect passes no system.
            Open(new Connection(connectionId, connectionConfiguration, null), connection => connection.Connect());
        }

        /// <summary>
        /// Opens a connection with no configuration and readies it for each of the modules.
        /// </summary>
        public void Connect(IList<int> sourceAddresses, int connectionId)
        {
            // The connection is stored only after every address is prepared; an address that
            // throws gets the whole connection disposed by Open.
            Open(new Connection(connectionId, new NullConnectionConfiguration(), null), connection =>
            {
                foreach (int sourceAddress in sourceAddresses)
                {
                    connection.PrepareConnection(sourceAddress);
                }
            });
        }

        public void ConnectSystem(int connectionId, IConnectionConfiguration configuration, ISystem system)
        {
            Open(new Connection(connectionId, configuration, system), connection => connection.Connect());
        }

        public void OpenBroadcastChannel(int connectionId)
        {
            RequireConnection(connectionId).OpenBroadcastChannel();
        }

        public void StartBroadcastMonitoring(int connectionId, List<string> parametersForMonitoring, ParameterValueReceived valueReceivedCallback)
        {
            RequireConnection(connectionId).StartBroadcastMonitoring(parametersForMonitoring, valueReceivedCallback);
        }

        public void StopBroadcastMonitoring(int connectionId)
        {
            RequireConnection(connectionId).StopBroadcastMonitoring();
        }

        public void PrepareConnection(int connectionId, int sourceAddress)
        {
            RequireConnection(connectionId).PrepareConnection(sourceAddress);
        }

        /// <summary>
        /// Disconnects the connection and forgets it.
        /// </summary>
        public void Disconnect(int connectionId)
        {
            // Looking it up first makes an unknown id throw before anything changes.
            Connection connection = RequireConnection(connectionId);
            lock (_syncObject)
            {
                // Removing before disconnecting frees the id at once, drops module losses reported
                // during the disconnect, and leaves the entry gone even when Disconnect throws.
                _connections.Remove(connectionId);
            }
            try
            {
                connection.Disconnect();
            }
            finally
            {
                // Disposes even when Disconnect throws; that exception still reaches the caller.
                connection.Dispose();
            }
        }

        public void OpenSession(int connectionId, int sourceAddress, ISessionInfo sessionInfo)
        {
            RequireConnection(connectionId).OpenSession(sourceAddress, sessionInfo);
        }

        public string GetFirmwareVersion(int connectionId)
        {
            return RequireConnection(connectionId).GetFirmwareVersion();
        }

        public void SuspendCommunication(int connectionId)
        {
            RequireConnection(connectionId).SuspendCommunication();
        }

        public void ResumeCommunication(int connectionId)
        {
            RequireConnection(connectionId).ResumeCommunication();
        }

        public ISystemProperties GetConnectionProperties(int connectionId)
        {
            return RequireConnection(connectionId).SystemProperties;
        }

        public void SetConnectionProperties(int connectionId, ISystemProperties connectionProperties)
        {
            RequireConnection(connectionId).SystemProperties = connectionProperties;
        }

        public ConnectionType GetConnectionType(int connectionId)
        {
            return RequireConnection(connectionId).ConnectionType;
        }

        public void PingECU(int connectionId, int ecuAddress)
        {
            RequireConnection(connectionId).PingECU(ecuAddress);
        }

        public IReader GetReader(int connectionId)
        {
            return RequireConnection(connectionId).Reader;
        }

        public IWriter GetWriter(int connectionId)
        {
            return RequireConnection(connectionId).Writer;
        }

        public IOperator GetOperator(int connectionId)
        {
            return RequireConnection(connectionId).Operator;
        }

        public void RemoveModules(IList<int> sourceAddresses, int connectionId)
        {
            RequireConnection(connectionId).RemoveModules(sourceAddresses, connectionId);
        }

        /// <summary>
        /// Connects the new connection and keeps it; one that fails to connect is let go, and an id
        /// already open is refused.
        /// </summary>
        private void Open(Connection connection, Action<Connection> connect)
        {
            try
            {
                // An id already in the map throws ConnectionIsActive; the catch below then
                // disposes the new connection, never the one already open.
                if (null != GetConnection(connection.Id))
                    throw new ECMServicesException(ECMServicesErrorCodes.ConnectionIsActive, string.Format(ResourceStrings.ConnectionAlreadyOpen, connection.Id));
                connect(connection);
            }
            catch
            {
                // A connection that failed to connect is disposed and never stored; the original
                // exception is rethrown unchanged.
                connection.Dispose();
                throw;
            }
            lock (_syncObject)
            {
                // Reached only after connect returned, so the map holds only connections that
                // connected.
                _connections[connection.Id] = connection;
            }
        }

        private Connection RequireConnection(int connectionId)
        {
            Connection connection = GetConnection(connectionId);
            if (null == connection)
                throw new ECMServicesException(ECMServicesErrorCodes.ConnectionNotActive, string.Format(ResourceStrings.ConnectionNotOpen, connectionId));
            return connection;
        }

        /// <summary>
        /// The modules found with the configuration: the library connects under the detection id
        /// and is disconnected again.
        /// </summary>
        private ISystemProperties DetectSystem(IConnectionConfiguration detectionConfiguration)
        {
            // The library for the configuration's connection type is used directly, with no
            // Connection object and no map entry.
            CommunicationImplementor library = CommunicationLibraryManager.Manager.GetCommunicationLibrary(detectionConfiguration.ConnectionType);
            try
            {
                return library.Connect(DetectionConnectionId, detectionConfiguration);
            }
            finally
            {
                // Disconnects under the detection id whether Connect returned the modules or
                // threw, so a detection leaves no link open.
                library.Disconnect(DetectionConnectionId);
            }
        }
    }
}
