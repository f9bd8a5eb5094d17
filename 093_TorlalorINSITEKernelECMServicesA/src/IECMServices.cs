using System;
using COLLECTIONLib;

using System.Runtime.InteropServices;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// Provides the entry points to various services like DataServices, MonitorServices, Metadata Services,
    /// Universe Image Management, Technician Device Management and Network Services provided by E470
    /// Kernel.
    /// </summary>
    [ComVisible(true)]
    [Guid("57A1688E-42C8-4143-BD1B-406B57ABFBA2")]
    public interface IECMServices
    {
        /// <summary>
        /// Initializes ECM Serivces based on the paths provided.
        /// </summary>
        /// <param name="metadataDatabasePath">SQLIte database file path; null to use default D:\v22.7_PackageSet\ECM_Library\ECM_Library.SQLite</param>
        /// <param name="xmlResourcesFolderPath">Path to Torlalor.Types.xml and Torlalor.PropertyMap.xml; null to use canned version</param>
        /// <param name="datapack_xmlResourcesFolderPath">Path to Data Pack Model.Types.xml and Data Pack Model.PropertyMap.xml; null to use canned version</param>
        /// <param name="iclDatafilesFolderPath">Path containing ICL templates and config files; null to ignore.</param>
        /// <param name="configfilePath">Path containing ECMServices.configuration.xml; null to use ECMServices.configuration.xml in D:\Code Set\ECMServices folder.</param>
        /// <param name="fnpDatabasePath">Path containing M47MetadataDevelopmentClassesForECMServices.XML and PTModifiedDevelopmentClassesForECMServices.XML; null to use MetadataServices\xml</param>
        /// <param name="dynamicEnumXmlPath">Path containing DynamicEnumeration.XML; null to use MetadataServices\xml</param>
        void Initialize(string metadataDatabasePath, string xmlResourcesFolderPath, string datapack_xmlResourcesFolderPath,
                        string iclDatafilesFolderPath, string configfilePath, string fnpDatabasePath, string dynamicEnumXmlPath);

        /// <summary>
        /// Retrieves the collection of MetadataServices objects.
        /// </summary>
        IMetadataServices MetadataServices { get; }

        /// <summary>
        /// Retrieves the collection of Data services objects.
        /// </summary>
        IDataServices DataServices { get; }

        /// <summary>
        /// IConnections object to access Physical and Simulator connections.
        /// </summary>
        IConnections Connections { get; }

        /// <summary>
        /// Retrieves the collection of MonitorServices objects.
        /// </summary>
        IMonitorServices MonitorServices { get; }

        /// <summary>
        /// Retrieves the ImageServices object to manage the Universe
        /// contents like AddECU and RemoveECU.
        /// </summary>
        IImageServices ImageServices { get; }

        /// <summary>
        /// Retrieves the object to manage and control the SC.
        /// </summary>
        ISystemConnector SystemConnector { get; }

        /// <summary>
        /// Retrieves the object to manage network Services.
        /// </summary>
        INetworkServices NetworkServices { get; }

        /// <summary>
        /// Retrieves the object to read image files
        /// </summary>
        object ImageReader { get; }

        /// <summary>
        /// Provides the metadata file locations in use after Initialize has resolved its
        /// null-or-explicit path arguments.
        /// </summary>
        IMetadataPathsProvider MetadataPathsProvider { get; }
        /// <summary>
        /// A separate metadata service for GTIS 4.5, kept apart from the general MetadataServices
        /// collection.
        /// </summary>
        IMetadataServices GTIS45MetadataServices { get; }

        /// <summary>
        /// A second IECMServices instance for pre-GTIS ECUs; it exposes the same members, so
        /// callers can route through either instance.
        /// </summary>
        IECMServices PreGTISECMServices { get; }

        /// <summary>
        /// Retrieves the collection of Data services object for the specified connection.
        /// </summary>
        /// <param name="connectionId">Connection Identifier</param>
        IDataServices GetDataServices(int connectionId);

        /// <summary>
        /// Retrieves the collection of Connections for the specified connection.
        /// </summary>
        /// <param name="connectionId">Connection Identifier</param>
        IConnections GetConnections(int connectionId);

        /// <summary>
        /// The definition lookups below are all scoped to a single connection, so definitions from
        /// one connection must not be reused on another.
        /// </summary>
        IParameterDefinitions GetParameterDefinitions(int connectionId);
        IUnitDefinitions GetUnitDefinitions(int connectionId);
        IUsageDefinitions GetUsageDefinitions(int connectionId);
        IFeatureDefinitions GetFeatureDefinitions(int connectionId);
        IEnumerations GetEnumerations(int connectionId);

        /// <summary>
        /// Typed as object, so callers must cast it to the communication services type they expect.
        /// </summary>
        object CommunicationServices { get; }

        /// <summary>
        /// SimulatorServices is exposed separately from Connections, which creates Simulator
        /// connections through Add.
        /// </summary>
        ISimulatorServices SimulatorServices { get; }
    }
}
