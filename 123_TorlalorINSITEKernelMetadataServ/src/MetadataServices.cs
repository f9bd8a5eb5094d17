using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions;
using Torlalor.INSITE.Kernel.MetadataServices.MetadataProviders;

namespace Torlalor.INSITE.Kernel.MetadataServices
{
    /// <summary>
    /// The kernel's metadata services: the definitions of the metadata database, the XML resources
    /// and the configuration (PCFG). The metadata describes ECU types, not connections: what only
    /// a connected ECU can say (its supported features and tests) is empty here; its TIS ids are
    /// those the configuration names for its parameters.
    /// </summary>
    public class MetadataServices : DisposableObject, IMetadataServices
    {
        private readonly MetadataProvider provider;
        private readonly IConfigMetadataProvider configMetadataProvider;
        private readonly Enumerations enumerations;
        private readonly UnitDefinitions unitDefinitions;
        private readonly ParameterDefinitions parameterDefinitions;
        private readonly ArrayDefinitions arrayDefinitions;
        private readonly FeatureDefinitions featureDefinitions;

        /// <summary>
        /// Opens the metadata database (SQLite through ODBC) and the XML resources; the
        /// configuration provider answers for the configuration names and may be null.
        /// </summary>
        public MetadataServices(string metadataDatabasePath, string xmlResourcesFolderPath, string datapack_xmlResourcesFolderPath,
            IConfigMetadataProvider configMetadataProvider, string dynamicEnumXmlPath)
        {
            this.configMetadataProvider = configMetadataProvider;
            this.provider = new MetadataProvider(new DatabaseMetadataProvider(metadataDatabasePath),
                new XMLMetadataProvider(xmlResourcesFolderPath, datapack_xmlResourcesFolderPath, dynamicEnumXmlPath), configMetadataProvider);
            this.enumerations = new Enumerations(this.provider);
            this.unitDefinitions = new UnitDefinitions(this.provider);
            this.parameterDefinitions = new ParameterDefinitions(this.provider);
            this.arrayDefinitions = new ArrayDefinitions(this.provider);
            this.featureDefinitions = new FeatureDefinitions(this.provider);
        }

        /// <summary>What the parameter and system metadata providers are built on.</summary>
        internal MetadataProvider Provider
        {
            get { return this.provider; }
        }

        public IEnumerations Enumerations
        {
            get { return this.enumerations; }
        }

        public IUnitDefinitions UnitDefinitions
        {
            get { return this.unitDefinitions; }
        }

        public IParameterDefinitions ParameterDefinitions
        {
            get { return this.parameterDefinitions; }
        }

        /// <summary>The metadata has no usage maps (those are the ICL data files' own).</summary>
        public IUsageDefinitions UsageDefinitions
        {
            get { return null; }
        }

        public IArrayDefinitions ArrayDefinitions
        {
            get { return this.arrayDefinitions; }
        }

        public IFeatureDefinitions FeatureDefinitions
        {
            get { return this.featureDefinitions; }
        }

        public IMetadataPathsProvider MetadataPathsProvider
        {
            get { return this.configMetadataProvider as IMetadataPathsProvider; }
        }

        /// <summary>The metadata has one version and phase for all ECUs: there is nothing to select.</summary>
        public void SetVersion(int connectionId, int ecuId)
        {
        }

        public void SetPhase(int connectionId, int ecuId)
        {
        }

        /// <summary>An ECU is supported when a system of the metadata has it.</summary>
        public bool IsECUSupported(string ecuId, double ecmVersion)
        {
            return this.provider.DatabaseProvider.GetPrimaryECUIds().Contains(ecuId)
                || this.provider.DatabaseProvider.GetSystemInformationByECUId(ecuId).Count != 0;
        }

        /// <summary>The metadata knows an ECU type by its detect type (the ECU's id).</summary>
        public int GetDetectTypeForECUType(int ECUType)
        {
            return ECUType;
        }

        public IParameterGroup GetParametersForECU(int detectType)
        {
            return this.provider.GetParameters(detectType);
        }

        /// <summary>
        /// The configuration parameters that a redone factory acceptance test (FAT) writes: the
        /// parameters the FAT format rules name.
        /// </summary>
        public Dictionary<int, string> GetConfigParametersForFAT()
        {
            Dictionary<int, string> parameters = new Dictionary<int, string>();
            foreach (string name in this.provider.DatabaseProvider.GetFATParameterNames())
            {
                int parameterId = this.provider.GetParameterId(name);
                if (parameterId != 0)
                {
                    parameters[parameterId] = name;
                }
            }
            return parameters;
        }

        public Dictionary<string, int> GetConfigParameterIDsForFAT()
        {
            return this.GetConfigParametersForFAT().ToDictionary(parameter => parameter.Value, parameter => parameter.Key);
        }

        public IParameterGroup GetArraysForECU(int detectType)
        {
            return new ParameterGroup(detectType, this.provider.DatabaseProvider.GetArrayIds(detectType));
        }

