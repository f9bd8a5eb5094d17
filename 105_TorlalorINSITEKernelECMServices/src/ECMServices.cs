using System;
using System.Linq;
using System.Runtime.InteropServices;
using ADDINFACTORYAPILib;
using Torlalor.INSITE.Kernel.Api;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ConnectionServices;
using Torlalor.INSITE.Kernel.ConnectionServices.GTIS45;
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
    #region Class ECMServices

    /// <summary>
    /// This class is the InsiteCanIVS kernal dll's a single point of access to all services provided by the InsiteCanIVS
    /// kernal dll.
    /// 
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("3422C155-E6D9-4A9B-88F1-A25D07BD380C")] // This value should not be changed.
    [ProgId("Torlalor.INSITE.Kernel.ECMServices.1")]
    public class ECMServices : IECMServices, IECMServicesInternal, IAddInFactory
    {
        /// <summary>
        /// Null until Initialize runs, so every member that reads it throws a
        /// NullReferenceException when used before Initialize.
        /// </summary>
        private ECMServicesHelper m_ECMServicesHelper;
        #region Constructor

        /// <summary>
        /// This is the constructor of the InsiteCanIVS kernal class. It allocates memory of the
        /// class itself.
        /// </summary>
        public ECMServices()
        {
        }
        #endregion

        #region Implementation of the interface IECMServices

        #region Public methods
        /// <summary>
        /// This method creates and initializes all the InsiteCanIVS kernal component. 
        /// It must be called to use the InsiteCanIVS kernal.
        /// </summary>
        /// <param name="metadataDatabasePath">The path to the metadata database from where INSITECanIVS kernal will access
        /// the information about the metadata.</param>
        public void Initialize(string metadataDatabasePath, string xmlResourcesFolderPath, string datapack_xmlResourcesFolderPath,
           string iclDatafilesFolderPath, string configfilePath, string fnpDatabasePath, string dynamicEnumXmlPath)
        {
            // Each call builds a new helper and drops the previous one, so services obtained
            // earlier are no longer the ones this object hands out.
            m_ECMServicesHelper = new ECMServicesHelper(metadataDatabasePath, xmlResourcesFolderPath, datapack_xmlResourcesFolderPath,
                iclDatafilesFolderPath, configfilePath, fnpDatabasePath, dynamicEnumXmlPath);
        }
        #endregion

        #region Public properties
        /// <summary>
        /// This property is the entry point for services related to metadata in the InsiteCanIVS kernal.
        /// </summary>
        public ECMServicesAPI.IMetadataServices MetadataServices
        {
            get
            {
                // The same instance is also returned by GTIS45MetadataServices.
                return m_ECMServicesHelper.MetadataServices;
            }
        }
        /// <summary>
        /// This property is the entry point for services related to data in the InsiteCanIVS kernal.
        /// </summary>
        public ECMServicesAPI.IDataServices DataServices
        {
            get
            {
                return m_ECMServicesHelper.DataServices;
            }
        }
        /// <summary>
        /// This property is the entry point for services related to connection in the InsiteCanIVS kernal.
        /// </summary>
        public Torlalor.INSITE.Kernel.ECMServicesAPI.IConnections Connections
        {
            get
            {
                return m_ECMServicesHelper.Connections;
            }
        }

        public ECMServicesAPI.IMonitorServices MonitorServices
        {
            get
            {
                return m_ECMServicesHelper.MonitorServices;
            }
        }

        public ECMServicesAPI.IImageServices ImageServices
        {
            get
            {
                return m_ECMServicesHelper.ImageServices;
            }
        }

        public object ImageReader
        {
            get
            {
                return INSITEImageReader.INSITEImageReader.ImageReader;
            }
        }

        public Torlalor.INSITE.Kernel.ECMServicesAPI.ISystemConnector SystemConnector
        {
            get { return m_ECMServicesHelper.SystemConnector; }
        }
        public ECMServicesAPI.INetworkServices NetworkServices
        {
            get { return m_ECMServicesHelper.NetworkServices; }
        }


        private bool IsPreGTIS45Datapack()
        {
            return m_ECMServicesHelper.MetadataServices.GetFileName().Contains("Datapack.SQLite");        
        }
        #region GetDataServices, GetConnections, GetParameterDefinition, GetUnitDefinitions, GetUsageDefinitions, GetFeatureDefinitions, GetEnumerations

        public ECMServicesAPI.IMetadataPathsProvider MetadataPathsProvider
        {
            get
            {
                return null;
            }
        }

        public ECMServicesAPI.IMetadataServices GTIS45MetadataServices
        {
            get
            {
                return m_ECMServicesHelper.MetadataServices;
            }
        }

        public ECMServicesAPI.IDataServices GetDataServices(int connectionId)
        {
            // The cast throws InvalidCastException if the connection with this id is not a GTIS45
            // connection. If GetConnection returns null, the cast passes and the next line throws
            // instead.
            ConnectionServices.GTIS45.Connection GTIS45conn = (ConnectionServices.GTIS45.Connection)m_ECMServicesHelper.Connections.GetConnection(connectionId);
            return GTIS45conn.DataServices;
        }

        public ECMServicesAPI.IConnections GetConnections(int connectionId)
        {
            return m_ECMServicesHelper.Connections;
        }

        public ECMServicesAPI.IParameterDefinitions GetParameterDefinitions(int connectionId)
        {
            // Same lookup as GetDataServices: the connection must be a GTIS45 connection, and the
            // definitions come from that connection's own data services.
            ConnectionServices.GTIS45.Connection conn = (ConnectionServices.GTIS45.Connection)m_ECMServicesHelper.Connections.GetConnection(connectionId);
            return conn.DataServices.GetParameterDefinitions();
        }

        public ECMServicesAPI.IUnitDefinitions GetUnitDefinitions(int connectionId)
        {
            // Same GTIS45 cast rule as GetDataServices, so a connection of any other kind fails
            // here.
            ConnectionServices.GTIS45.Connection conn = (ConnectionServices.GTIS45.Connection)m_ECMServicesHelper.Connections.GetConnection(connectionId);
            return conn.DataServices.GetUnitDefinitions();
        }

        public ECMServicesAPI.IUsageDefinitions GetUsageDefinitions(int connectionId)
        {
            // Same GTIS45 cast rule as GetDataServices.
            ConnectionServices.GTIS45.Connection conn = (ConnectionServices.GTIS45.Connection)m_ECMServicesHelper.Connections.GetConnection(connectionId);
            return conn.DataServices.GetUsageDefinitions();
        }

        public ECMServicesAPI.IFeatureDefinitions GetFeatureDefinitions(int connectionId)
        {
            // Same GTIS45 cast rule as GetDataServices.
            ConnectionServices.GTIS45.Connection conn = (ConnectionServices.GTIS45.Connection)m_ECMServicesHelper.Connections.GetConnection(connectionId);
            return conn.DataServices.GetFeatureDefinitions();
        }

        public ECMServicesAPI.IEnumerations GetEnumerations(int connectionId)
        {
            // Same GTIS45 cast rule as GetDataServices.
            ConnectionServices.GTIS45.Connection conn = (ConnectionServices.GTIS45.Connection)m_ECMServicesHelper.Connections.GetConnection(connectionId);
            return conn.DataServices.GetEnumerations();
        }
        #endregion

        public ECMServicesAPI.IECMServices PreGTISECMServices
        {
            get { return m_ECMServicesHelper.ECMServicesPreGTIS; }
        }

        public object CommunicationServices
        {
            get { return m_ECMServicesHelper.CommunicationServices; }

        }

        public ECMServicesAPI.ISimulatorServices SimulatorServices
        {
            get { return m_ECMServicesHelper.SimulatorServices; }
        }

        /// <summary>
        /// The object of a class of the product by its CLSID or ProgId, working on the kernel's
        /// active connection.
        /// </summary>
        public object this[string classId]
        {
            get { return this.CreateManagedObject(classId); }
        }
        #endregion

        #endregion
    }
    #endregion

}
