/*
 * Builds the kernel's service objects from one set of file and folder paths and hands them out
 * through read-only properties, with every field assigned at most once, in the constructor.
 * Construction runs in a fixed order: a separate pre-GTIS services instance, then config metadata
 * and the metadata services, then providers derived from them, then one communication object whose
 * connector is shared by the services built after it. Data services need the connections object,
 * and connections are then given the data services back, so that link is set last.
 */
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ConnectionServices;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.EvaluatorServices;
using Torlalor.INSITE.Kernel.ImageServices;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.Kernel.MonitorServices;
using Torlalor.INSITE.Kernel.NetworkServices;
using Torlalor.INSITE.Kernel.SimulatorServices;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.ECMServices
{
    internal class ECMServicesHelper
    {
        private ICommunicationServices m_CommunicationServices;
        private ECMServicesAPI.IMetadataServices m_MetadataServices;
        private IConfigMetadataProvider m_ConfigMetadataProvider;
        private IParameterMetadataProvider m_ParameterMetadataProvider;
        private ISystemInformationProvider m_systemInformationProvider;
        private ECMServicesAPI.IConnections m_Connections;
        private ECMServicesAPI.IDataServices m_DataServices;
        private ECMServicesAPI.IMonitorServices m_MonitorServices;
        private ECMServicesAPI.IImageServices m_ImageServices;
        private ECMServicesAPI.INetworkServices m_NetworkServices;

        private ECMServicesAPI.ISystemConnector m_SystemConnector;
        private ECMServicesAPI.ISimulatorServices m_SimulatorServices;
        private ECMServicesAPI.IECMServices m_ECMServicesPreGTIS;

        #region Constructor

        /// <summary>
        /// This is the constructor of the InsiteCanIVS kernal class. It allocates memory of the
        /// class itself.
        /// </summary>
        public ECMServicesHelper(string metadataDatabasePath, string xmlResourcesFolderPath, string datapack_xmlResourcesFolderPath,
           string iclDatafilesFolderPath, string configfilePath, string fnpDatabasePath, string dynamicEnumXmlPath)
        {
            // The pre-GTIS instance gets all seven paths and is built on its own, before the
            // services below. It shares no objects with them and is only handed out through
            // ECMServicesPreGTIS.
            m_ECMServicesPreGTIS = ECMServicesPreGTISFactory.CreateECMServicesInstance(metadataDatabasePath, xmlResourcesFolderPath, datapack_xmlResourcesFolderPath, iclDatafilesFolderPath, configfilePath, fnpDatabasePath, dynamicEnumXmlPath);

            // The metadata comes first: the connections, network, data and monitor services read it.
            m_ConfigMetadataProvider = new ConfigMetadata.ConfigMetadataProvider(configfilePath);
            // The concrete metadata type is kept in a local because the parameter and system
            // providers below read its ParameterDefinitions, ArrayDefinitions and Provider
            // members.
            MetadataServices.MetadataServices metadataServices = new MetadataServices.MetadataServices(metadataDatabasePath, xmlResourcesFolderPath,
                datapack_xmlResourcesFolderPath, m_ConfigMetadataProvider, dynamicEnumXmlPath);
            m_MetadataServices = metadataServices;
            m_ParameterMetadataProvider = new MetadataServices.MetadataProviders.ParameterMetadataProvider(metadataServices.ParameterDefinitions,
                metadataServices.ArrayDefinitions, metadataServices.Provider);
            // The system information provider reads the database provider underneath the metadata
            // services and is passed on to both connections and network services.
            m_systemInformationProvider = new MetadataServices.MetadataProviders.SystemMetadataProvider(metadataServices.Provider.DatabaseProvider);

            // Only this one communication object is created. Its Connector goes to connections,
            // network, data, monitor and simulator services, so they all work through the same
            // connector.
            m_CommunicationServices = new CommunicationServices.CommunicationServices();
            // Connections are kept in a concrete local so that their DataServices property can be
            // set once data services exist.
            Connections connections = new Connections(m_CommunicationServices.Connector, m_MetadataServices, m_systemInformationProvider);
            m_Connections = connections;
            m_NetworkServices = new NetworkServices.NetworkServices(m_CommunicationServices.Connector, m_MetadataServices, m_systemInformationProvider);

            // Data services take the connections object in their constructor, which is why they
            // are built after it.
            DataServices.DataServices dataServices = new DataServices.DataServices(m_MetadataServices, m_ParameterMetadataProvider, m_ConfigMetadataProvider,
                m_Connections, m_CommunicationServices.Connector);
            m_DataServices = dataServices;
            // This closes the two-way link between connections and data services. It can only be
            // set here, after both objects exist.
            connections.DataServices = m_DataServices;
            // Monitor services take the parameter factory from the concrete data services
            // instance, so they must be created after it.
            m_MonitorServices = new MonitorServices.MonitorServices(m_DataServices, m_Connections, m_CommunicationServices.Connector, m_MetadataServices,
                m_ParameterMetadataProvider, dataServices.ParameterFactory);
            // Image services use the implementation from the ImageServicesPreGTIS45 namespace,
            // built on the metadata, connections and data services above.
            m_ImageServices = new ImageServicesPreGTIS45.ImageServices(m_MetadataServices, m_Connections, m_DataServices);
            m_SimulatorServices = new SimulatorServices.SimulatorServices(m_DataServices, m_ConfigMetadataProvider, m_CommunicationServices.Connector);
        }

        #endregion

        #region Public properties
        /// <summary>
        /// This property is the entry point for services related to connections in the INSITECanIVS kernal.
        /// </summary>
        /// 
        public ECMServicesAPI.IConnections Connections
        {
            get { return m_Connections; }
        }

        public ECMServicesAPI.IDataServices DataServices
        {
            get { return m_DataServices; }
        }

        public ECMServicesAPI.IImageServices ImageServices
        {
            get { return m_ImageServices; }
        }

        public ECMServicesAPI.IMetadataServices MetadataServices
        {
            get { return m_MetadataServices; }
        }

        public ECMServicesAPI.IMonitorServices MonitorServices
        {
            get { return m_MonitorServices; }
        }

        /// <summary>
        /// This property is the entry point for services related to SystemConnector in the INSITECanIVS kernal. 
        /// </summary>
        /// 
        public ECMServicesAPI.ISystemConnector SystemConnector
        {
            get { return m_SystemConnector; }
        }

        /// <summary>
        /// This property is the entry point for services related to Simulator in the INSITECanIVS kernal.
        /// </summary>
        /// 
        public ECMServicesAPI.ISimulatorServices SimulatorServices
        {
            get { return m_SimulatorServices; }
        }

        /// <summary>
        /// This is the instance from the pre-GTIS factory. It is separate from the metadata, data
        /// and connection services built in this class.
        /// </summary>
        public ECMServicesAPI.IECMServices ECMServicesPreGTIS
        {
            get { return m_ECMServicesPreGTIS; }
        }

        /// <summary>
        /// This property is the entry point for services related to Communication in the INSITECanIVS kernal.
        /// </summary>
        /// 
        public ECMServicesAPI.INetworkServices NetworkServices
        {
            get { return m_NetworkServices; }
        }
        /// <summary>
        /// The outer ECMServices class passes this on typed only as object.
        /// </summary>
        public ICommunicationServices CommunicationServices
        {
            get { return m_CommunicationServices; }
        }
        #endregion
    }
}
