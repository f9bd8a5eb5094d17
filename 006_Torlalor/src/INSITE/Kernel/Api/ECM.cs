using System.Globalization;
using ECMSERVICESAPILib;
using ECMServicesAdapter.ConnectionServicesAdapters;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.Api
{
    /// <summary>
    /// The feature's ECM: the kernel's connection to it, as the legacy connection adapter sees it
    /// (its type, its communication), and the kernel's managed objects on that connection.
    /// </summary>
    public class ECM : IConnectionManager
    {
        /// <summary>
        /// The arguments that name the kernel services (GetManagedObject).
        /// </summary>
        public const string KERNEL_SERVICES_ARGS = "KernelServices";

        private readonly IECMServices kernel;
        private readonly IConnection connection;
        private readonly ConnectionAdapter adapter;
        private readonly int ecuId;

        public ECM(IECMServices kernel, int connectionId, int ecuId)
        {
            this.kernel = kernel;
            this.connection = kernel.Connections.Get(connectionId);
            this.adapter = new ConnectionAdapter(connection);
            this.ecuId = ecuId;
        }

        /// <summary>
        /// The type of the connection to the ECM.
        /// </summary>
        public ConnectionTypesEnum ConnectionType
        {
            get { return (ConnectionTypesEnum)GetConnectedConnectionType(); }
        }

        public bool IsConnected
        {
            get { return connection.IsConnected; }
        }

        /// <summary>
        /// The connection's type (a ConnectionTypesEnum value); CT_NoConnection when it is not connected.
        /// </summary>
        public int GetConnectedConnectionType()
        {
            return (int)(connection.IsConnected ? adapter.type : ConnectionTypesEnum.CT_NoConnection);
        }

        /// <summary>
        /// The datalink the connection was made on (its configuration's connection string).
        /// </summary>
        public string GetCurrentDatalinkType()
        {
            return connection.ConnectionConfiguration == null ? null : connection.ConnectionConfiguration.ConnectionString;
        }

        /// <summary>
        /// Closes and opens the communication with the ECM again, as after a reset.
        /// </summary>
        public void ToggleDirectConnection()
        {
            adapter.CloseCLIPSession();
            adapter.ReconnectToPreviousSession(null, ecuId.ToString(CultureInfo.InvariantCulture));
        }

        public bool TryConnect()
        {
            if (!connection.IsConnected)
            {
                ((ISystemConnector)connection).Connect(connection.ConnectionConfiguration);
            }
            return connection.IsConnected;
        }

        public object GetManagedObject(int classId)
        {
            return kernel.GetManagedObject(classId);
        }

        public object GetManagedObject(string args, string name)
        {
            return kernel.GetManagedObject(args, name);
        }
    }
}
