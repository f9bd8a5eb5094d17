using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.SecurityLibrary;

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
            get { return null; }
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
            var imc = new IMCWrapper();
        }

        public Connector Connector
        {
            // The getter is internal while the setter is public, so code outside the assembly can
            // assign the connector but not read it back.
            internal get { return null; }
            set { }
        }

        public IConnectionConfiguration GetConnectionConfiguration(int connectionId)
        {
            return null;
        }


        /// <summary>
        /// Looks up the implementor for a connection type rather than a protocol.
        /// </summary>
        public CommunicationImplementor GetCommunicationLibrary(ConnectionType connectionType)
        {
            return null;
        }

        public CommunicationImplementor GetCommunicationLibrary(Protocol protocol)
        {
            return null;
        }
    }
}
