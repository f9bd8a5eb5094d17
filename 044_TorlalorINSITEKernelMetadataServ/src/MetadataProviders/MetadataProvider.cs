/*
 * Builds the four providers once from the given paths and hands them out. It also assembles
 * definition objects by joining the ICL data-file provider's properties or member ids with the XML
 * provider's names. Each Get call builds a new object, so any caching is left to callers such as
 * ParameterDefinitions.
 */
namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders
{
    using Torlalor.INSITE.Kernel.ECMServicesAPI;
    using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
    using Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.DataDefinitions;

    /// <summary>
    /// The pre-GTIS4.5 metadata: products and systems from the metadata database, parameters,
    /// arrays and usages from the ICL data files, their names from the XML resources.
    /// </summary>
    internal class MetadataProvider
    {
        private DatabaseMetadataProvider databaseMetadataProvider;

        private SystemMetadataProvider systemMetadataProvider;

        private DatafileMetadataProvider datafileMetadataProvider;

        private XMLMetadataProvider xmlMetadataProvider;

        /// <exception cref="System.Exception">
        /// The database cannot be opened, the ICL data-files folder does not exist
        /// (ECMServicesException) or an XML resource file is missing (FileNotFoundException).
        /// </exception>
        public MetadataProvider(string metadataDatabasePath, string xmlResourcesFolderPath, string datapack_xmlResourcesFolderPath, string iclDatafilesFolderPath)
        {
            // The database provider comes first because the system provider is built on it; if the
            // database cannot be opened, none of the later providers are created.
            this.databaseMetadataProvider = new DatabaseMetadataProvider(metadataDatabasePath);
            this.systemMetadataProvider = new SystemMetadataProvider(this.databaseMetadataProvider);
            this.datafileMetadataProvider = new DatafileMetadataProvider(iclDatafilesFolderPath);
            this.xmlMetadataProvider = new XMLMetadataProvider(xmlResourcesFolderPath, datapack_xmlResourcesFolderPath);
        }

        public DatabaseMetadataProvider DatabaseMetadataProvider
        {
            get { return this.databaseMetadataProvider; }
        }

        public SystemMetadataProvider SystemMetadataProvider
        {
            get { return this.systemMetadataProvider; }
        }

        public DatafileMetadataProvider DatafileMetadataProvider
        {
            get { return this.datafileMetadataProvider; }
        }

        public XMLMetadataProvider XMLMetadataProvider
        {
            get { return this.xmlMetadataProvider; }
        }

        public IParameterDefinition GetParameterDefinition(int ecuType, int parameterId)
        {
            // The token properties are read before the name, so a token the data file lacks throws
            // before the XML resources are consulted.
            IParameterProperties properties = this.datafileMetadataProvider.GetTokenProperties(parameterId, ecuType);
            return new ParameterDefinition(properties, this.xmlMetadataProvider.GetParameterDisplayName(parameterId, ecuType));
        }

        public IUnitDefinition GetUnitDefinition(int unitId)
        {
            // Both names are looked up anew on every call.
            return new UnitDefinition(unitId, this.xmlMetadataProvider.GetUnitShortName(unitId), this.xmlMetadataProvider.GetUnitLongName(unitId));
        }

        public IArrayDefinition GetArrayDefinition(int arrayId, int detectType)
        {
            return new ArrayDefinition(arrayId, detectType, this.xmlMetadataProvider.GetArrayName(arrayId), this.datafileMetadataProvider.GetParametersForArray(arrayId, detectType));
        }

        public IUsageDefinition GetUsageDefinition(int ecuType, int usageId)
        {
            // The ECU type goes into the usage's detect type, since a pre-GTIS4.5 ECU type is its
            // ICL detect type.
            return new UsageDefinition(usageId, ecuType, this.xmlMetadataProvider.GetUsageName(usageId, ecuType), this.datafileMetadataProvider.GetUsageParameters(usageId, ecuType));
        }
    }
}
