/*
 * Reads the metadata database through one DatabaseReader and turns its rows into ids, names and
 * definition objects for parameters, features, arrays, simulators, faults, systems and smart
 * devices. Every read goes through Query, which logs a failing query and returns null for it, so a
 * failed read reaches callers as null, 0, an empty string or an empty list. The system information
 * is built on its first use and then kept for the life of the object, while the other lookups
 * query the database on each call. CleanUp disposes the reader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.MetadataServices.MetadataProviders
{
    /// <summary>
    /// Reads the metadata database: parameters, features, arrays, systems and smart devices. A
    /// query on a table the database does not hold finds nothing.
    /// </summary>
    internal class DatabaseMetadataProvider : DisposableObject
    {
        /// <summary>
        /// Each ? placeholder in these queries is handed to the reader together with the values
        /// passed to Query, and they appear in the order those values are given.
        /// </summary>
        private const string ParameterKeyByNameQuery = "SELECT ParameterKey FROM Parameters WHERE Name = ?";
        /// <summary>
        /// Rows with an empty ParameterKey are left out, and the ids come back in the order the
        /// database sorts ParameterKey.
        /// </summary>
        private const string ParameterKeysByEcuQuery = "SELECT ParameterKey FROM Parameters WHERE EcuId = ? AND ParameterKey != '' ORDER BY ParameterKey";
        private const string FeatureQuery = "SELECT Name, Type FROM Features WHERE Id = ?";
        /// <summary>
        /// Joins a feature to its sub-features, then to their parameter links, then to Parameters.
        /// DISTINCT keeps each ParameterKey once even when several sub-features share a parameter.
        /// The same query serves arrays through the FeatureId of the array row.
        /// </summary>
        private const string FeatureParametersQuery = "SELECT DISTINCT Parameters.ParameterKey FROM SubFeatures INNER JOIN SubFeatureParameters ON SubFeatures.Id = SubFeatureParameters.SubFeaturesId INNER JOIN Parameters ON SubFeatureParameters.ParameterId = Parameters.Id WHERE SubFeatures.ParentFeatureId = ?";
        private const string ArrayQuery = "SELECT Label, FeatureId FROM Array WHERE Id = ?";
        /// <summary>
        /// An array belongs to an ECU only through its feature, so the join keeps only those arrays
        /// whose feature has the EcuId being asked for.
        /// </summary>
        private const string ArrayIdsByEcuQuery = "SELECT Array.Id FROM Array INNER JOIN Features ON Array.FeatureId = Features.Id WHERE Features.EcuId = ?";
        /// <summary>
        /// Ordering by family, then engine ECUs first (IsEngine descending), then by name makes the
        /// first row of each family the one SystemInformations takes as the primary ECU.
        /// </summary>
        private const string SystemsQuery = "SELECT Family.Id AS SystemType, Family.Name AS ProductId, Ecu.Name AS ECUId, Ecu.IsEngine AS IsEngine FROM Family INNER JOIN Ecu ON Ecu.FamilyId = Family.Id ORDER BY Family.Id, Ecu.IsEngine DESC, Ecu.Name";

        private readonly string databasePath;
        private readonly DatabaseReader reader;
        /// <summary>
        /// Holds nothing until SystemInformations first builds it; after that it holds the list for
        /// the life of the object.
        /// </summary>
        private List<ISystemInformation> systemInformations;

        public DatabaseMetadataProvider(string metadataDatabasePath)
        {
            this.databasePath = metadataDatabasePath;
            this.reader = new DatabaseReader(metadataDatabasePath);
        }

        /// <summary>The metadata database file; empty when there is none.</summary>
        public string GetFileName()
        {
            // A null path given to the constructor comes back as an empty string.
            return this.databasePath ?? string.Empty;
        }

        #region Parameters

        /// <summary>
        /// The Parameters row of a parameter id (ParameterKey); null for an unknown id.
        /// </summary>
        public DataRow GetParameterProperties(int parameterId)
        {
            // The id is put into the query text with string.Format rather than passed as a value.
            // When rows are found, only the first one is used.
            DataTable table = this.Query(string.Format(MetadataDatabaseQueries.GetParameterPropertiesQuery, parameterId));
            return table != null && table.Rows.Count > 0 ? table.Rows[0] : null;
        }

        /// <summary>The id (ParameterKey) of the parameter with this name; 0 for an unknown name.</summary>
        public int GetParameterId(string parameterName)
        {
            // A null name is sent as an empty string. When several parameters share a name, only
            // the first row found counts.
            DataTable table = this.Query(ParameterKeyByNameQuery, parameterName ?? string.Empty);
            return table != null && table.Rows.Count > 0 ? Convert.ToInt32(table.Rows[0]["ParameterKey"]) : 0;
        }

        /// <summary>The ids of the parameters of one ECU (Ecu.Id).</summary>
        public IList<int> GetParameterIds(int ecuType)
        {
            return this.ReadIds(this.Query(ParameterKeysByEcuQuery, ecuType), "ParameterKey");
        }

        /// <summary>The names of the non-standard parameters.</summary>
        public IList<string> GetNonStandardParameterNames()
        {
            DataTable table = this.Query(MetadataDatabaseQueries.GetNonStandardParametersQuery);
            // A failed query gives an empty list rather than null.
            return table == null ? new List<string>() : table.Rows.Cast<DataRow>().Select(row => Convert.ToString(row["Name"])).ToList();
        }

        #endregion

        #region Features and arrays

        /// <summary>
        /// A feature and the parameters of its sub-features; null for an unknown feature.
        /// </summary>
        public IFeatureDefinition GetFeatureDefinition(int ecuType, int featureId)
        {
            DataTable table = this.Query(FeatureQuery, featureId);
            if (table == null || table.Rows.Count == 0)
            {
                return null;
            }
            // The parameters come from the sub-features whose ParentFeatureId is this feature. If
            // that second query fails, the list is left empty and the feature is still returned.
            IList<int> parameters = this.ReadIds(this.Query(FeatureParametersQuery, featureId), "ParameterKey");
            return new FeatureDefinition(featureId, Convert.ToInt32(table.Rows[0]["Type"]), Convert.ToString(table.Rows[0]["Name"]), parameters, new List<int>(), new List<int>());
        }

        /// <summary>
        /// An array and the parameters of its feature; null for an unknown array.
        /// </summary>
        public IArrayDefinition GetArrayDefinition(int arrayId, int detectType, string name)
        {
            DataTable table = this.Query(ArrayQuery, arrayId);
            if (table == null || table.Rows.Count == 0)
            {
                return null;
            }
            // The parameters of the array are those of its feature. They are found with the same
            // query that features use, keyed by the FeatureId of the array row.
            IList<int> parameters = this.ReadIds(this.Query(FeatureParametersQuery, table.Rows[0]["FeatureId"]), "ParameterKey");
            // A name from the caller takes precedence, and a null or empty name falls back to the
            // Label of the row.
            return new ArrayDefinition(arrayId, detectType, string.IsNullOrEmpty(name) ? Convert.ToString(table.Rows[0]["Label"]) : name, parameters);
        }

        public IList<int> GetArrayIds(int ecuType)
        {
            return this.ReadIds(this.Query(ArrayIdsByEcuQuery, ecuType), "Id");
        }

        #endregion

        #region Simulators and faults

        /// <summary>The simulators: their data set identifier is their simulator type.</summary>
        public IList<ISimulatorInformation> GetSimulatorInformations()
        {
            List<ISimulatorInformation> simulators = new List<ISimulatorInformation>();
            // A failed query gives an empty list. Each row gives one simulator, built from its
            // DataSetIdentifier and its Name.
            DataTable table = this.Query(MetadataDatabaseQueries.GetSimulatorInformationsQuery);
            if (table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    simulators.Add(new SimulatorInformation(Convert.ToInt32(row["DataSetIdentifier"]), Convert.ToString(row["Name"])));
                }
            }
            return simulators;
        }

        /// <summary>The fault of the UDS fault table with this code; null for an unknown code.</summary>
        public IFaultInformation GetFaultInformation(int ecuType, int faultCode)
        {
            // The fault code is put into the query text with string.Format, and only the first row
            // is read.
            DataTable table = this.Query(string.Format(MetadataDatabaseQueries.GetFaultInformationQueryFormat, faultCode));
            if (table == null || table.Rows.Count == 0)
            {
                return null;
            }
            FaultInformation information = new FaultInformation(faultCode, ecuType);
            // Description is read only when the result has a column of that name. Otherwise the
            // information carries just the code and the ECU type.
            if (table.Columns.Contains("Description"))
            {
                information.Description = Convert.ToString(table.Rows[0]["Description"]);
            }
            return information;
        }

        /// <summary>The fault codes (Attribute1) a fault-code query finds, comma separated.</summary>
        public string GetFaultCodes(string faultCodesQuery)
        {
            DataTable table = this.Query(faultCodesQuery);
            // A failed query gives an empty string. Otherwise each row adds one code, so rows
            // holding 12, 34 and 56 give "12,34,56", and a null Attribute1 adds an empty entry.
            return table == null ? string.Empty : string.Join(",", table.Rows.Cast<DataRow>().Select(row => Convert.ToString(row["Attribute1"])));
        }

        /// <summary>The parameter names the FAT format rules hold.</summary>
        public IList<string> GetFATParameterNames()
        {
            DataTable table = this.Query(MetadataDatabaseQueries.GetFATParamaterQuery);
            return table == null ? new List<string>() : table.Rows.Cast<DataRow>().Select(row => Convert.ToString(row["Value"])).ToList();
        }

        public IList<string> GetMY21EnginePrograms()
        {
            DataTable table = this.Query(MetadataDatabaseQueries.GetMy21EngineProgram);
            // A failed query gives an empty list, and each EOLProgram value is taken as text.
            return table == null ? new List<string>() : table.Rows.Cast<DataRow>().Select(row => Convert.ToString(row["EOLProgram"])).ToList();
        }

        #endregion

        #region Systems and smart devices

        public ISystemInformation GetSystemInformation(int systemType)
        {
            // Returns the first system of this type, or null when there is none.
            return this.SystemInformations.FirstOrDefault(system => system.SystemType == systemType);
        }

        public IList<ISystemInformation> GetSystemInformationByProductId(string productId, string ecuId)
        {
            // Returns an empty list when no system matches both the product id and the ECU id.
            return this.SystemInformations.Where(system => system.PrimaryProductId == productId && system.PrimaryECUId == ecuId).ToList();
        }

        public IList<ISystemInformation> GetSystemInformationByECUId(string ecuId)
        {
            return this.SystemInformations.Where(system => system.PrimaryECUId == ecuId).ToList();
        }

        public ISystemInformation GetSystemInformationByECUId(string primaryECUId, string secondaryProductId)
        {
            // Returns the first system whose primary ECU matches and whose secondary product ids
            // contain the given id, or null when there is none.
            return this.SystemInformations.FirstOrDefault(system => system.PrimaryECUId == primaryECUId && system.SecondaryProductIds.Contains(secondaryProductId));
        }

        public ISystemInformation GetSystemInformationByProductId(string productId, string ecuId, string secondaryECUId)
        {
            // The secondary ECU ids that this test checks are the ones SystemInformations adds
            // from the non-primary rows of each family.
            return this.SystemInformations.FirstOrDefault(system => system.PrimaryProductId == productId && system.PrimaryECUId == ecuId && system.SecondaryECUIds.Contains(secondaryECUId));
        }

        public IList<string> GetPrimaryProductIds()
        {
            // Each product id appears once, even when several systems share it.
            return this.SystemInformations.Select(system => system.PrimaryProductId).Distinct().ToList();
        }

        public IList<string> GetPrimaryECUIds()
        {
            return this.SystemInformations.Select(system => system.PrimaryECUId).Distinct().ToList();
        }

        public bool IsSupportedSmartDevice(int sourceAddress)
        {
            // True only when a smart device row matches the address. A failed query counts as an
            // unsupported device.
            return this.GetSmartDeviceInformation(sourceAddress) != null;
        }

        /// <summary>
        /// The smart device whose device index is this source address; null when there is none.
        /// </summary>
        public ISmartDeviceInformation GetSmartDeviceInformation(int sourceAddress)
        {
            // Reads the whole smart device table on each call and searches it in memory.
            DataTable table = this.Query(MetadataDatabaseQueries.GetSmartDeviceInfoQuery);
            if (table == null)
            {
                return null;
            }
            // The first row whose DeviceIndex equals the source address is used when several rows
            // share one.
            DataRow row = table.Rows.Cast<DataRow>().FirstOrDefault(device => Convert.ToInt32(device["DeviceIndex"]) == sourceAddress);
            if (row == null)
            {
                return null;
            }
            SmartDeviceInformation information = new SmartDeviceInformation();
            information.SourceAddress = sourceAddress;
            // MiddleTierType becomes the detect type and ModuleType becomes the ECU type.
            information.DetectType = Convert.ToInt32(row["MiddleTierType"]);
            information.ECUType = Convert.ToInt32(row["ModuleType"]);
            information.Name = Convert.ToString(row["Name"]);
            return information;
        }

        public IList<ISystemInformation> GetSystemInformations()
        {
            // Returns the cached list itself, so a caller that changes it also changes what later
            // lookups see.
            return this.SystemInformations;
        }

        /// <summary>
        /// The systems: each family with its engine ECU as the primary ECU and its other ECUs as
        /// secondary ones; read once.
        /// </summary>
        private List<ISystemInformation> SystemInformations
        {
            get
            {
                // The list is built only once. A failed query caches an empty list, so the
                // database is not asked for systems again.
                if (this.systemInformations == null)
                {
                    List<ISystemInformation> systems = new List<ISystemInformation>();
                    DataTable table = this.Query(SystemsQuery);
                    if (table != null)
                    {
                        foreach (DataRow row in table.Rows)
                        {
                            int systemType = Convert.ToInt32(row["SystemType"]);
                            // Rows arrive grouped by family, so the first row of a family creates
                            // the system, with that row's ProductId and ECU as primary. The cast
                            // holds because this list only ever receives SystemInformation
                            // objects.
                            SystemInformation system = (SystemInformation)systems.FirstOrDefault(known => known.SystemType == systemType);
                            if (system == null)
                            {
                                systems.Add(new SystemInformation(systemType, Convert.ToString(row["ProductId"]), Convert.ToString(row["ECUId"])));
                            }
                            else
                            {
                                // Each later row of the same family adds its ECU as a secondary
                                // ECU. For example, rows (1, X, E1), (1, X, E2) and (2, Y, E3)
                                // give system 1 with primary E1 and secondary E2, and system 2
                                // with primary E3.
                                system.SecondaryECUIds.Add(Convert.ToString(row["ECUId"]));
                            }
                        }
                    }
                    this.systemInformations = systems;
                }
                return this.systemInformations;
            }
        }

        #endregion

        /// <summary>
        /// The first table of a query; null when the query fails (for one, on a table the database
        /// does not hold).
        /// </summary>
        private DataTable Query(string query, params object[] values)
        {
            try
            {
                // Only the first table of the returned data set is used, and a null or empty data
                // set gives null.
                DataSet dataSet = this.reader.GetData(query, values);
                return dataSet != null && dataSet.Tables.Count > 0 ? dataSet.Tables[0] : null;
            }
            catch (Exception e)
            {
                // Any exception is logged along with the query text and turned into null, so
                // callers treat a failing query the same way as one that finds nothing.
                Logger.Log(MessageType.Error, string.Format("Metadata query failed: {0} ({1})", query, e.Message));
                return null;
            }
        }

        /// <summary>
        /// A null table gives an empty list.
        /// </summary>
        private IList<int> ReadIds(DataTable table, string column)
        {
            List<int> ids = new List<int>();
            if (table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    // Each value is converted with Convert.ToInt32, so a text key such as "42"
                    // becomes 42.
                    ids.Add(Convert.ToInt32(row[column]));
                }
            }
            return ids;
        }

        protected override void CleanUp()
        {
            // Disposes the one reader that the constructor created.
            this.reader.Dispose();
        }
    }
}
