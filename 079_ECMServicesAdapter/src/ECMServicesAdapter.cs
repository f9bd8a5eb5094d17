using System;
using System.Reflection;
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

        private Assembly OnAssemblyResolve(object source, ResolveEventArgs e)
        {
            // Returning null tells the runtime this handler cannot supply the assembly, so normal
            // resolution failure follows.
            return null;
        }

        /// <summary>
        /// The registry path and GIT cookie are accepted but not stored.
        /// </summary>
        public void Init(string RegistryPath, int GITCookie)
        {
        }

        private void ECMServicesAdapter_RaiseConnectionsChangedEvent(Torlalor.INSITE.Kernel.ECMServicesAPI.IConnection connection)
        {
        }

        public void InitializeECMServicesProperties()
        {
        }

        /// <summary>
        /// This property and every other service property and Get method below return null. COM
        /// callers receive a null interface pointer and must check for it before use.
        /// </summary>
        public IAccessTypes AccessTypes => null;

        public string ActiveConnectionID => null;

        public IArrayDefinitionsOld ArrayDefinitions => null;

        public IConnectionPointServer ConnectionPointServer => null;

        public IConnectionsOld Connections => null;

        public IDataLinkTypes DataLinkTypes => null;

        public IDataServicesOld DataServices => null;

        /// <summary>
        /// connectionId is not read. The result is null for any id, including zero or negative
        /// ones.
        /// </summary>
        public IDataServicesOld GetDataServices(int connectionId)
        {
            return null;
        }

        public IParameterDefinitionsOld GetParameterDefinitions(int connectionId)
        {
            return null;
        }

        public IUnitDefinitionsOld GetUnitDefinitions(int connectionId)
        {
            return null;
        }

        public IUsageDefinitionsOld GetUsageDefinitions(int connectionId)
        {
            return null;
        }

        public IFeatureDefinitionsOld GetFeatureDefinitions(int connectionId)
        {
            return null;
        }

        public IEnumerationsOld GetEnumerations(int connectionId)
        {
            return null;
        }

        public IEnumerationReader EnumerationReader => null;

        public IEnumerationsOld Enumerations => null;

        public IFeatureDefinitionsOld FeatureDefinitions => null;

        public IImageServicesOld ImageServices => null;

        public IMonitorServicesOld MonitorServices => null;

        public IParameterDefinitionsOld ParameterDefinitions => null;

        public IParameterDefinitionsOld PreGTISParameterDefinitions => null;

        public IRuleTypes RuleTypes => null;

        public IUnitDefinitionsOld UnitDefinitions => null;

        public IUsageDefinitionsOld UsageDefinitions => null;

        public IUsageDefinitionsOld PreGTISUsageDefinitions => null;
    }
}
