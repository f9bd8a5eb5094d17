using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Torlalor.INSITE.CCL.UnitOfMeasure;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions;
using Torlalor.INSITE.Kernel.MetadataServices.Logging;
using Torlalor.INSITE.Kernel.MetadataServices.MetadataProviders;

namespace Torlalor.INSITE.Kernel.MetadataServices
{
    /// <summary>
    /// Builds the metadata's definitions from its three sources: the metadata database, the XML
    /// resources (names, units, enumerations) and the configuration (PCFG). A parameter the
    /// database defines is a Database definition; one only the configuration defines is a PCFG
    /// definition.
    /// </summary>
    internal class MetadataProvider : DisposableObject
    {
        /// <summary>The unit-system codes of the tool.</summary>
        internal static class TT5service
        {
            public const string SICodes = "SI";
        }

        /// <summary>What the tool gives the metadata: the unit-of-measure converter.</summary>
        internal class ApplicationContext
        {
            public IUOMGTIS4 UOMFactoryGTIS4 { get; set; }
        }

        private static readonly ApplicationContext appContext = new ApplicationContext();
        private static readonly MetadataLog log = new MetadataLog();

        private readonly DatabaseMetadataProvider databaseProvider;
        private readonly XMLMetadataProvider xmlProvider;
        private readonly IConfigMetadataProvider configProvider;

        public MetadataProvider(DatabaseMetadataProvider databaseProvider, XMLMetadataProvider xmlProvider, IConfigMetadataProvider configProvider)
        {
            this.databaseProvider = databaseProvider;
            this.xmlProvider = xmlProvider;
            this.configProvider = configProvider;
            Enumeration.Provider = this;
            SequenceReader.ConfigMetadataProvider = configProvider;
        }

        public static ApplicationContext AppContext
        {
            get { return appContext; }
        }

        public static MetadataLog Log
        {
            get { return log; }
        }

        public DatabaseMetadataProvider DatabaseProvider
        {
            get { return this.databaseProvider; }
        }

        public XMLMetadataProvider XmlProvider
        {
            get { return this.xmlProvider; }
        }

        public IConfigMetadataProvider ConfigProvider
        {
            get { return this.configProvider; }
        }

        #region Parameters

        /// <summary>
        /// The definition of a parameter: from its database row, else from the configuration;
        /// null for an id neither knows.
        /// </summary>
        public IParameterDefinition GetParameterDefinition(int ecuType, int parameterId)
        {
            DataRow row = this.databaseProvider.GetParameterProperties(parameterId);
            if (row != null)
            {
                return new ParameterDefinition(this.ReadParameterProperties(row, ecuType, parameterId), Convert.ToString(row["Name"]));
            }
            IConfigParameterInformation information = this.GetConfigParameterInformation(parameterId);
            return information != null ? new ConfigParameterDefinition(information, information.Name) : null;
        }

        /// <summary>
        /// The definition of a J1939 broadcast parameter: the parameter whose id is the SPN, when
        /// it is broadcast in this PGN.
        /// </summary>
        public IParameterDefinition GetJ1939BroadcastParameterDefinition(int pgnId, int spnId)
        {
            DataRow row = this.databaseProvider.GetParameterProperties(spnId);
            if (row == null || row["PGN"] == DBNull.Value || Convert.ToInt32(row["PGN"]) != pgnId)
            {
                return null;
            }
            return new ParameterDefinition(this.ReadParameterProperties(row, 0, spnId), Convert.ToString(row["Name"]));
        }

        public bool IsParameterSupported(int ecuType, int parameterId)
        {
            return this.GetParameterDefinedBy(ecuType, parameterId) != ParameterDefinitionType.Undefined;
        }

        public bool IsParameterSupportedInArray(int ecuType, int parameterId, int arrayId)
        {
            IArrayDefinition array = this.CreateArrayDefinition(arrayId, ecuType);
            return array != null && array.Parameters.Contains(parameterId);
        }

        public IParameterGroup GetParameters(int ecuType)
        {
            return new ParameterGroup(ecuType, this.databaseProvider.GetParameterIds(ecuType));
        }

        /// <summary>The non-standard parameters the database names, by id.</summary>
        public IParameterGroup GetNonStandardParameters()
        {
            IEnumerable<int> ids = this.databaseProvider.GetNonStandardParameterNames().Select(name => this.GetParameterId(name)).Where(id => id != 0);
            return new ParameterGroup(0, ids);
        }

        /// <summary>
        /// The metadata holds no access rules for its parameters; its only rules are the write
        /// limits the configuration gives a parameter (its engineering Min and Max).
        /// </summary>
        public bool ParameterHasRule(int parameterId, int ecuType, AccessType accessType)
        {
            return this.GetRulesForParameter(parameterId, ecuType, accessType).Any();
        }

        public IEnumerable<IParameterRule> GetRulesForParameter(int parameterId, int detectType, AccessType accessType)
        {
            // The configuration's limits were read into EngrMin and EngrMax and handed on by nothing.
            IConfigParameterInformation information = this.GetConfigParameterInformation(parameterId);
            if (information == null || accessType != AccessType.Write || information.EngrMin >= information.EngrMax)
            {
                return new List<IParameterRule>();
            }
            return new List<IParameterRule>
            {
                new ComplexRule(AccessType.Write, information.EngrMin.ToString("R", CultureInfo.InvariantCulture), RuleType.Lower, 0),
                new ComplexRule(AccessType.Write, information.EngrMax.ToString("R", CultureInfo.InvariantCulture), RuleType.Upper, 0)
            };
        }

