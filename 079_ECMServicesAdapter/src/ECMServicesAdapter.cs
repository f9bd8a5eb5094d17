using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using ECMServicesAdapter.ConnectionServicesAdapters;
using ECMServicesAdapter.DataServicesAdapters;
using ECMServicesAdapter.ImageServicesAdapters;
using ECMServicesAdapter.MetadataServicesAdapter;
using ECMServicesAdapter.MonitorServicesAdapters;
using ECMSERVICESAPILib;
using KSPAPILib;

namespace ECMServicesAdapter
{
    /// <summary>
    /// COM clients get no generated class interface here. They reach this object only through the
    /// interfaces it implements, found by the GUID or ProgId.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B13EEBBA-5C20-4491-A996-7CECD728D651")]
    [ProgId("ECMServices.ECMServices.1")]
    [ComVisible(true)]
    public class ECMServicesAdapter : Torlalor.INSITE.Kernel.ECMServices.ECMServices, ECMSERVICESAPILib.IECMServicesOld, KSPAPILib.IKernelService
    {
        private ConnectionsAdapter connections = null;
        private DataServicesAdapter dataservice = null;
        private MonitorServicesAdapter monitorservice = null;
        private ImageServicesAdapter imageservice = null;
        
        private ConnectionPointServerAdapter m_connectionPointServer;

        private ArrayDefinitionsAdpater m_arrayDefinitions;
        private FeatureDefinitionsAdapter m_featureDefinitions;
        private ParameterDefinitionsAdapter m_parameterDefinitions;
        private EnumerationsAdapter m_enumerations;
        private UnitDefinitionsAdapter m_unitDefinitions;
        private UsageDefinitionsAdapter m_usageDefinitions;

        public ECMServicesAdapter()
        {
            // Each construction adds another handler to the current AppDomain. Nothing here
            // removes it, so it lives as long as the domain.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);
        }

        /// <summary>
        /// A COM host loads this adapter from its own folder, which is not on the host's probing
        /// path: an assembly the runtime cannot find is loaded from beside the adapter. Null (the
        /// runtime's failure follows) when it is not there either.
        /// </summary>
        private Assembly OnAssemblyResolve(object source, ResolveEventArgs e)
        {
            string path = Path.Combine(Path.GetDirectoryName(typeof(ECMServicesAdapter).Assembly.Location), new AssemblyName(e.Name).Name + ".dll");
            return File.Exists(path) ? Assembly.LoadFrom(path) : null;
        }

        /// <summary>
        /// Initializes the kernel with the paths under the registry key RegistryPath (under
        /// HKEY_LOCAL_MACHINE; a value that is missing passes null), then the adapters over its
        /// services. The GIT cookie is not used: there is no host's GIT here.
        /// </summary>
        public void Init(string RegistryPath, int GITCookie)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryPath))
            {
                Func<string, string> path = name => key == null ? null : key.GetValue(name) as string;
                Initialize(path("MetadataDatabasePath"), path("XmlResourcesFolderPath"), path("DatapackXmlResourcesFolderPath"),
                    path("ICLDatafilesFolderPath"), path("ConfigFilePath"), path("FnPDatabasePath"), path("DynamicEnumXmlPath"));
            }
            InitializeECMServicesProperties();
        }

        private void ECMServicesAdapter_RaiseConnectionsChangedEvent(Torlalor.INSITE.Kernel.ECMServicesAPI.IConnection connection)
        {
        }

        /// <summary>
        /// Makes the adapters over the kernel's connection, data, monitor and image services; the
        /// metadata adapters are made when first asked for.
        /// </summary>
        public void InitializeECMServicesProperties()
        {
            connections = new ConnectionsAdapter(base.Connections);
            dataservice = new DataServicesAdapter(base.DataServices) { Connections = connections };
            monitorservice = new MonitorServicesAdapter(base.MonitorServices);
            imageservice = new ImageServicesAdapter(base.ImageServices);
        }

        /// <summary>
        /// The access, datalink and rule types are not kernel services; nothing here backs them,
        /// so these read null. The service properties read null until Init ran.
        /// </summary>
        public IAccessTypes AccessTypes => null;

        /// <summary>
        /// The kernel's active connection, "-1" when there is none.
        /// </summary>
        public string ActiveConnectionID => base.Connections.ActiveConnectionId.ToString();

        public IArrayDefinitionsOld ArrayDefinitions => 
            m_arrayDefinitions ?? (m_arrayDefinitions = new ArrayDefinitionsAdpater(MetadataServices.ArrayDefinitions));

        public IConnectionPointServer ConnectionPointServer => m_connectionPointServer;

        public IConnectionsOld Connections => connections;

        public IDataLinkTypes DataLinkTypes => null;

        public IDataServicesOld DataServices => dataservice;

        /// <summary>
        /// The data services of the connection; the kernel gives them for a GTIS 4.5 connection only.
        /// </summary>
        public IDataServicesOld GetDataServices(int connectionId)
        {
            return new DataServicesAdapter(base.GetDataServices(connectionId)) { Connections = connections };
        }

        public IParameterDefinitionsOld GetParameterDefinitions(int connectionId)
        {
            return new ParameterDefinitionsAdapter(base.GetParameterDefinitions(connectionId));
        }

        public IUnitDefinitionsOld GetUnitDefinitions(int connectionId)
        {
            return new UnitDefinitionsAdapter(base.GetUnitDefinitions(connectionId));
        }

        public IUsageDefinitionsOld GetUsageDefinitions(int connectionId)
        {
            return new UsageDefinitionsAdapter(base.GetUsageDefinitions(connectionId));
        }

        public IFeatureDefinitionsOld GetFeatureDefinitions(int connectionId)
        {
            return new FeatureDefinitionsAdapter(base.GetFeatureDefinitions(connectionId), base.GetDataServices(connectionId));
        }

        public IEnumerationsOld GetEnumerations(int connectionId)
        {
            return new EnumerationsAdapter(base.GetEnumerations(connectionId)) { Connections = connections };
        }

        public IEnumerationReader EnumerationReader => (EnumerationsAdapter)Enumerations;

        public IEnumerationsOld Enumerations => 
            m_enumerations ?? (m_enumerations = new EnumerationsAdapter(MetadataServices.Enumerations) { Connections = connections });

        public IFeatureDefinitionsOld FeatureDefinitions => 
            m_featureDefinitions ?? (m_featureDefinitions = new FeatureDefinitionsAdapter(MetadataServices.FeatureDefinitions, base.DataServices));

        public IImageServicesOld ImageServices => imageservice;

        public IMonitorServicesOld MonitorServices => monitorservice;

        public IParameterDefinitionsOld ParameterDefinitions => 
            m_parameterDefinitions ?? (m_parameterDefinitions = new ParameterDefinitionsAdapter(MetadataServices.ParameterDefinitions));

        public IParameterDefinitionsOld PreGTISParameterDefinitions => new ParameterDefinitionsAdapter(PreGTISECMServices.MetadataServices.ParameterDefinitions);

        public IRuleTypes RuleTypes => null;

        public IUnitDefinitionsOld UnitDefinitions => 
            m_unitDefinitions ?? (m_unitDefinitions = new UnitDefinitionsAdapter(MetadataServices.UnitDefinitions));

        public IUsageDefinitionsOld UsageDefinitions => 
            m_usageDefinitions ?? (m_usageDefinitions = new UsageDefinitionsAdapter(MetadataServices.UsageDefinitions));

        public IUsageDefinitionsOld PreGTISUsageDefinitions => new UsageDefinitionsAdapter(PreGTISECMServices.MetadataServices.UsageDefinitions);
    }
}