        public ISimulatorInformations GetAllSimulators()
        {
            SimulatorInformations simulators = new SimulatorInformations();
            simulators.AddRange(this.provider.DatabaseProvider.GetSimulatorInformations());
            return simulators;
        }

        public ISpecialFeatureInformations GetSupportedSpecialFeatures(int connectionId, int ecuId)
        {
            return new SpecialFeatureInformations();
        }

        public ISpecialFeatureInformations GetSupportedSpecialFeaturesForSystem(int connectionId)
        {
            return new SpecialFeatureInformations();
        }

        public IDiagnosticTestInformations GetSupportedDiagnosticTests(int connectionId, int ecuId)
        {
            return new DiagnosticTestInformations();
        }

        public IDiagnosticTestInformations GetSupportedDiagnosticTestsForSystem(int connectionId)
        {
            return new DiagnosticTestInformations();
        }

        public IPrintableFeatureInformations GetSupportedPrintableFeatures(int connectionId, int ecuId)
        {
            return new PrintableFeatureInformations();
        }

        public IPrintableFeatureInformations GetSupportedTemplatePrintableFeatures()
        {
            return new PrintableFeatureInformations();
        }

        /// <summary>
        /// The TIS the configuration names for the parameters the metadata gives the ECU (those that
        /// use or control one of them).
        /// </summary>
        public IList<int> GetSupportedTISIds(int connectionId, int ecuId)
        {
            // Fault: the list was left empty; the configuration provider beside the metadata has the TIS.
            if (this.configMetadataProvider == null)
            {
                return new List<int>();
            }
            return this.GetParametersForECU(this.GetDetectTypeForECUType(ecuId)).Select(id => this.configMetadataProvider.GetParameterInformation(id))
                .Where(parameter => parameter != null).SelectMany(parameter => parameter.UserTISs.Concat(parameter.ControllingTISs)).Distinct().ToList();
        }

        public string GetServiceECMMarkettingName(int connectionId, int id, int sourceAddress)
        {
            return string.Empty;
        }

        /// <summary>The fault of the UDS fault table with this code; null for an unknown code.</summary>
        public IFaultInformation GetFaultInformation(int ECUType, int faultCode)
        {
            return this.provider.DatabaseProvider.GetFaultInformation(ECUType, faultCode);
        }

        public bool LoadDataPackFaultInfoXml()
        {
            return FaultInformation.LoadDataPackXml();
        }

        public IParameterGroup GetDynamicEnumerationInfo()
        {
            return this.provider.XmlProvider.GetAllDynamicEnumerationInfo();
        }

        /// <summary>
        /// Whether a raw value is one of the values of the parameter's enumeration; NotApplicable
        /// when the parameter has no enumeration.
        /// </summary>
        public EnumerationValueType GetEnumerationValueType(int ecuId, int ecuType, int connectionId, int parameterID, string rawValue)
        {
            IParameterDefinition definition = this.parameterDefinitions.GetParameterDefinition(ecuType, parameterID);
            IEnumeration enumeration = definition != null && definition.EnumerationId != 0 ? this.enumerations.GetEnumeration(definition.EnumerationId, connectionId, ecuId) : null;
            if (enumeration == null || enumeration.IsDynamic)
            {
                return EnumerationValueType.NotApplicable;
            }
            int value;
            return int.TryParse(rawValue, out value) && enumeration.RawValues.Contains(value) ? EnumerationValueType.Supported : EnumerationValueType.NotSupported;
        }

        /// <summary>The metadata holds no maps.</summary>
        public string GetMapData(int detectType, int mapId)
        {
            return string.Empty;
        }

        /// <summary>The module type of a device is its system type in this metadata.</summary>
        public int GetModuleType(int systemType)
        {
            return systemType;
        }

        public string GetModuleType(string productId, string ecuName, long harnessKeyInstance)
        {
            return ecuName;
        }

        /// <summary>The primary ECU of the product's system; empty for an unknown product.</summary>
        public string GetModuleType(string productId, long harnessKeyInstance)
        {
            ISystemInformation system = this.FindSystem(productId);
            return system != null ? system.PrimaryECUId : string.Empty;
        }

        public IECUInformation GetECUInformation(string ecuId, long calibrationSoftwareVersion = -1, string ecmPhase = "")
        {
            ISystemInformation system = this.provider.DatabaseProvider.GetSystemInformationByECUId(ecuId).FirstOrDefault();
            if (system == null)
            {
                return null;
            }
            ECUInformation information = new ECUInformation();
            information.ECUId = ecuId;
            information.Name = ecuId;
            information.DetectType = system.SystemType;
            information.ECUType = system.SystemType;
            information.GTIS = GTISLevel.GTIS_45;
            information.Phase = ecmPhase;
            return information;
        }

        public IProductInformation GetProductInformation(IECUProperties ecuProperties)
        {
            ISystemInformation system = this.FindSystem(ecuProperties.ProductId);
            return system != null ? CreateProductInformation(system, ecuProperties.DetectType, ecuProperties.HarnessKeyECMInstance) : null;
        }