        public IParameterGroup GetParametersWithRules(int ecuType, AccessType accessType)
        {
            return new ParameterGroup(ecuType, this.databaseProvider.GetParameterIds(ecuType).Where(id => this.ParameterHasRule(id, ecuType, accessType)));
        }

        /// <summary>
        /// A parameter is non-standard when its database row carries a non-standard mask.
        /// </summary>
        public bool IsParameterNonStandard(int parameterId, int detectType, NonStandardEntityUserAction userAction)
        {
            DataRow row = this.databaseProvider.GetParameterProperties(parameterId);
            return row != null && row["NonStandard"] != DBNull.Value && Convert.ToInt64(row["NonStandard"]) != 0;
        }

        /// <summary>
        /// The metadata holds no expressions for reading or creating non-standard parameters.
        /// </summary>
        public INonStandardParameterInfo GetNonStandardParameterInformation(int parameterId, int detectType)
        {
            return null;
        }

        /// <summary>
        /// The configuration name of a parameter, else its name in the database; null for an
        /// unknown id.
        /// </summary>
        public string GetParameterConfigName(int parameterId)
        {
            string name = this.configProvider != null ? this.configProvider.GetParameterConfigName(parameterId) : null;
            if (name == null)
            {
                DataRow row = this.databaseProvider.GetParameterProperties(parameterId);
                name = row != null ? Convert.ToString(row["Name"]) : null;
            }
            return name;
        }

        /// <summary>
        /// The id of a parameter by its configuration name, else by its name in the database; 0
        /// for an unknown name.
        /// </summary>
        public int GetParameterId(string parameterConfigName)
        {
            int parameterId = this.configProvider != null ? this.configProvider.GetParameterId(parameterConfigName) : 0;
            return parameterId != 0 ? parameterId : this.databaseProvider.GetParameterId(parameterConfigName);
        }

        public ParameterDefinitionType GetParameterDefinedBy(int detectType, int parameterId)
        {
            if (this.databaseProvider.GetParameterProperties(parameterId) != null)
            {
                return ParameterDefinitionType.Database;
            }
            return this.GetConfigParameterInformation(parameterId) != null ? ParameterDefinitionType.PCFG : ParameterDefinitionType.Undefined;
        }

        /// <summary>
        /// The properties of a database parameter: its unit (UOM holds the unit id) and the unit's
        /// family from the units resource; the decimals of its scaling; writable when the
        /// configuration makes it adjustable.
        /// </summary>
        private ParameterProperties ReadParameterProperties(DataRow row, int ecuType, int parameterId)
        {
            ParameterProperties properties = new ParameterProperties();
            properties.ParameterId = parameterId;
            properties.DetectType = ecuType;
            properties.DefinitionType = ParameterDefinitionType.Database;
            int unitId;
            properties.UnitId = int.TryParse(Convert.ToString(row["UOM"]), out unitId) ? unitId : 0;
            properties.UnitFamilyId = properties.UnitId != 0 ? this.xmlProvider.GetUnitFamilyId(properties.UnitId) : 0;
            string scaling = row["Scaling"] == DBNull.Value ? "1" : Convert.ToDouble(row["Scaling"]).ToString("R", CultureInfo.InvariantCulture);
            int point = scaling.IndexOf('.');
            properties.Decimal = point < 0 ? 0 : scaling.Length - point - 1;
            properties.Precision = properties.Decimal;
            properties.DataType = properties.Decimal > 0 ? ParameterValueType.Decimal : ParameterValueType.Integer;
            properties.Size = row["NumberOfBits"] == DBNull.Value ? 0 : (Convert.ToInt32(row["NumberOfBits"]) + 7) / 8;
            properties.DisplayFormat = "{0:f" + properties.Decimal.ToString(CultureInfo.InvariantCulture) + "}";
            IConfigParameterInformation information = this.GetConfigParameterInformation(parameterId);
            properties.IsWritable = information != null && information.IsAdjustable;
            return properties;
        }

        private IConfigParameterInformation GetConfigParameterInformation(int parameterId)
        {
            return this.configProvider != null ? this.configProvider.GetParameterInformation(parameterId) : null;
        }

        #endregion

        #region Enumerations, features and arrays

        /// <summary>
        /// An enumeration with its display values from the enumeration resource; a dynamic one
        /// when an ECU reports its values. Null for an enumeration the metadata does not hold.
        /// </summary>
        public IEnumeration CreateEnumeration(int enumerationId, int connectionId, int ecuId)
        {
            IDictionary<int, string> values = this.xmlProvider.GetEnumerationDisplayValues(enumerationId);
            if (this.xmlProvider.IsEnumerationDynamic(enumerationId))
            {
                return new DynamicEnumeration(enumerationId, values, connectionId, ecuId);
            }
            return values.Count != 0 ? new Enumeration(enumerationId, values, connectionId, ecuId) : null;
        }

        public IFeatureDefinition CreateFeatureDefinition(int ecuType, int featureId)
        {
            return this.databaseProvider.GetFeatureDefinition(ecuType, featureId);
        }

        public IArrayDefinition CreateArrayDefinition(int arrayId, int detectType)
        {
            return this.databaseProvider.GetArrayDefinition(arrayId, detectType, this.xmlProvider.GetArrayName(arrayId));
        }

        /// <summary>
        /// The metadata holds no CoreII array information.
        /// </summary>
        public ICoreIIArrayInformation GetCoreIIArrayInformation(int arrayId)
        {
            return null;
        }

        #endregion

        protected override void CleanUp()
        {
            this.databaseProvider.Dispose();
        }
    }
}
