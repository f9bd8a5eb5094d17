/*
 * Reads and writes ECM parameters by their metadata names through the helper's data service, and
 * monitors them through a kernel monitor service that is created on first use. The first
 * successful read before a parameter's first write is kept so that RevertChanges can write it
 * back. Parameters registered with AddParametersToMonitor get a sample list, and
 * OnDisplayValueUpdated fills it once monitoring runs; those lists feed the NOx stability input.
 * Logging goes through the same monitor service's logger, so SetLogHeader and StartLogging also
 * create that service. Cleanup stops monitoring, removes the service and drops the engineering
 * connection, and a later call creates a fresh service.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.FAT
{
    /// <summary>
    /// The factory test's model: reads and writes the ECM's parameters by their metadata names
    /// through the helper's data service (the values written first are kept, so that they can be
    /// written back), monitors and logs parameters through the kernel's monitor service and its
    /// logger, and reads the active faults the ECM holds.
    /// </summary>
    [Guid("0E5A7C21-3B64-4F0D-9C56-05600000F001")]
    [ComVisible(true)]
    [ProgId("Torlalor.FATModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class FATModel : ECMPropertyPageHelper, IFATModel
    {
        /// <summary>
        /// The ECM's active fault slots (0 an empty slot). The part names no ids: these are in its
        /// range 0x0056nnnn.
        /// </summary>
        internal static readonly int[] ActiveFaultSlots = { 0x00560011, 0x00560012, 0x00560013 };

        /// <summary>The calibration version the ECM holds (the part's range).</summary>
        internal const int CalibrationVersionId = 0x00560003;

        /// <summary>Engine-out and system-out NOx, the NOx stability check's inputs.</summary>
        internal const int EngineOutNOxId = 16820129;
        internal const int SystemOutNOxId = 16820174;

        /// <summary>Free space (bytes) under which the log's disk is low.</summary>
        private const long LowDiskSpaceLimit = 100L * 1024 * 1024;

        /// <summary>
        /// Parameter id to metadata config name. MapParameterIdWithName clears and refills it, and
        /// lookups add names they resolve. GetParameterID searches the values one by one, so when
        /// two ids share a name, the first one enumerated wins.
        /// </summary>
        private readonly Dictionary<int, string> enggParameterNames = new Dictionary<int, string>();
        /// <summary>
        /// Per parameter, the display string read before the test first wrote it. Only successful
        /// reads are stored; RevertChanges writes them back and empties the map.
        /// </summary>
        private readonly Dictionary<int, object> originalValues = new Dictionary<int, object>();
        /// <summary>
        /// Seconds since monitoringStarted, added only when an engine-out NOx sample is kept, so it
        /// stays the same length as that parameter's sample list.
        /// </summary>
        private readonly List<double> noxTimes = new List<double>();
        /// <summary>
        /// Collects header items across calls (EngineDistance, SetLogHeader); items with a null
        /// value are left out when handed to the logger.
        /// </summary>
        private readonly Dictionary<string, string> headerItems = new Dictionary<string, string>();
        /// <summary>
        /// A new GUID for each model instance; it goes into the log header and GetToolInstance.
        /// </summary>
        private readonly string toolInstance = Guid.NewGuid().ToString();
        private IMonitorService monitorService;
        private IConnection engineeringConnection;
        /// <summary>
        /// The connection id that Connection looks up. It is copied from the helper's ConnectionId
        /// or set by SetConnectionId, whereas the monitor service is created with the helper's
        /// ConnectionId.
        /// </summary>
        private int connectionId;
        private string productId;
        private string logFilePath;
        /// <summary>
        /// Reset by every StartMonitoring call, even when monitoring already runs, so later times
        /// count from the latest call.
        /// </summary>
        private DateTime monitoringStarted;

        public FATModel()
        {
            // Starts empty; a monitored parameter keeps samples only once its id has a list here.
            this.MatlabInputArray = new Dictionary<int, List<double>>();
        }

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public string ConfigFileVersion { get; set; }

        public Dictionary<int, string> EnggParameterNames
        {
            get { return this.enggParameterNames; }
        }

        public bool IsEngineeringConnectionEstablished
        {
            get { return this.engineeringConnection != null && this.engineeringConnection.IsConnected; }
        }

        public ILogger Logger
        {
            // Reading the logger creates the monitor service if none exists yet.
            get { return this.MonitorService.Logger; }
        }

        public string EngineDistance
        {
            // Set-only; the value waits in headerItems until SetLogHeader sends the header.
            set { this.headerItems["Engine Distance"] = value; }
        }

        public Dictionary<int, List<double>> MatlabInputArray { get; set; }

        public string ECMCode { get; set; }

        public string LogFilePath
        {
            get { return this.logFilePath; }
        }

        private IMonitorService MonitorService
        {
            get
            {
                if (this.monitorService == null)
                {
                    // The handler is attached once here, at creation, and Cleanup detaches it
                    // before removing the service.
                    this.monitorService = this.ECMServices.MonitorServices.Add(this.ConnectionId);
                    this.monitorService.DisplayValueUpdated += this.OnDisplayValueUpdated;
                }

                return this.monitorService;
            }
        }

        private IConnection Connection
        {
            // Null when the helper has no ECM services; otherwise the connection is looked up
            // again on every read.
            get { return this.ECMServices == null ? null : this.ECMServices.Connections.Get(this.connectionId); }
        }

        /// <summary>
        /// The shell's own object is not needed here: the kernel comes with the helper's.
        /// </summary>
        public void Initialize(object kernel, object shell)
        {
            // Both arguments are unused; only the helper's connection id is copied.
            this.connectionId = this.ConnectionId;
        }

        protected override void Init(string regKeyPath)
        {
            base.Init(regKeyPath);
            // The helper's ConnectionId is read only after base.Init has run.
            this.connectionId = this.ConnectionId;
        }

        protected override void UnLoad()
        {
            // The model's monitor service and engineering connection are released before the
            // helper unloads.
            this.Cleanup();
            base.UnLoad();
        }

        public void SetConnectionId(int connectionId)
        {
            this.connectionId = connectionId;
        }

        /// <summary>
        /// A display value is returned only for a NoError read. Any exception is handed to
        /// HandleException and gives null with the flag false.
        /// </summary>
        public string ReadParameter(int paramterID, out bool isReadSuccessful)
        {
            isReadSuccessful = false;
            try
            {
                IParameter parameter = this.Services.ReadParameter(paramterID);
                isReadSuccessful = parameter.LastReadStatus == ECMServicesErrorCodes.NoError;
                return isReadSuccessful ? parameter.DisplayValue : null;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return null;
            }
        }

        public bool WriteParameter(int paramterID, object value)
        {
            return this.Write(paramterID, value, () => this.Services.WriteParameter(paramterID, value, false, false));
        }

        public bool WriteArrayParameter(int paramterID, object value)
        {
            return this.Write(paramterID, value, () => this.Services.WriteArray(paramterID, value, false, false));
        }

        /// <summary>
        /// Writes back the values the parameters held before the test first wrote them.
        /// </summary>
        public void RevertChanges()
        {
            // Loops over a copy. A failed write is reported and the loop goes on, and every entry
            // is cleared either way, so the next write records its original again.
            foreach (KeyValuePair<int, object> original in this.originalValues.ToList())
            {
                try
                {
                    this.Services.WriteParameter(original.Key, original.Value, false, false);
                }
                catch (Exception ex)
                {
                    this.HandleException(ex);
                }
            }

            this.originalValues.Clear();
        }

        public bool CheckForLowDiskSpace()
        {
            // Checks the drive of the folder the next log file would use. For example, 50 MB free
            // is below 104,857,600 bytes, so the disk counts as low.
            string folder = Path.GetDirectoryName(this.NewLogFilePath());
            return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(folder))).AvailableFreeSpace < LowDiskSpaceLimit;
        }

        public bool CheckConnection()
        {
            IConnection connection = this.Connection;
            return connection != null && connection.IsConnected;
        }

        public bool isECMConnected()
        {
            return this.CheckConnection();
        }

        public void DisconnectProductionConnection()
        {
            IConnection connection = this.Connection;
            if (connection != null && connection.IsConnected)
            {
                connection.Disconnect(false);
            }
        }

        /// <summary>
        /// The engineering connection is opened on the ECM the calibration file (CBF) is for; here
        /// the kernel's simulator connection, once the file is found.
        /// </summary>
        public bool EstablishEngineeringConnection(string CBFfileName)
        {
            // An open engineering connection is reused without looking at the file name.
            if (this.IsEngineeringConnectionEstablished)
            {
                return true;
            }

            if (string.IsNullOrEmpty(CBFfileName) || !File.Exists(CBFfileName))
            {
                return false;
            }

            try
            {
                // The new connection is kept before Connect runs; success is judged by IsConnected
                // afterwards.
                this.engineeringConnection = this.ECMServices.Connections.Add(ConnectionType.Simulator, false);
                ((ISystemConnector)this.engineeringConnection).Connect(new SimulatorConnectionConfiguration());
                return this.engineeringConnection.IsConnected;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return false;
            }
        }

        public void DisconnectEngineeringConnection()
        {
            if (this.engineeringConnection != null)
            {
                this.engineeringConnection.Disconnect(false);
                this.engineeringConnection = null;
            }
        }

        public void AddParametersToMonitor(List<string> logParameters, int LogRate)
        {
            // A null list counts as empty, and names the metadata does not hold (id 0) are
            // skipped. A sample list is created only once per id, so adding a parameter again
            // keeps its earlier samples.
            foreach (string name in logParameters ?? new List<string>())
            {
                int parameterId = this.GetParameterID(name);
                if (parameterId != 0)
                {
                    this.MonitorService.AddParameter(parameterId, this.ModuleId, LogRate, TriggerType.Periodic);
                    if (!this.MatlabInputArray.ContainsKey(parameterId))
                    {
                        this.MatlabInputArray.Add(parameterId, new List<double>());
                    }
                }
            }
        }

        public void RemoveParametersFromMonitor()
        {
            // Does not create a monitor service; the sample lists in MatlabInputArray are left as
            // they are.
            if (this.monitorService != null)
            {
                this.monitorService.RemoveGroupForModule(this.ModuleId);
            }
        }

        public void StartMonitoring()
        {
            this.monitoringStarted = DateTime.Now;
            if (!this.MonitorService.IsActive)
            {
                this.MonitorService.StartMonitoring();
            }
        }

        public void StopMonitoring()
        {
            // Does nothing when no monitor service was created.
            if (this.monitorService != null && this.monitorService.IsActive)
            {
                this.monitorService.StopMonitoring();
            }
        }

        /// <summary>
        /// The log's header: the product, the configuration's version, the tool instance and what
        /// was set before (the engine distance).
        /// </summary>
        public void SetLogHeader()
        {
            // Each call overwrites these keys. A value still null, such as the product before
            // SetProductId, is dropped from the header.
            this.headerItems["Product"] = this.productId;
            this.headerItems["ECM Code"] = this.ECMCode;
            this.headerItems["Configuration Version"] = this.ConfigFileVersion;
            this.headerItems["Tool Instance"] = this.toolInstance;
            this.Logger.SetHeaderItems(this.headerItems.Where(item => item.Value != null).ToDictionary(item => item.Key, item => item.Value));
        }

        public void StartLogging()
        {
            // Each call takes a fresh path in the temp folder, named from the product and the
            // current second, e.g. FAT_P1_yyyyMMdd_HHmmss.log; a null product leaves that part
            // empty.
            this.logFilePath = this.NewLogFilePath();
            this.Logger.LogFilePath = this.logFilePath;
            this.Logger.StartLogging();
        }

        public void StopLogging()
        {
            // Stops only a log this model started, and never creates the service to do it.
            if (this.monitorService != null && this.logFilePath != null)
            {
                this.monitorService.Logger.StopLogging();
            }
        }

        public string GetToolInstance()
        {
            return this.toolInstance;
        }

        /// <summary>
        /// The fault codes in the ECM's active fault slots; an empty list when one cannot be read.
        /// </summary>
        public List<int> ReadActiveFaults(out bool isReadSuccessful)
        {
            List<int> faults = new List<int>();
            // The slots are read in order. The first failed read returns an empty list with the
            // flag already false. A display value that is not an integer makes int.Parse throw out
            // of this method.
            foreach (int slot in ActiveFaultSlots)
            {
                string value = this.ReadParameter(slot, out isReadSuccessful);
                if (!isReadSuccessful)
                {
                    return new List<int>();
                }

                int code = int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
                // Empty slots are skipped; for example, reads of "412", "0" and "97" give [412,
                // 97].
                if (code != 0)
                {
                    faults.Add(code);
                }
            }

            isReadSuccessful = true;
            return faults;
        }

        public string GetActiveFaults()
        {
            bool isReadSuccessful;
            // The read flag is ignored, so a failed read gives an empty string; otherwise codes
            // are joined, e.g. "412, 97".
            return string.Join(", ", this.ReadActiveFaults(out isReadSuccessful));
        }

        public void SetProductId(string productId)
        {
            this.productId = productId;
        }

        public void SetDepositeBurnParameters(Dictionary<string, Dictionary<string, string>> stageInfoList)
        {
            // Handed straight to the logger, which creates the monitor service if needed.
            this.Logger.SetupStageInfo(stageInfoList);
        }

        public void SetPassFailCriteria(Dictionary<string, string> passFailInfo)
        {
            this.Logger.SetupPassFailInfo(passFailInfo);
        }

        /// <summary>
        /// The ECU's parameters by the names the metadata gives them.
        /// </summary>
        public void MapParameterIdWithName()
        {
            // Cleared first so that names from an earlier ECU type drop out. EcuType needs a
            // connection with a system that holds the module's ECU.
            this.enggParameterNames.Clear();
            IParameterDefinitions definitions = this.ECMServices.MetadataServices.ParameterDefinitions;
            foreach (int parameterId in definitions.GetParameters(this.EcuType))
            {
                string name = definitions.GetParameterConfigName(parameterId);
                if (name != null)
                {
                    this.enggParameterNames[parameterId] = name;
                }
            }
        }

        /// <summary>
        /// A name not mapped (the metadata lists no parameters for the ECU's type) is looked up in
        /// the metadata and mapped; 0 for a name the metadata does not hold.
        /// </summary>
        public int GetParameterID(string parameterName)
        {
            // FirstOrDefault gives 0 when no mapped name matches. The metadata is then asked, and
            // a nonzero id is cached for the next lookup.
            int parameterId = this.enggParameterNames.Where(entry => entry.Value == parameterName).Select(entry => entry.Key).FirstOrDefault();
            if (parameterId == 0 && parameterName != null)
            {
                parameterId = this.ECMServices.MetadataServices.ParameterDefinitions.GetParameterId(parameterName);
                if (parameterId != 0)
                {
                    this.enggParameterNames[parameterId] = parameterName;
                }
            }

            return parameterId;
        }

        public string GetParameterName(int parameterId)
        {
            string name;
            if (!this.enggParameterNames.TryGetValue(parameterId, out name))
            {
                // Falls back to the metadata without caching the name.
                name = this.ECMServices.MetadataServices.ParameterDefinitions.GetParameterConfigName(parameterId);
            }

            return name;
        }

        public string GetCalibrationVersion()
        {
            return this.ReadCalibrationVersion(this.engineeringConnection);
        }

        public string GetCalibrationVersionForProductionConnection()
        {
            return this.ReadCalibrationVersion(this.Connection);
        }

        /// <summary>
        /// The monitored times (s since monitoring began) and engine-out and system-out NOx.
        /// </summary>
        public void GetMatlabInputForNOXStability(out double[] t_local, out double[] EONOx_local, out double[] SONOx_local)
        {
            // Snapshots. The times line up with the engine-out NOx samples; the system-out array
            // may differ in length.
            t_local = this.noxTimes.ToArray();
            EONOx_local = this.Samples(EngineOutNOxId);
            SONOx_local = this.Samples(SystemOutNOxId);
        }

        /// <summary>
        /// The parameter's display name and unit from the metadata, and its value as the ECM gives
        /// it ("-" when it cannot be read: the failure is reported).
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            // A non-integer id string makes int.Parse throw. A missing definition gives an empty
            // unit.
            int id = int.Parse(parameterId, NumberStyles.Integer, CultureInfo.InvariantCulture);
            IMetadataServices metadata = this.ECMServices.MetadataServices;
            IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(this.EcuType, id);
            bool isReadSuccessful;
            string value = this.ReadParameter(id, out isReadSuccessful);
            if (!isReadSuccessful)
            {
                // The failure is both shown as "-" and raised as ErrorOccurred, which the
                // presenter shows.
                value = "-";
                this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(FeatureError.FailedToReadParameterData));
            }

            return new ParameterDisplayInfo
            {
                ValueText = value,
                DisplayName = metadata.GetParameterDisplayNameInEnglish(id, this.EcuType),
                Unit = definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId)
            };
        }

        /// <summary>
        /// Stops monitoring and lets go of the monitor service and the engineering connection.
        /// </summary>
        public void Cleanup()
        {
            // Without a monitor service, only the engineering connection is dropped.
            if (this.monitorService == null)
            {
                this.DisconnectEngineeringConnection();
                return;
            }

            // Monitoring stops and the handler is detached before the service is removed by id.
            // Clearing the field makes the getter create a fresh service next time.
            this.StopMonitoring();
            this.monitorService.DisplayValueUpdated -= this.OnDisplayValueUpdated;
            this.ECMServices.MonitorServices.Remove(this.monitorService.Id);
            this.monitorService = null;
            this.DisconnectEngineeringConnection();
        }

        private int EcuType
        {
            // Uses the first system's ECU for the helper's module id.
            get { return this.Connection.Systems[0].GetECU(this.ModuleId).ECUType; }
        }

        /// <summary>
        /// Writes a value, the value the parameter held before kept on its first write.
        /// </summary>
        private bool Write(int parameterId, object value, Action write)
        {
            try
            {
                // The original is captured only on the first write. If that read fails, nothing is
                // stored and the next write tries again. The original is kept even when the write
                // itself then fails.
                if (!this.originalValues.ContainsKey(parameterId))
                {
                    bool isReadSuccessful;
                    string original = this.ReadParameter(parameterId, out isReadSuccessful);
                    if (isReadSuccessful)
                    {
                        this.originalValues.Add(parameterId, original);
                    }
                }

                // Exceptions from the write are reported and turned into false.
                write();
                return true;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return false;
            }
        }

        private string ReadCalibrationVersion(IConnection connection)
        {
            if (connection == null || !connection.IsConnected)
            {
                return null;
            }

            // Adds a data service for the connection on each call and aims it at the primary ECU
            // of the first system; the result is null unless the read reports NoError.
            IECUDataService dataService = this.ECMServices.GetDataServices(connection.ConnectionId).AddECUDataService(connection.ConnectionId);
            dataService.ECUId = connection.Systems[0].PrimaryECUId;
            IParameter parameter = dataService.ReadParameter(CalibrationVersionId);
            return parameter.LastReadStatus == ECMServicesErrorCodes.NoError ? parameter.DisplayValue : null;
        }

        private string NewLogFilePath()
        {
            return Path.Combine(Path.GetTempPath(), string.Format(CultureInfo.InvariantCulture, "FAT_{0}_{1:yyyyMMdd_HHmmss}.log", this.productId, DateTime.Now));
        }

        private double[] Samples(int parameterId)
        {
            List<double> samples;
            // A parameter that was never added for monitoring gives an empty array.
            return this.MatlabInputArray.TryGetValue(parameterId, out samples) ? samples.ToArray() : new double[0];
        }

        /// <summary>
        /// A monitored value: kept for the NOx stability input and handed on.
        /// </summary>
        private void OnDisplayValueUpdated(object sender, DisplayValueUpdatedEventArgs e)
        {
            double value;
            List<double> samples;
            // Only values for ids with a sample list that parse as invariant-culture numbers are
            // kept. For example, "12.5" is kept, while a null or non-numeric value is skipped.
            if (this.MatlabInputArray.TryGetValue(e.ParameterId, out samples) && double.TryParse(e.DisplayValue, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                samples.Add(value);
                if (e.ParameterId == EngineOutNOxId)
                {
                    this.noxTimes.Add((e.Timestamp - this.monitoringStarted).TotalSeconds);
                }
            }

            // Raised for every monitored value, kept or not.
            this.MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(e.ParameterId, e.DisplayValue));
        }
    }
}
