using System;
using ECMSERVICESAPILib;
using ECMServicesAdapter.ConnectionServicesAdapters;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.CNL.Instruments;

namespace Torlalor.JALNOTEC.CNL.Communications
{
    /// <summary>
    /// Whether the console is connected to a device.
    /// </summary>
    public enum ConsoleDevice
    {
        /// <summary>
        /// No device.
        /// </summary>
        Disconnected = 0,

        /// <summary>
        /// A device is connected.
        /// </summary>
        Connected = 1
    }

    /// <summary>
    /// What happened to a connection.
    /// </summary>
    public enum ConnectionEventType
    {
        /// <summary>
        /// The connection was made (again).
        /// </summary>
        Connected,

        /// <summary>
        /// The connection ended or lost its ECU.
        /// </summary>
        Disconnected
    }

    /// <summary>
    /// The arguments of a connection change.
    /// </summary>
    public class ConnectionChangedEventArgs : EventArgs
    {
        public ConnectionChangedEventArgs(ConnectionEventType eventType)
        {
            EventType = eventType;
        }

        /// <summary>
        /// What happened.
        /// </summary>
        public ConnectionEventType EventType { get; private set; }
    }

    /// <summary>
    /// A connection that tells when it is made or lost.
    /// </summary>
    public interface IConnectNotifier
    {
        event EventHandler<ConnectionChangedEventArgs> ConnectionChanged;
    }

    /// <summary>
    /// A delegate of a connection: the target it talks to.
    /// </summary>
    public interface IDelegate
    {
        object Target { get; }
    }

    /// <summary>
    /// A feature's connection over the kernel: the kernel's first open connection, its type, a
    /// data service for its primary ECU (made on first use), and whether the feature communicates
    /// on it. It is the connection the instruments' Core reads through, and it tells when the
    /// kernel's connection is made or lost.
    /// </summary>
    public class KernelConnection : IConnectNotifier, IDelegate
    {
        private static int productId;

        private readonly IECMServices kernel;
        private readonly IConnection connection;
        private IECUDataService dataService;

        public KernelConnection(object kernel)
        {
            this.kernel = kernel as IECMServices;
            for (int i = 0; this.kernel != null && i < this.kernel.Connections.Count && connection == null; i++)
            {
                if (this.kernel.Connections[i].IsConnected)
                {
                    connection = this.kernel.Connections[i];
                }
            }
            if (connection != null)
            {
                connection.ConnectionStatusChanged += OnConnectionStatusChanged;
                IECU ecu = connection.Systems[0].GetECU(connection.Systems[0].PrimaryECUId);
                int id;
                productId = ecu != null && int.TryParse(ecu.ProductId, out id) ? id : 0;
            }
            Core.Instance.Connection = this;
        }

        public event EventHandler<ConnectionChangedEventArgs> ConnectionChanged;

        /// <summary>
        /// The product id of the ECU of the last connection made (0 before one, or when it is not a
        /// number).
        /// </summary>
        public static int GetProductId()
        {
            return productId;
        }

        /// <summary>
        /// The connection's type (CT_NoConnection without one).
        /// </summary>
        public ConnectionTypesEnum ConnectionType
        {
            get { return connection == null ? ConnectionTypesEnum.CT_NoConnection : new ConnectionAdapter(connection).type; }
        }

        /// <summary>
        /// The delegate that reports the target: this connection.
        /// </summary>
        public object Delegate
        {
            get { return this; }
        }

        /// <summary>
        /// The kernel's connection the feature talks to (null without one).
        /// </summary>
        public object Target
        {
            get { return connection; }
        }

        /// <summary>
        /// The target communication starts on by default: the kernel's connection.
        /// </summary>
        public object DefaultTarget
        {
            get { return connection; }
        }

        /// <summary>
        /// Whether the feature communicates on the connection.
        /// </summary>
        public bool IsCommunicating { get; private set; }

        public void SetCommunicating(bool communicating)
        {
            IsCommunicating = communicating;
        }

        /// <summary>
        /// The data service for the connection's primary ECU; null while it is not connected.
        /// </summary>
        public IECUDataService DataService
        {
            get
            {
                if (dataService == null && connection != null && connection.IsConnected)
                {
                    dataService = kernel.GetDataServices(connection.ConnectionId).AddECUDataService(connection.ConnectionId);
                    dataService.ECUId = connection.Systems[0].PrimaryECUId;
                }
                return dataService;
            }
        }

        /// <summary>
        /// The feature lets go of the connection: its data service goes back to the kernel; the
        /// kernel's connection stays open.
        /// </summary>
        public void Disconnect()
        {
            if (dataService != null)
            {
                kernel.GetDataServices(connection.ConnectionId).Remove(dataService.Id);
                dataService = null;
            }
            IsCommunicating = false;
        }

        private void OnConnectionStatusChanged(object sender, ConnectionStatusEventArgs e)
        {
            EventHandler<ConnectionChangedEventArgs> handler = ConnectionChanged;
            if (handler == null)
            {
                return;
            }
            if (e.Status == ConnectionStatus.ConnectionEstablished || e.Status == ConnectionStatus.ConnectionReestablished)
            {
                handler(this, new ConnectionChangedEventArgs(ConnectionEventType.Connected));
            }
            else if (e.Status == ConnectionStatus.ConnectionTerminated || e.Status == ConnectionStatus.ConnectionToECULost
                || e.Status == ConnectionStatus.ConnectionToDatalinkLost)
            {
                handler(this, new ConnectionChangedEventArgs(ConnectionEventType.Disconnected));
            }
        }
    }
}
