/*
 * Answers the kernel's metadata interface from one MetadataProvider that the constructor builds
 * from the four paths. The four definition objects are built right after it and share it, so they
 * read the same database, data files and resources. Each answering member passes the call straight
 * to one part of the provider: system lookups to its system part, parameter and array groups to
 * its data-file part, English names and localized strings to its XML part, and the file name to
 * its database part. The members none of these parts can answer throw the NotSupportedException
 * made by NotInPreGTIS45Metadata, so a caller finds out only at the moment of the call.
 */
namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45
{
    using System;
    using System.Collections.Generic;

    using Torlalor.INSITE.Kernel.ECMServicesAPI;
    using Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.DataDefinitions;
    using Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders;

    /// <summary>
    /// The metadata services of the pre-GTIS4.5 kernel: products and systems from the metadata
    /// database, parameters, arrays and usages from the ICL data files, names from the XML
    /// resources. A pre-GTIS4.5 ECU type is its ICL detect type. What only the GTIS4.5 metadata
    /// holds (features, enumerations, faults, tests, PCFG, ...) throws NotSupportedException.
    /// </summary>
    public class MetadataServices : IMetadataServices
    {
        /// <summary>
        /// The source behind every answering member; it is set once in the constructor and never
        /// replaced, so all lookups stay on the same opened files.
        /// </summary>
        private MetadataProvider provider;

        /// <summary>
        /// Built over the same provider and handed out unchanged by the property of the matching
        /// interface; none of the four definition fields is null once the constructor returns.
        /// </summary>
        private ParameterDefinitions parameterDefinitions;

        private UnitDefinitions unitDefinitions;

        private UsageDefinitions usageDefinitions;

        private ArrayDefinitions arrayDefinitions;

        /// <summary>
        /// Opens the metadata database, the ICL data files and the XML resources (a resource file
        /// in the data pack folder stands in for the installed one).
        /// </summary>
        public MetadataServices(string metadataDatabasePath, string xmlResourcesFolderPath, string datapack_xmlResourcesFolderPath, string iclDatafilesFolderPath)
        {
            // The provider must exist before the definition objects because each of them takes it;
            // if building it throws, the exception leaves the constructor and no object is made.
            this.provider = new MetadataProvider(metadataDatabasePath, xmlResourcesFolderPath, datapack_xmlResourcesFolderPath, iclDatafilesFolderPath);
            this.parameterDefinitions = new ParameterDefinitions(this.provider);
            this.unitDefinitions = new UnitDefinitions(this.provider);
            this.usageDefinitions = new UsageDefinitions(this.provider);
            this.arrayDefinitions = new ArrayDefinitions(this.provider);
        }

        /// <summary>The product information of the systems, from the metadata database.</summary>
        public ISystemInformationProvider SystemInformationProvider
        {
            // Handed out as is, so outside callers and GetModuleType, IsProductIdSupported and
            // IsECUSupported all use the same system provider.
            get { return this.provider.SystemMetadataProvider; }
        }

        public IEnumerations Enumerations
        {
            // Because the getter throws, even reading the property fails, not only using its
            // result; anything that reads every property in turn, such as a debugger view or a
            // serializer, meets the exception too.
            get { throw NotInPreGTIS45Metadata("Enumerations"); }
        }

        public IUnitDefinitions UnitDefinitions
        {
            get { return this.unitDefinitions; }
        }

        public IParameterDefinitions ParameterDefinitions
        {
            get { return this.parameterDefinitions; }
        }

        public IUsageDefinitions UsageDefinitions
        {
            get { return this.usageDefinitions; }
        }

        public IArrayDefinitions ArrayDefinitions
        {
            get { return this.arrayDefinitions; }
        }

        public IFeatureDefinitions FeatureDefinitions
        {
            get { throw NotInPreGTIS45Metadata("FeatureDefinitions"); }
        }

        public IMetadataPathsProvider MetadataPathsProvider
        {
            get { throw NotInPreGTIS45Metadata("MetadataPathsProvider"); }
        }

        public IParameterGroup GetParametersForECU(int detectType)
        {
            // The detect type goes through unchanged to the data-file part, which answers from the
            // ICL data files; GetArraysForECU takes the same route.
            return this.provider.DatafileMetadataProvider.GetParametersForECU(detectType);
        }

        public IParameterGroup GetArraysForECU(int detectType)
        {
            return this.provider.DatafileMetadataProvider.GetArraysForECU(detectType);
        }

        public string GetParameterDisplayNameInEnglish(int parameterId, int ecuType)
        {
            // Both ids go through unchanged, and the XML part gives the name; no database lookup
            // is made for it.
            return this.provider.XMLMetadataProvider.GetParameterDisplayNameInEnglish(parameterId, ecuType);
        }

        public string GetArrayNameInEnglish(int arrayId)
        {
            return this.provider.XMLMetadataProvider.GetArrayNameInEnglish(arrayId);
        }

        public string GetUnitShortNameInEnglish(int unitId)
        {
            return this.provider.XMLMetadataProvider.GetUnitShortNameInEnglish(unitId);
        }

        /// <summary>
        /// The resource id is looked up in the XML resources, not in the metadata database.
        /// </summary>
        public string GetLocalizedString(int resourceId)
        {
            return this.provider.XMLMetadataProvider.GetLocalizedString(resourceId);
        }

        /// <summary>
        /// The module type of a system type's product; 0 when the database has none.
        /// </summary>
        public int GetModuleType(int systemType)
        {
            // The lookup's result is cast to the concrete SystemInformation to reach ModuleType; a
            // systemType is one of the values listed in SystemTypes, for example EngineType, 1.
            return ((SystemInformation)this.provider.SystemMetadataProvider.GetSystemInformation(systemType)).ModuleType;
        }

        /// <summary>
        /// True when the metadata database holds the product.
        /// </summary>
        public bool IsProductIdSupported(string productId)
        {
            // The second argument is passed as null, and only whether the lookup returned
            // something is kept; the product's details are dropped.
            return null != this.provider.SystemMetadataProvider.GetSystemInformationByProductId(productId, null);
        }

        /// <summary>
        /// True when the metadata database holds exactly one product for the ECU; the pre-GTIS4.5
        /// metadata does not differ between ECM versions.
        /// </summary>
        public bool IsECUSupported(string ecuId, double ecmVersion)
        {
            // Support is decided only by whether the lookup by ECU id returns something other than
            // null.
            return null != this.provider.SystemMetadataProvider.GetSystemInformationByECUId(ecuId);
        }

        public string GetFileName()
        {
            // The path comes from the database part, so it names the metadata database and not the
            // XML or ICL folders.
            return this.provider.DatabaseMetadataProvider.DatabasePath;
        }

        public void SetVersion(int connectionId, int ecuId)
        {
            // Even members that only set state throw rather than do nothing, so a caller can't
            // assume the version took effect.
            throw NotInPreGTIS45Metadata("SetVersion");
        }

        public void SetPhase(int connectionId, int ecuId)
        {
            throw NotInPreGTIS45Metadata("SetPhase");
        }

        public int GetDetectTypeForECUType(int ECUType)
        {
            // No mapping from ECU type to detect type is offered here, though GetParametersForECU
            // and GetArraysForECU take a detect type directly.
            throw NotInPreGTIS45Metadata("GetDetectTypeForECUType");
        }

        public Dictionary<int, string> GetConfigParametersForFAT()
        {
            throw NotInPreGTIS45Metadata("GetConfigParametersForFAT");
        }

        public ISimulatorInformations GetAllSimulators()
        {
            throw NotInPreGTIS45Metadata("GetAllSimulators");
        }

        public ISpecialFeatureInformations GetSupportedSpecialFeatures(int connectionId, int ecuId)
        {
            throw NotInPreGTIS45Metadata("GetSupportedSpecialFeatures");
        }

        public IDiagnosticTestInformations GetSupportedDiagnosticTests(int connectionId, int ecuId)
        {
            throw NotInPreGTIS45Metadata("GetSupportedDiagnosticTests");
        }

        public IPrintableFeatureInformations GetSupportedPrintableFeatures(int connectionId, int ecuId)
        {
            throw NotInPreGTIS45Metadata("GetSupportedPrintableFeatures");
        }

        public IPrintableFeatureInformations GetSupportedTemplatePrintableFeatures()
        {
            throw NotInPreGTIS45Metadata("GetSupportedTemplatePrintableFeatures");
        }

        public IFaultInformation GetFaultInformation(int ECUType, int faultCode)
        {
            throw NotInPreGTIS45Metadata("GetFaultInformation");
        }

        public IParameterGroup GetDynamicEnumerationInfo()
        {
            throw NotInPreGTIS45Metadata("GetDynamicEnumerationInfo");
        }

        public EnumerationValueType GetEnumerationValueType(int ecuId, int ecuType, int connectionId, int parameterID, string rawValue)
        {
            throw NotInPreGTIS45Metadata("GetEnumerationValueType");
        }

        public string GetMapData(int detectType, int mapId)
        {
            throw NotInPreGTIS45Metadata("GetMapData");
        }

        public IECUInformation GetECUInformation(string ecuId, long calibrationSoftwareVersion = -1, string ecmPhase = "")
        {
            throw NotInPreGTIS45Metadata("GetECUInformation");
        }

        public IList<int> GetSupportedTISIds(int connectionId, int ecuId)
        {
            throw NotInPreGTIS45Metadata("GetSupportedTISIds");
        }

        public IProductInformation GetProductInformation(IECUProperties ecuProperties)
        {
            // Both GetProductInformation overloads throw; in this class, product details come from
            // SystemInformationProvider instead.
            throw NotInPreGTIS45Metadata("GetProductInformation");
        }

        public IProductInformation GetProductInformation(int ecuType, int systemType = 0)
        {
            throw NotInPreGTIS45Metadata("GetProductInformation");
        }

        public List<string> GetTripParameters(long detectType, int featureID)
        {
            throw NotInPreGTIS45Metadata("GetTripParameters");
        }

        public string GetServiceECMMarkettingName(int connectionId, int id, int sourceAddress)
        {
            throw NotInPreGTIS45Metadata("GetServiceECMMarkettingName");
        }

        public IDiagnosticTestInformations GetSupportedDiagnosticTestsForSystem(int connectionId)
        {
            throw NotInPreGTIS45Metadata("GetSupportedDiagnosticTestsForSystem");
        }

        public bool IsParent(string productId)
        {
            throw NotInPreGTIS45Metadata("IsParent");
        }

        public IList<ISAEJ1939MuxParameterDefinition> GetSAEJ1939MuxParameters()
        {
            throw NotInPreGTIS45Metadata("GetSAEJ1939MuxParameters");
        }

        public bool IsMultiModule(string productId)
        {
            throw NotInPreGTIS45Metadata("IsMultiModule");
        }

        public string GetPCFGParameterName(int paramaterID)
        {
            throw NotInPreGTIS45Metadata("GetPCFGParameterName");
        }

        public int GetPCFGParameterID(string parameterName)
        {
            throw NotInPreGTIS45Metadata("GetPCFGParameterID");
        }

        public string GetPCFGParameterUnit(int parameterID)
        {
            throw NotInPreGTIS45Metadata("GetPCFGParameterUnit");
        }

        public string GetPCFGVersionValue()
        {
            throw NotInPreGTIS45Metadata("GetPCFGVersionValue");
        }

        public bool LoadDataPackFaultInfoXml()
        {
            throw NotInPreGTIS45Metadata("LoadDataPackFaultInfoXml");
        }

        public Dictionary<string, int> GetConfigParameterIDsForFAT()
        {
            throw NotInPreGTIS45Metadata("GetConfigParameterIDsForFAT");
        }

        public ISpecialFeatureInformations GetSupportedSpecialFeaturesForSystem(int connectionId)
        {
            throw NotInPreGTIS45Metadata("GetSupportedSpecialFeaturesForSystem");
        }

        public string GetModuleType(string productId, string ecuName, long harnessKeyInstance)
        {
            // Unlike GetModuleType(int), which reads the metadata database, both string overloads
            // throw.
            throw NotInPreGTIS45Metadata("GetModuleType");
        }

        public string GetModuleType(string productId, long harnessKeyInstance)
        {
            throw NotInPreGTIS45Metadata("GetModuleType");
        }

        public string GetARAFaultCodesEligibleTodisplayPopup()
        {
            throw NotInPreGTIS45Metadata("GetARAFaultCodesEligibleTodisplayPopup");
        }

        public string GetAPTFaultCodesEligibleTodisplayPopup()
        {
            throw NotInPreGTIS45Metadata("GetAPTFaultCodesEligibleTodisplayPopup");
        }

        public string GetCBDTFaultCodesEligibleTodisplayPopup()
        {
            throw NotInPreGTIS45Metadata("GetCBDTFaultCodesEligibleTodisplayPopup");
        }

        public string GetNSSTFaultCodesEligibleTodisplayPopup()
        {
            throw NotInPreGTIS45Metadata("GetNSSTFaultCodesEligibleTodisplayPopup");
        }

        public string GetDSOHFaultCodesEligibleTodisplayPopup()
        {
            throw NotInPreGTIS45Metadata("GetDSOHFaultCodesEligibleTodisplayPopup");
        }

        public IProductInformation GetProductInformationForGuidanzImage(string ImageProductId, long harnessKeyInstance)
        {
            throw NotInPreGTIS45Metadata("GetProductInformationForGuidanzImage");
        }

        public bool IsMY21EngineProgram(string EngineProgram)
        {
            throw NotInPreGTIS45Metadata("IsMY21EngineProgram");
        }

        public Dictionary<int, string> GetPGNDMInformation()
        {
            throw NotInPreGTIS45Metadata("GetPGNDMInformation");
        }

        /// <summary>
        /// Returns the exception rather than throwing it, so each caller writes throw
        /// NotInPreGTIS45Metadata(...) and the compiler sees that members with a return value end
        /// there. The stack trace is taken at that throw, so it points at the calling member. For
        /// example, "SetPhase" gives the message "SetPhase is not part of the pre-GTIS4.5
        /// metadata."
        /// </summary>
        private static NotSupportedException NotInPreGTIS45Metadata(string member)
        {
            return new NotSupportedException(member + " is not part of the pre-GTIS4.5 metadata.");
        }
    }
}
