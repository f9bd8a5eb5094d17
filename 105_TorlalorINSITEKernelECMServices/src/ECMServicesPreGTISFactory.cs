using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using PreGTIS45Communication = Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;
using PreGTIS45Connections = Torlalor.INSITE.Kernel.ConnectionServicesPreGTIS45;

namespace Torlalor.INSITE.Kernel.ECMServices
{
    /// <summary>
    /// Creates the kernel for pre-GTIS ECUs, initialized with the same paths as ECMServices.
    /// </summary>
    internal static class ECMServicesPreGTISFactory
    {
        public static IECMServices CreateECMServicesInstance(string metadataDatabasePath, string xmlResourcesFolderPath, string datapack_xmlResourcesFolderPath,
            string iclDatafilesFolderPath, string configfilePath, string fnpDatabasePath, string dynamicEnumXmlPath)
        {
            IECMServices ecmServices = new ECMServicesPreGTIS();
            ecmServices.Initialize(metadataDatabasePath, xmlResourcesFolderPath, datapack_xmlResourcesFolderPath, iclDatafilesFolderPath, configfilePath, fnpDatabasePath, dynamicEnumXmlPath);
            return ecmServices;
        }
    }

    /// <summary>
    /// The kernel for pre-GTIS ECUs: the ICL module access (EcuModuleAccess) on the ICL data files,
    /// and the pre-GTIS4.5 communication and connection services. The services its parts do not
    /// provide are null.
    /// </summary>
    internal class ECMServicesPreGTIS : IECMServices
    {
        private PreGTIS45Communication.CommunicationServices m_CommunicationServices;
        private PreGTIS45Connections.Connections m_Connections;

        public void Initialize(string metadataDatabasePath, string xmlResourcesFolderPath, string datapack_xmlResourcesFolderPath,
            string iclDatafilesFolderPath, string configfilePath, string fnpDatabasePath, string dynamicEnumXmlPath)
        {
            if (!string.IsNullOrEmpty(iclDatafilesFolderPath))
            {
                EcuModuleAccess.EcuServices.Instance.Initialize(iclDatafilesFolderPath);
            }
            m_CommunicationServices = new PreGTIS45Communication.CommunicationServices();
            m_Connections = new PreGTIS45Connections.Connections(m_CommunicationServices.Connector, null, null);
        }

        public IConnections Connections
        {
            get { return m_Connections; }
        }

        public object CommunicationServices
        {
            get { return m_CommunicationServices; }
        }

        public IConnections GetConnections(int connectionId)
        {
            return m_Connections;
        }

        public IMetadataServices MetadataServices { get { return null; } }

        public IDataServices DataServices { get { return null; } }

        public IMonitorServices MonitorServices { get { return null; } }

        public IImageServices ImageServices { get { return null; } }

        public ISystemConnector SystemConnector { get { return null; } }

        public INetworkServices NetworkServices { get { return null; } }

        /// <summary>The image reader; the images it opens are read as pre-GTIS4.5 images.</summary>
        public object ImageReader { get { return INSITEImageReader.INSITEImageReader.ImageReader; } }

        public IMetadataPathsProvider MetadataPathsProvider { get { return null; } }

        public IMetadataServices GTIS45MetadataServices { get { return null; } }

        public IECMServices PreGTISECMServices { get { return this; } }

        public ISimulatorServices SimulatorServices { get { return null; } }

        public IDataServices GetDataServices(int connectionId) { return null; }

        public IParameterDefinitions GetParameterDefinitions(int connectionId) { return null; }

        public IUnitDefinitions GetUnitDefinitions(int connectionId) { return null; }

        public IUsageDefinitions GetUsageDefinitions(int connectionId) { return null; }

        public IFeatureDefinitions GetFeatureDefinitions(int connectionId) { return null; }

        public IEnumerations GetEnumerations(int connectionId) { return null; }
    }
}
