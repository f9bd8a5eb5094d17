using System;

using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    /// <summary>
    /// A request processor's link to one module: the connection, source address and protocol it
    /// is open for, and the communication implementor of that connection's type.
    /// </summary>
    internal class CommunicationClient
    {
        private int _ConnectionId = -1;
        private int _SourceAddress = -1;
        private Protocol _Protocol;
        private CommunicationImplementor _Implementor;

        /// <summary>
        /// For a link lost from the module's side; the implementors of this build report such a
        /// loss to the connector (Connector.ModuleLost), so it is not raised.
        /// </summary>
        public event Action<object> Disconnected;

        public bool IsConnected
        {
            get { return null != _Implementor; }
        }

        public int ConnectionId
        {
            get { return _ConnectionId; }
        }

        public int SourceAddress
        {
            get { return _SourceAddress; }
        }

        public Protocol Protocol
        {
            get { return _Protocol; }
        }

        public CommunicationImplementor Implementor
        {
            get { return _Implementor; }
        }

        /// <summary>
        /// Opens the link for the module at sourceAddress on an open connection; throws
        /// InvalidOperationException when the connection is not open.
        /// </summary>
        public void Open(int connectionId, int sourceAddress, Protocol protocol)
        {
            Connector connector = CommunicationLibraryManager.Manager.Connector;
            Connection connection = (null == connector) ? null : connector.GetConnection(connectionId);
            if (null == connection)
                throw new InvalidOperationException(string.Format(ResourceStrings.ConnectionNotOpen, connectionId));

            CommunicationImplementor implementor = CommunicationLibraryManager.Manager.GetCommunicationLibrary(connection.ConnectionType);
            implementor.PrepareConnection(connectionId, sourceAddress);

            _ConnectionId = connectionId;
            _SourceAddress = sourceAddress;
            _Protocol = protocol;
            _Implementor = implementor;
        }

        /// <summary>
        /// Closes the link; connected is false when it is known to be lost already. The
        /// implementors keep no link of their own to close.
        /// </summary>
        public void Close(bool connected)
        {
            _ConnectionId = -1;
            _SourceAddress = -1;
            _Implementor = null;
        }
    }
}
