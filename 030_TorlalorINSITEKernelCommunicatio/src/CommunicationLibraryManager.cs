using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.CommunicationServices.CommunicationImplementors;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    /// <summary>
    /// Holds one communication library for each protocol and looks the right one up by protocol or
    /// by connection type.
    /// </summary>
    internal class CommunicationLibraryManager
    {
        /// <summary>
        /// The single instance, created when the type is first used, since the constructor is
        /// private.
        /// </summary>
        private static readonly CommunicationLibraryManager _manager = new CommunicationLibraryManager();

        //Singleton property
        public static CommunicationLibraryManager Manager
        {
            get { return _manager; }
        }

        /// <summary>
        /// Holds at most one implementor for each protocol, because dictionary keys are unique.
        /// </summary>
        private readonly Dictionary<Protocol, CommunicationImplementor> _communicationLibraries = new Dictionary<Protocol, CommunicationImplementor>();

        private Connector _connector;

        /// <summary>
        /// Private so that no instance can be made outside this class.
        /// </summary>
        private CommunicationLibraryManager()
        {
            // The Nemesis server serves the simulator and the J1939 datalink of a physical connection.
            var nemesisServer = new NemesisCommunicationImplementor();
            _communicationLibraries.Add(Protocol.Simulator, nemesisServer);
            _communicationLibraries.Add(Protocol.J1939, nemesisServer);
            _communicationLibraries.Add(Protocol.Image, new ImageCommunicationImplementor());
        }

        public Connector Connector
        {
            // The getter is internal while the setter is public, so code outside the assembly can
            // assign the connector but not read it back.
            internal get { return _connector; }
            set { _connector = value; }
        }

        public IConnectionConfiguration GetConnectionConfiguration(int connectionId)
        {
            Connection connection = (null == _connector) ? null : _connector.GetConnection(connectionId);
            return (null == connection) ? null : connection.ConnectionConfiguration;
        }


        /// <summary>
        /// Looks up the implementor for a connection type rather than a protocol; throws when
        /// there is none for the type.
        /// </summary>
        public CommunicationImplementor GetCommunicationLibrary(ConnectionType connectionType)
        {
            CommunicationImplementor library = GetCommunicationLibrary(GetProtocol(connectionType));
            if (null == library)
                throw new ECMServicesException(ECMServicesErrorCodes.InvalidConnectionType, string.Format(ResourceStrings.NoCommunicationLibrary, connectionType));
            return library;
        }

        /// <summary>
        /// The implementor for the protocol, or null when there is none.
        /// </summary>
        public CommunicationImplementor GetCommunicationLibrary(Protocol protocol)
        {
            CommunicationImplementor library;
            return _communicationLibraries.TryGetValue(protocol, out library) ? library : null;
        }

        /// <summary>
        /// The protocol a connection type talks: a simulator or an image connection has its own;
        /// a physical connection talks J1939.
        /// </summary>
        internal Protocol GetProtocol(ConnectionType connectionType)
        {
            switch (connectionType)
            {
                case ConnectionType.Simulator:
                    return Protocol.Simulator;
                case ConnectionType.Image:
                    return Protocol.Image;
                default:
                    return Protocol.J1939;
            }
        }
    }
}
