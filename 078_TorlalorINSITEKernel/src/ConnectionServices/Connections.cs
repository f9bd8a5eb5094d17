using System.Collections.Generic;

using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes.Exceptions;
using ECM2IDHandbook = Torlalor.INSITE.Kernel.ECMServicesCommonTypes.ECM2IDHandbook;
using Torlalor.INSITE.Kernel.CommunicationServices;
using MessageType = Torlalor.INSITE.MessageLogger.MessageType;
using Torlalor.INSITE.Kernel.MetadataServices;

namespace Torlalor.INSITE.Kernel.ConnectionServices
{
    /// <summary>
    /// Derives from List, so the inherited List members can also change the contents alongside the
    /// id-based methods here.
    /// </summary>
    public class Connections : List<ECMServicesAPI.IConnection>, ECMServicesAPI.IConnections
    {
        private IConnector _connector;
        private List<int> _idList;

        public Connections(IConnector connector, ECMServicesAPI.IMetadataServices metadataServices, ISystemInformationProvider systemInfoProvider)
        {
        }

        public ECMServicesAPI.IConnection Add(ECMServicesAPI.ConnectionType connectionType, bool isVisibleConnection)
        {
            return null;
        }

        public ECMServicesAPI.IConnection AddConnectionForSystem(ECMServicesAPI.ISystem detectedSystem)
        {
            return null;
        }

        public ECMServicesAPI.ISystems Detect(ECMServicesAPI.IPhysicalConnectionConfiguration connectionConfiguration)
        {
            return null;
        }

        /// <summary>
        /// Declaring Count here hides List.Count. A caller holding this object as a List reference
        /// reads the base property instead.
        /// </summary>
        public int Count { get; }

        public ECMServicesAPI.IConnection Get(int connectionId)
        {
            return null;
        }

        /// <summary>
        /// Takes a connection id, not a list index. For removal by position, the inherited RemoveAt
        /// is the method that applies.
        /// </summary>
        public void Remove(int connectionId)
        {
        }

        public int ActiveConnectionId
        {
            get { return 0; }
        }
    }
}
