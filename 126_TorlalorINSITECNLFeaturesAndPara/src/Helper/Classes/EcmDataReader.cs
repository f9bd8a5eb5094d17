/*
 * Serves the data object model's reads and the configuration's writes from one kernel connection.
 * The constructor resolves the ECM services and the connection number, and it makes the first
 * system's primary ECU the active module. Every read and write is scoped by that active module,
 * which SetActiveModule and WriteGroup change. Parameter values are cached per module:
 * ReadParameter fills the cache, and the value, limit and name lookups reuse it, reading only ids
 * not cached yet. Data services are made once per module and reused until UnInitilize clears both
 * caches, while metadata lookups go to the metadata services on every call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures;
using Torlalor.INSITE.Kernel;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using KernelParameter = Torlalor.INSITE.Kernel.ECMServicesAPI.IParameter;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Classes
{
    /// <summary>
    /// The data reader of the features and parameters data object model over the kernel: the
    /// modules are the ECUs of the connection, values come from the ECU's data service, names,
    /// units, enumerations, usages and features from the metadata services. Writes go through the
    /// same data service.
    /// </summary>
    internal class EcmDataReader : IDataReader, EcmConfiguration.IDataWriter
    {
        /// <summary>
        /// Cast from the kernel's ecmServices automation service in the constructor; every
        /// connection, data service and metadata lookup goes through it.
        /// </summary>
        private IECMServices ecmServices;
        /// <summary>
        /// The connection number parsed from the constructor's string, so "7" gives 7 and a
        /// non-numeric string makes the constructor throw.
        /// </summary>
        private readonly int connectionId;
        /// <summary>
        /// One data service per module id, so switching to another module and back reuses the
        /// service made for it the first time.
        /// </summary>
        private readonly Dictionary<int, IECUDataService> dataServices = new Dictionary<int, IECUDataService>();
        /// <summary>The parameters last read, by module and parameter id.</summary>
        private readonly Dictionary<int, Dictionary<string, KernelParameter>> parameters = new Dictionary<int, Dictionary<string, KernelParameter>>();
        /// <summary>
        /// Stays 0 when the connection has no systems at construction, until SetActiveModule or
        /// WriteGroup sets it.
        /// </summary>
        private int activeModuleId;
        private DataSource dataSource = DataSource.ECM;

        public EcmDataReader(IKernel kernel, string connectionId)
        {
            // ecmServices must be set before Connection is read, because Connection looks the
            // connection up through it.
            this.ecmServices = (IECMServices)kernel.GetAutomationService(AutomationServices.ecmServices);
            this.connectionId = int.Parse(connectionId, CultureInfo.InvariantCulture);
            IConnection connection = this.Connection;
            // With no connection, no systems list or an empty one, no module is made active here.
            if (connection != null && connection.Systems != null && connection.Systems.Count > 0)
            {
                this.activeModuleId = connection.Systems[0].PrimaryECUId;
            }
        }

        #region Connection and services

        private IConnection Connection
        {
            // Looked up again on each access, so every call sees the connection the kernel
            // currently holds for this number.
            get { return this.ecmServices.Connections.GetConnection(this.connectionId); }
        }

        private IMetadataServices Metadata
        {
            get { return this.ecmServices.MetadataServices; }
        }

        /// <summary>The ECUs of the connection's systems.</summary>
        private IEnumerable<IECU> ECUs
        {
            get
            {
                IConnection connection = this.Connection;
                // A missing connection or systems list gives no ECUs instead of throwing, so the
                // counts and lists built from this are empty.
                if (connection == null || connection.Systems == null)
                {
                    return Enumerable.Empty<IECU>();
                }
                // Flattens the ECUs of all systems in system order; ActiveECU, ReadModuleInfo and
                // ConnectedModulesCount all enumerate this afresh on each use.
                return connection.Systems.Cast<ISystem>().SelectMany(system => system.TorlalorECUs.Cast<IECU>());
            }
        }

        private IECU ActiveECU
        {
            // Null when no ECU of the connection has the active module id, for example while that
            // id is still 0.
            get { return this.ECUs.FirstOrDefault(ecu => ecu.Id == this.activeModuleId); }
        }

        /// <summary>The data service of the active module, made on first use.</summary>
        private IECUDataService DataService
        {
            get
            {
                IECUDataService dataService;
                // A new service is made for the connection and bound to the active module's ECU id
                // before it is stored, so each cached service reads only its own module.
                if (!this.dataServices.TryGetValue(this.activeModuleId, out dataService))
                {
                    dataService = this.ecmServices.GetDataServices(this.connectionId).AddECUDataService(this.connectionId);
                    dataService.ECUId = this.activeModuleId;
                    this.dataServices.Add(this.activeModuleId, dataService);
                }
                return dataService;
            }
        }

        private static int ToId(string parameterId)
        {
            // Ids travel as strings through the reader's interface but the kernel takes ints:
            // "1234" gives 1234, and a non-numeric id throws.
            return int.Parse(parameterId, CultureInfo.InvariantCulture);
        }

        private IParameterDefinition Definition(string parameterId)
        {
            // Null when the metadata has no definition for this module and id; the callers below
            // fall back to the read parameter or return a default.
            return this.Metadata.ParameterDefinitions.GetParameterDefinition(this.activeModuleId, ToId(parameterId));
        }

        /// <summary>The parameter as last read; read from the ECM when it was not read yet.</summary>
        private KernelParameter Parameter(string parameterId)
        {
            Dictionary<string, KernelParameter> moduleParameters = this.ModuleParameters;
            KernelParameter parameter;
            if (!moduleParameters.TryGetValue(parameterId, out parameter))
            {
                // A read with readFromECM set always stores a fresh entry under this id, so the
                // indexer on the next line finds the key.
                this.ReadParameter(parameterId, true);
                parameter = moduleParameters[parameterId];
            }
            return parameter;
        }

        private Dictionary<string, KernelParameter> ModuleParameters
        {
            get
            {
                Dictionary<string, KernelParameter> moduleParameters;
                // Made empty on the first use for each module, so the same parameter id in module
                // 1 and module 2 keeps two separate values.
                if (!this.parameters.TryGetValue(this.activeModuleId, out moduleParameters))
                {
                    moduleParameters = new Dictionary<string, KernelParameter>();
                    this.parameters.Add(this.activeModuleId, moduleParameters);
                }
                return moduleParameters;
            }
        }

        #endregion

        #region Reads

        public void ReadParameter(string parameterId, bool readFromECM)
        {
            // Without readFromECM a parameter already read keeps its value.
            if (readFromECM || !this.ModuleParameters.ContainsKey(parameterId))
            {
                // Replaces any cached entry for this id; an id not cached yet is read even when
                // readFromECM is false, with that flag passed on to the data service.
                this.ModuleParameters[parameterId] = this.DataService.ReadParameter(ToId(parameterId), readFromECM);
            }
        }

        public void ReadGroup(List<string> parameterIds, bool readFromECM)
        {
            foreach (string parameterId in parameterIds)
            {
                this.ReadParameter(parameterId, readFromECM);
            }
        }

        public void ReadGroupForGTIS(List<string> parameterIds, bool readFromECM)
        {
            this.ReadGroup(parameterIds, readFromECM);
        }

        public void ReadGroupWriteDependencies(IList<string> parameterIds, bool readFromECM)
        {
            // The string ids are converted to ints because the data service checks the group as an
            // int list passed by reference.
            IList<int> ids = parameterIds.Select(ToId).ToList();
            this.DataService.CheckGroupWriteDependencies(ref ids);
        }

        public string ReadDisplayValue(string parameterId)
        {
            return this.Parameter(parameterId).DisplayValue;
        }

        public string ReadRawValue(string parameterId)
        {
            // The invariant culture keeps a raw decimal such as 1.5 as "1.5" whatever the thread's
            // culture is.
            return Convert.ToString(this.Parameter(parameterId).RawValue, CultureInfo.InvariantCulture);
        }

        public TokenValue ReadValue(string parameterId)
        {
            KernelParameter parameter = this.Parameter(parameterId);
            // The raw value, display value and unit come from the same cached parameter; the unit
            // id is resolved to its English short name.
            return new TokenValue(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture), parameter.DisplayValue, this.Metadata.GetUnitShortNameInEnglish(parameter.UnitId));
        }

        public TokenLimitValue ReadLimitValue(string parameterId)
        {
            KernelParameter parameter = this.Parameter(parameterId);
            return new TokenLimitValue
            {
                MinValue = parameter.MinDisplayValue,
                MaxValue = parameter.MaxDisplayValue,
                MinValueParameterID = parameter.MinLimitParameterID,
                MaxValueParameterID = parameter.MaxLimitParameterID,
                RawMinValueForLimit = parameter.MinRawValueForLimit,
                RawMaxValueForLimit = parameter.MaxRawValueForLimit
            };
        }

        public TokenBlockedState ReadBlockedState(string parameterId, bool readFromECM, IFnPElement fnpElement)
        {
            // Each of the three flags is asked from the data service on every call; none of them
            // is cached.
            return new TokenBlockedState(this.ReadIsReadBlocked(parameterId), this.ReadIsWriteBlocked(parameterId), this.ReadIsWritable(parameterId));
        }

        public bool ReadIsReadBlocked(string parameterId)
        {
            return this.DataService.IsReadBlocked(ToId(parameterId));
        }

        public bool ReadIsWritable(string parameterId)
        {
            return this.DataService.IsWritable(ToId(parameterId));
        }

        public bool ReadIsWriteBlocked(string parameterId)
        {
            return this.DataService.IsWriteBlocked(ToId(parameterId));
        }

        /// <summary>The kernel keeps no GTIS locks.</summary>
        public bool ReadIsGtisLocked(string parameterId)
        {
            return false;
        }

        /// <summary>This reader reads the connection's modules.</summary>
        public bool IsDataReaderForTemplate()
        {
            return false;
        }

        public string ReadParameterName(string parameterId)
        {
            IParameterDefinition definition = this.Definition(parameterId);
            // Without a definition the name comes from the read parameter, which is read from the
            // ECM first if it is not cached.
            return definition != null ? definition.Name : this.Parameter(parameterId).Name;
        }

        public string ReadFeatureName(string featureId)
        {
            IFeatureDefinition definition = this.Metadata.FeatureDefinitions.GetFeatureDefinition(this.activeModuleId, ToId(featureId));
            // Null when the metadata has no feature definition for this id in the active module.
            return definition != null ? definition.Name : null;
        }

        /// <summary>The GTIS enable value is the parameter's raw value.</summary>
        public string ReadGtisValue(string parameterId)
        {
            return this.ReadRawValue(parameterId);
        }

        public FnPValueType ReadValueType(string parameterId)
        {
            IParameterDefinition definition = this.Definition(parameterId);
            if (definition == null)
            {
                // Without a definition the value type cannot be mapped, so Unknown is returned.
                return FnPValueType.Unknown;
            }
            switch (definition.ValueType)
            {
                case ParameterValueType.Enumeration:
                    return FnPValueType.List;
                case ParameterValueType.Decimal:
                    return FnPValueType.Double;
                case ParameterValueType.Integer:
                    return FnPValueType.Long;
                case ParameterValueType.String:
                    return FnPValueType.String;
                case ParameterValueType.DateTime:
                    return FnPValueType.DateTime;
                default:
                    // Any metadata value type not listed above maps to Numeric.
                    return FnPValueType.Numeric;
            }
        }

        public string GetDisplayFormat(int parameterId)
        {
            // The int id is turned back into a string so it goes through Definition, which parses
            // it again for the active module.
            IParameterDefinition definition = this.Definition(parameterId.ToString(CultureInfo.InvariantCulture));
            return definition != null ? definition.DisplayFormat : null;
        }

        /// <summary>The display texts of the parameter's enumeration and their values; empty for none.</summary>
        public Dictionary<string, double> GetEnumerationValue(string parameterId)
        {
            var values = new Dictionary<string, double>();
            IParameterDefinition definition = this.Definition(parameterId);
            // An EnumerationId of 0 is taken to mean the parameter has no enumeration, so no
            // lookup is made.
            IEnumeration enumeration = definition != null && definition.EnumerationId != 0
                ? this.Metadata.Enumerations.GetEnumeration(definition.EnumerationId, this.connectionId, this.activeModuleId)
                : null;
            if (enumeration != null)
            {
                foreach (int rawValue in enumeration.RawValues)
                {
                    // Keyed by display text, so when two raw values share one text the later wins:
                    // raw 1 and raw 2 both shown as "Off" leave "Off" mapped to 2.
                    values[enumeration.GetDisplayValueForEnum(rawValue)] = rawValue;
                }
            }
            return values;
        }

        /// <summary>A metadata without usage definitions gives no parameter a usage.</summary>
        public bool TokenHasUsage(string parameterId, UsageType usage)
        {
            IUsageDefinitions usages = this.Metadata.UsageDefinitions;
            // The usage enum is passed by its int value; a metadata without usage definitions
            // answers false instead of throwing.
            return usages != null && usages.ParameterHasUsage(this.activeModuleId, (int)usage, ToId(parameterId));
        }

        /// <summary>The metadata describes no feature exclusivity.</summary>
        public bool IsFeatureExclusivityFeatureSupported()
        {
            return false;
        }

        public Dictionary<int, List<FeatureExclusivityInfo>> GetFeatureExclusivityParameterData()
        {
            return new Dictionary<int, List<FeatureExclusivityInfo>>();
        }

        /// <summary>The connection's ECUs, the primary one first.</summary>
        public List<ModuleInfo> ReadModuleInfo()
        {
            // The order follows the ECUs, system by system; the marketing name is looked up for
            // each ECU by connection, ECU id and source address.
            return this.ECUs.Select(ecu => new ModuleInfo(ecu.Id, ecu.ECUDetectType, ecu.Name, ecu.SourceAddress,
                this.Metadata.GetServiceECMMarkettingName(this.connectionId, ecu.Id, ecu.SourceAddress), null)).ToList();
        }

        /// <summary>The connection's other devices.</summary>
        public List<ModuleInfo> ReadSmartDeviceInfo()
        {
            IConnection connection = this.Connection;
            if (connection == null || connection.Systems == null)
            {
                return new List<ModuleInfo>();
            }
            // Systems whose OtherDevices is null are skipped, and each device gets no marketing
            // name.
            return connection.Systems.Cast<ISystem>().Where(system => system.OtherDevices != null).SelectMany(system => system.OtherDevices.Cast<IECU>())
                .Select(ecu => new ModuleInfo(ecu.Id, ecu.ECUDetectType, ecu.Name, ecu.SourceAddress, null)).ToList();
        }

        /// <summary>The identification of the active module: part numbers, retail and marketing names.</summary>
        public Dictionary<string, string> ReadSourceSection()
        {
            // With no active ECU all four keys are still present, each with a null value.
            IECU ecu = this.ActiveECU;
            return new Dictionary<string, string>
            {
                { Constants.Constants.BIN_PARTNUMBER, ecu != null && ecu.IdentifyInfo != null ? ecu.IdentifyInfo.ModulePartNumber : null },
                { Constants.Constants.ECM_BASE_PART_NUMBER, ecu != null ? ecu.ECMPartNumber : null },
                { Constants.Constants.RETAIL_NAME, ecu != null ? ecu.Name : null },
                { Constants.Constants.ECM_MARKETING_NAME, ecu != null ? this.Metadata.GetServiceECMMarkettingName(this.connectionId, ecu.Id, ecu.SourceAddress) : null }
            };
        }

        #endregion

        #region State

        public int ConnectedModulesCount
        {
            // Counts connected ECUs across all systems and enumerates them again on every get.
            get { return this.ECUs.Count(ecu => ecu.IsConnected); }
        }

        public int DetectType { get; set; }

        public string SystemName
        {
            get
            {
                IConnection connection = this.Connection;
                // The first system's name; an empty string, not null, when there is no connection
                // or no system.
                return connection != null && connection.Systems != null && connection.Systems.Count > 0 ? connection.Systems[0].Name : string.Empty;
            }
        }

        public bool IsAdujstmentAllowed { get; set; }

        public void SetActiveModule(int moduleId)
        {
            // The caches are not cleared, so later reads use the other module's cache and data
            // service.
            this.activeModuleId = moduleId;
        }

        public void SetDataSource(DataSource ds)
        {
            this.dataSource = ds;
        }

        public void SetDesiredValue(string parameterId, object desiredValue, FnPValueType valueType)
        {
            // Desired values are held by the data service, not by the parameter cache, so a cached
            // read does not show them.
            this.DataService.SetDesiredValue(ToId(parameterId), desiredValue);
        }

        public void ClearDesiredValue(string parameterId)
        {
            this.DataService.ClearDesiredValue(ToId(parameterId));
        }

        public int GetEnableParameterRawDesiredValue(string parameterId)
        {
            // A desired value held by the data service wins over the value read: raw 0 with
            // desired 1 gives 1. A value that is not numeric makes Convert.ToInt32 throw.
            return this.DataService.HasDesiredValue(ToId(parameterId))
                ? Convert.ToInt32(this.DataService.GetDesiredValue<object>(ToId(parameterId), true), CultureInfo.InvariantCulture)
                : Convert.ToInt32(this.Parameter(parameterId).RawValue, CultureInfo.InvariantCulture);
        }

        /// <summary>Forgets the services and the values read.</summary>
        public void UnInitilize()
        {
            // After this, the next read makes new data services and reads every value again.
            this.parameters.Clear();
            this.dataServices.Clear();
        }

        #endregion

        #region Writes

        /// <summary>
        /// Writes each value to the module's ECU; the ids written come back. An id the ECM refuses
        /// is logged and left out.
        /// </summary>
        public Collection<string> WriteGroup(int moduleId, Dictionary<string, object> writeData)
        {
            var written = new Collection<string>();
            // The active module is switched for the whole reader and stays switched after the
            // write returns.
            this.SetActiveModule(moduleId);
            foreach (KeyValuePair<string, object> dataItem in writeData)
            {
                try
                {
                    this.DataService.WriteParameter(ToId(dataItem.Key), dataItem.Value, false, true);
                    // The cached entry is dropped so the next read goes back to the ECM and
                    // returns the value just written.
                    this.ModuleParameters.Remove(dataItem.Key);
                    written.Add(dataItem.Key);
                }
                catch (ECMServicesException ex)
                {
                    // Only ECMServicesException is caught and logged here; any other exception
                    // leaves the method, and the remaining items are not written.
                    MessageLog.Instance.WriteMessage(string.Format(CultureInfo.InvariantCulture, "Write of parameter {0} failed: {1}", dataItem.Key, ex.Message), MessageType.Error);
                }
            }
            return written;
        }

        #endregion
    }
}
