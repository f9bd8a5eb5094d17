/*
 * Builds and wires the service kernel used for pre-GTIS ECUs. The factory creates an
 * ECMServicesPreGTIS and runs Initialize with the paths it was given. Initialize sets up the ICL
 * module access and the metadata services only when their paths are given, then creates the
 * communication, connections, data, monitor and image services in dependency order, handing each
 * the metadata services or null. Afterwards the properties and connection-indexed getters return
 * these single instances whatever connection ID is asked for. The members for services this kernel
 * has no part for return null.
 */
using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using PreGTIS45Communication = Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;
using PreGTIS45Connections = Torlalor.INSITE.Kernel.ConnectionServicesPreGTIS45;
using PreGTIS45Metadata = Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45;
using PreGTIS45Data = Torlalor.INSITE.Kernel.DataServicesPreGTIS45;
using PreGTIS45Monitor = Torlalor.INSITE.Kernel.MonitorServicesPreGTIS45;
using PreGTIS45Image = Torlalor.INSITE.Kernel.ImageServicesPreGTIS45;

namespace Torlalor.INSITE.Kernel.ECMServices
{
    /// <summary>
    /// Creates the kernel for pre-GTIS ECUs, initialized with the same paths as ECMServices.
    /// </summary>
    internal static class ECMServicesPreGTISFactory
    {
        /// <summary>
        /// Initialize runs before the instance is returned, so callers receive a kernel whose
        /// services are already built.
        /// </summary>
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
    /// and the pre-GTIS4.5 communication, connection, metadata (with a metadata database), data,
    /// monitor and image services. The services its parts do not provide are null.
    /// </summary>
    internal class ECMServicesPreGTIS : IECMServices
    {
        private PreGTIS45Communication.CommunicationServices m_CommunicationServices;
        private PreGTIS45Connections.Connections m_Connections;
        private PreGTIS45Metadata.MetadataServices m_MetadataServices;
        private PreGTIS45Data.DataServices m_DataServices;
        private PreGTIS45Monitor.MonitorServices m_MonitorServices;
        private PreGTIS45Image.ImageServices m_ImageServices;

        public void Initialize(string metadataDatabasePath, string xmlResourcesFolderPath, string datapack_xmlResourcesFolderPath,
            string iclDatafilesFolderPath, string configfilePath, string fnpDatabasePath, string dynamicEnumXmlPath)
        {
            // A null or empty ICL folder skips the shared EcuServices setup, but the folder is
            // still passed on to the metadata services below.
            if (!string.IsNullOrEmpty(iclDatafilesFolderPath))
            {
                EcuModuleAccess.EcuServices.Instance.Initialize(iclDatafilesFolderPath);
            }
            // Without a metadata database path, m_MetadataServices stays null and every service
            // below is built with null metadata, a null system information provider and null
            // parameter definitions.
            if (!string.IsNullOrEmpty(metadataDatabasePath))
            {
                // A null datapack folder falls back to the XML resources folder. For example,
                // passing "res" and null makes both folders "res".
                m_MetadataServices = new PreGTIS45Metadata.MetadataServices(metadataDatabasePath, xmlResourcesFolderPath,
                    datapack_xmlResourcesFolderPath ?? xmlResourcesFolderPath, iclDatafilesFolderPath);
            }
            // Communication is created first because its Connector is shared by the connections,
            // data and monitor services. Each later service takes the services built before it, so
            // this order must hold.
            m_CommunicationServices = new PreGTIS45Communication.CommunicationServices();
            m_Connections = new PreGTIS45Connections.Connections(m_CommunicationServices.Connector, m_MetadataServices,
                m_MetadataServices == null ? null : m_MetadataServices.SystemInformationProvider);
            m_DataServices = new PreGTIS45Data.DataServices(m_MetadataServices, m_Connections, m_CommunicationServices.Connector,
                m_MetadataServices == null ? null : m_MetadataServices.ParameterDefinitions);
            m_MonitorServices = new PreGTIS45Monitor.MonitorServices(m_Connections, m_CommunicationServices.Connector, m_MetadataServices, m_DataServices);
            m_ImageServices = new PreGTIS45Image.ImageServices(m_MetadataServices, m_Connections, m_DataServices);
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
            // Every connection ID maps to the one Connections object this kernel holds.
            return m_Connections;
        }

        public IMetadataServices MetadataServices { get { return m_MetadataServices; } }

        public IDataServices DataServices { get { return m_DataServices; } }

        public IMonitorServices MonitorServices { get { return m_MonitorServices; } }

        public IImageServices ImageServices { get { return m_ImageServices; } }

        /// <summary>
        /// Services this kernel has no part for return null, so callers must check before use.
        /// </summary>
        public ISystemConnector SystemConnector { get { return null; } }

        public INetworkServices NetworkServices { get { return null; } }

        /// <summary>The image reader; the images it opens are read as pre-GTIS4.5 images.</summary>
        public object ImageReader { get { return INSITEImageReader.INSITEImageReader.ImageReader; } }

        public IMetadataPathsProvider MetadataPathsProvider { get { return null; } }

        public IMetadataServices GTIS45MetadataServices { get { return null; } }

        /// <summary>
        /// Asking this kernel for its pre-GTIS kernel returns the kernel itself.
        /// </summary>
        public IECMServices PreGTISECMServices { get { return this; } }

        public ISimulatorServices SimulatorServices { get { return null; } }

        public IDataServices GetDataServices(int connectionId) { return m_DataServices; }

        /// <summary>
        /// The definition getters ignore the connection ID and return null when no metadata
        /// database was given.
        /// </summary>
        public IParameterDefinitions GetParameterDefinitions(int connectionId) { return m_MetadataServices == null ? null : m_MetadataServices.ParameterDefinitions; }

        public IUnitDefinitions GetUnitDefinitions(int connectionId) { return m_MetadataServices == null ? null : m_MetadataServices.UnitDefinitions; }

        public IUsageDefinitions GetUsageDefinitions(int connectionId) { return m_MetadataServices == null ? null : m_MetadataServices.UsageDefinitions; }

        public IFeatureDefinitions GetFeatureDefinitions(int connectionId) { return null; }

        public IEnumerations GetEnumerations(int connectionId) { return null; }
    }
}