        /// <summary>The product of the ECU type's system (or of the system type, when given).</summary>
        public IProductInformation GetProductInformation(int ecuType, int systemType = 0)
        {
            ISystemInformation system = this.provider.DatabaseProvider.GetSystemInformation(systemType != 0 ? systemType : ecuType);
            return system != null ? CreateProductInformation(system, ecuType, 0) : null;
        }

        public IProductInformation GetProductInformationForGuidanzImage(string ImageProductId, long harnessKeyInstance)
        {
            ISystemInformation system = this.FindSystem(ImageProductId);
            return system != null ? CreateProductInformation(system, system.SystemType, (int)harnessKeyInstance) : null;
        }

        private ISystemInformation FindSystem(string productId)
        {
            return this.provider.DatabaseProvider.GetSystemInformations().FirstOrDefault(system => system.PrimaryProductId == productId);
        }

        private static IProductInformation CreateProductInformation(ISystemInformation system, int ecuType, int harnessKeyInstance)
        {
            return new ProductInformation(system.PrimaryProductId, ecuType, ecuType, system.SystemType, 0, 0, system.PrimaryProductId,
                system.PrimaryECUId, CCEngineType.NA, system.PrimaryECUId, harnessKeyInstance, string.Empty);
        }

        public string GetLocalizedString(int resourceId)
        {
            return this.provider.XmlProvider.GetLocalizedString(resourceId);
        }

        /// <summary>The metadata holds no trip parameters.</summary>
        public List<string> GetTripParameters(long detectType, int featureID)
        {
            return new List<string>();
        }

        public bool IsProductIdSupported(string productId)
        {
            return this.provider.DatabaseProvider.GetPrimaryProductIds().Contains(productId);
        }

        /// <summary>A product is a parent when its system has secondary ECUs.</summary>
        public bool IsParent(string productId)
        {
            return this.provider.DatabaseProvider.GetSystemInformations().Any(system => system.PrimaryProductId == productId && system.SecondaryECUIds.Count != 0);
        }

        public bool IsMultiModule(string productId)
        {
            return this.IsParent(productId);
        }

        public IList<ISAEJ1939MuxParameterDefinition> GetSAEJ1939MuxParameters()
        {
            return new List<ISAEJ1939MuxParameterDefinition>();
        }

        public string GetParameterDisplayNameInEnglish(int parameterId, int ecuType)
        {
            return this.provider.XmlProvider.GetParameterDisplayName(parameterId, ecuType);
        }

        public string GetArrayNameInEnglish(int arrayId)
        {
            return this.provider.XmlProvider.GetArrayName(arrayId);
        }

        public string GetUnitShortNameInEnglish(int unitId)
        {
            return this.provider.XmlProvider.GetUnitShortName(unitId);
        }

        public string GetPCFGParameterName(int paramaterID)
        {
            return this.configMetadataProvider != null ? this.configMetadataProvider.GetParameterConfigName(paramaterID) : null;
        }

        public int GetPCFGParameterID(string parameterName)
        {
            return this.configMetadataProvider != null ? this.configMetadataProvider.GetParameterId(parameterName) : 0;
        }

        /// <summary>The unit of a parameter in the configuration; null for an unknown id.</summary>
        public string GetPCFGParameterUnit(int parameterID)
        {
            IConfigParameterInformation information = this.configMetadataProvider != null ? this.configMetadataProvider.GetParameterInformation(parameterID) : null;
            return information != null ? information.EngrUnit : null;
        }

        public string GetPCFGVersionValue()
        {
            return string.Empty;
        }

        public string GetARAFaultCodesEligibleTodisplayPopup()
        {
            return this.provider.DatabaseProvider.GetFaultCodes(MetadataDatabaseQueries.ARAFaultCodes);
        }

        public string GetAPTFaultCodesEligibleTodisplayPopup()
        {
            return this.provider.DatabaseProvider.GetFaultCodes(MetadataDatabaseQueries.APTFaultCodes);
        }

        public string GetCBDTFaultCodesEligibleTodisplayPopup()
        {
            return this.provider.DatabaseProvider.GetFaultCodes(MetadataDatabaseQueries.CBDTFaultCodes);
        }

        public string GetNSSTFaultCodesEligibleTodisplayPopup()
        {
            return this.provider.DatabaseProvider.GetFaultCodes(MetadataDatabaseQueries.NSSTFaultCodes);
        }

        public string GetDSOHFaultCodesEligibleTodisplayPopup()
        {
            return this.provider.DatabaseProvider.GetFaultCodes(MetadataDatabaseQueries.DSOHFaultCodes);
        }

        /// <summary>The MY21 engine programs are the filter values the metadata marks as such.</summary>
        public bool IsMY21EngineProgram(string EngineProgram)
        {
            return this.provider.DatabaseProvider.GetMY21EnginePrograms().Contains(EngineProgram);
        }

        public Dictionary<int, string> GetPGNDMInformation()
        {
            return new Dictionary<int, string>();
        }

        public string GetFileName()
        {
            return this.provider.DatabaseProvider.GetFileName();
        }

        protected override void CleanUp()
        {
            this.provider.Dispose();
        }
    }
}
