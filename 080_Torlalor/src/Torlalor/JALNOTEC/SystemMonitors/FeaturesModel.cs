using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.SystemMonitors;
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;
using Torlalor.JALNOTEC.Kernel.ECMServicesAPI;
using IConfigMetadataProvider = Torlalor.INSITE.Kernel.MetadataServices.IConfigMetadataProvider;
using IECMPropertyPageHelper = Torlalor.INSITE.CNL.SpecialFeatures.IECMPropertyPageHelper;
using TriggerType = Torlalor.INSITE.Kernel.ECMServicesAPI.TriggerType;

namespace Torlalor.JALNOTEC.SystemMonitors
{
    /// <summary>
    /// COM clients create this class through the ProgId and Guid; with ClassInterfaceType.None only
    /// IFeaturesModel is exposed to them. The model of the system monitors: the TIS (feature
    /// monitors) the metadata gives each ECU of the connection, those the ECU supports and enables,
    /// the parameters the configuration says each uses, their values and their monitoring.
    /// </summary>
    [ComVisible(true)]
    [ProgId("Torlalor.FeaturesModel.1")]
    [Guid("8EA2B175-BD2A-44CE-A808-2DA0844F73BB")]
    [ClassInterface(ClassInterfaceType.None)]
    public class FeaturesModel : ECMPropertyPageHelper, IFeaturesModel
    {
        private EventHandler<ErrorOccurredEventArgs> errorOccurred;
        private object syncRoot;
        private EventHandler<MonitorUpdatedEventArgs> monitorUpdated;
        private IMetadataServices metadataService;
        private List<int> moduleIds;
        private Dictionary<int, Dictionary<string, int>> supportedParameters;
        private List<string[]> monitorValues;
        private IECUDataService currentEcu;
        private IECMServices ecmServices;
        private IMonitorService monitorService;
        private Dictionary<int, IECUDataService> ecuDataServices;
        private Dictionary<int, int> parameterCounts;
        private ITorlalorECUs connectedEcus;
        private int ecuIndex;

        /// <summary>The TIS the ECU supports, with the ECU (its id) each is read from.</summary>
        private readonly Dictionary<int, int> supportedTisEcus = new Dictionary<int, int>();

        public FeaturesModel()
        {
            syncRoot = new object();
            supportedParameters = new Dictionary<int, Dictionary<string, int>>();
            monitorValues = new List<string[]>();
            parameterCounts = new Dictionary<int, int>();
            ecuDataServices = new Dictionary<int, IECUDataService>();
            moduleIds = new List<int>();
        }

        /// <summary>
        /// Hands the model the kernel, connection and ECU (as the host does) and fetches its services.
        /// </summary>
        public void setKernel(string registryPath, object kernel, string bstrConnetionId, int ModuleID)
        {
            ((IECMPropertyPageHelper)this).SetKernel(registryPath, kernel, bstrConnetionId, ModuleID);
            LoadServices();
        }

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred
        {
            add { lock (syncRoot) { errorOccurred += value; } }
            remove { lock (syncRoot) { errorOccurred -= value; } }
        }

        private void OnErrorOccurred(FeatureError error)
        {
            errorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
        }

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated
        {
            add { lock (syncRoot) { monitorUpdated += value; } }
            remove { lock (syncRoot) { monitorUpdated -= value; } }
        }

        /// <summary>The parameters' values are read and reported.</summary>
        private void OnMonitorUpdated(int tisId, int[] param)
        {
            OnMonitorUpdated(tisId, param, param.Select(id => GetParameterDisplayValue(id)?.DisplayValue).ToArray());
        }

        private void OnMonitorUpdated(int tisId, int param)
        {
            OnMonitorUpdated(tisId, new[] { param });
        }

        private void OnMonitorUpdated(int tisId, int[] param, string[] value)
        {
            monitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(tisId, param, value));
        }

        protected override void Init(string regKeyPath)
        {
            LoadServices();
        }

        /// <summary>
        /// The kernel's metadata and monitor services, the connection's ECUs and a data service a
        /// ECU; nothing without an open connection.
        /// </summary>
        private void LoadServices()
        {
            ecmServices = ECMServices;
            IConnection connection = ecmServices == null ? null : ecmServices.Connections.Get(ConnectionId);
            if (connection == null || !connection.IsConnected)
            {
                return;
            }
            metadataService = ecmServices.MetadataServices;
            monitorService = ecmServices.MonitorServices.Add(ConnectionId);
            connectedEcus = connection.Systems[0].TorlalorECUs;
            moduleIds = connectedEcus.Cast<IECU>().Select(ecu => ecu.Id).ToList();
            currentEcu = Services;
            foreach (int ecuId in moduleIds)
            {
                IECUDataService dataService = ecuId == ModuleId ? currentEcu : ecmServices.GetDataServices(ConnectionId).AddECUDataService(ConnectionId);
                dataService.ECUId = ecuId;
                ecuDataServices[ecuId] = dataService;
            }
        }

        /// <summary>Stops the monitors and gives the services back.</summary>
        protected override void UnLoad()
        {
            if (monitorService != null)
            {
                monitorService.DisplayValueUpdated -= OnMonitorSummaryChanged;
                if (monitorService.IsActive)
                {
                    monitorService.StopMonitoring();
                }
                ecmServices.MonitorServices.Remove(monitorService.Id);
                monitorService = null;
            }
            foreach (IECUDataService dataService in ecuDataServices.Values.Where(service => service != currentEcu))
            {
                ecmServices.GetDataServices(ConnectionId).Remove(dataService.Id);
            }
            ecuDataServices.Clear();
        }

        /// <summary>
        /// Adds each ECU's TIS (as the metadata gives them) to the list and keeps those the ECU
        /// supports.
        /// </summary>
        private void FillSupportedTisIds(List<int> tisIdList)
        {
            supportedTisEcus.Clear();
            for (ecuIndex = 0; ecuIndex < moduleIds.Count; ecuIndex++)
            {
                int ecuId = moduleIds[ecuIndex];
                foreach (int tisId in metadataService.GetSupportedTISIds(ConnectionId, ecuId) ?? new List<int>())
                {
                    if (!tisIdList.Contains(tisId))
                    {
                        tisIdList.Add(tisId);
                    }
                    if (!supportedTisEcus.ContainsKey(tisId) && ecuDataServices[ecuId].IsTISSupported(tisId))
                    {
                        supportedTisEcus[tisId] = ecuId;
                    }
                }
            }
        }
        
        /// <summary>Each parameter of the TIS shown is monitored on its ECU, once a second.</summary>
        private void SubscribeMonitors()
        {
            monitorService.DisplayValueUpdated -= OnMonitorSummaryChanged;
            monitorService.DisplayValueUpdated += OnMonitorSummaryChanged;
            foreach (KeyValuePair<int, Dictionary<string, int>> tis in supportedParameters)
            {
                foreach (string parameterId in tis.Value.Keys)
                {
                    monitorService.AddParameter(int.Parse(parameterId, CultureInfo.InvariantCulture), tis.Value[parameterId], 1000, TriggerType.Periodic);
                }
            }
        }

        /// <summary>
        /// A supported feature TIS is shown when its ECU enables it: the data service says so and its
        /// enable parameter (where it has one) does not read 0 (an enumeration's text is no 0). Its parameters are those the
        /// configuration says it uses, each with its ECU.
        /// </summary>
        private void ReadEnabledTisIds()
        {
            foreach (KeyValuePair<int, int> tis in supportedTisEcus)
            {
                ITISInformation information = ConfigMetadata == null ? null : ConfigMetadata.GetTISInformation(tis.Key);
                IECUDataService dataService = ecuDataServices[tis.Value];
                if (information == null || information.TISType != TISType.Feature || !dataService.IsTISEnabled(tis.Key, ConnectionId, tis.Value))
                {
                    continue;
                }
                if (information.EnableId != 0)
                {
                    IParameter enable = Read(dataService, information.EnableId, FeatureError.FailedToReadFeatureStatusEnum);
                    double number;
                    if (enable == null || (double.TryParse(Convert.ToString(enable.RawValue, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out number) && number == 0))
                    {
                        continue;
                    }
                }
                SupportedAndEnabledTISIdList.Add(tis.Key);
                supportedParameters[tis.Key] = information.UsedParameters.Distinct().ToDictionary(id => id.ToString(CultureInfo.InvariantCulture), id => tis.Value);
                parameterCounts[tis.Key] = supportedParameters[tis.Key].Count;
            }
        }

        /// <summary>
        /// The parameter's name and unit from the metadata; a shown TIS's name from the configuration.
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            int id = int.Parse(parameterId, CultureInfo.InvariantCulture);
            int ecuType = connectedEcus.Cast<IECU>().First(ecu => ecu.Id == EcuOf(id)).ECUType;
            if (SupportedAndEnabledTISIdList.Contains(id))
            {
                return new ParameterDisplayInfo { DisplayName = ConfigMetadata.GetTISInformation(id).Name, DisplayUnits = string.Empty };
            }
            ParameterDisplayInfo info = new ParameterDisplayInfo { DisplayName = metadataService.GetParameterDisplayNameInEnglish(id, ecuType) };
            IParameterDefinition definition = metadataService.ParameterDefinitions.GetParameterDefinition(ecuType, id);
            info.DisplayUnits = definition == null ? string.Empty : metadataService.GetUnitShortNameInEnglish(definition.UnitId);
            return info;
        }

        /// <summary>The parameter read from its ECU; null (and the failure reported) when it cannot be.</summary>
        public IParameter GetParameterDisplayValue(int parameterId)
        {
            return Read(ecuDataServices[EcuOf(parameterId)], parameterId, FeatureError.FailedToReadParameterData);
        }

        public string GetParameterRawValue(int parameterId)
        {
            IParameter parameter = GetParameterDisplayValue(parameterId);
            return parameter == null ? null : Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Fills the list with the TIS the metadata gives the ECUs, and SupportedAndEnabledTISIdList
        /// and SupportedMonitorParametersList with those shown and their parameters.
        /// </summary>
        public void GetSupportedEnabledTISAndParam(List<int> tisIdList)
        {
            SupportedAndEnabledTISIdList.Clear();
            supportedParameters.Clear();
            if (metadataService == null)
            {
                return;
            }
            FillSupportedTisIds(tisIdList);
            ReadEnabledTisIds();
        }

        /// <summary>The parameters shown are followed.</summary>
        public void StartMonitoring()
        {
            if (monitorService == null || supportedParameters.Count == 0)
            {
                return;
            }
            SubscribeMonitors();
            monitorService.StartMonitoring();
        }

        /// <summary>Whether an ECU of the connection supports the TIS.</summary>
        public bool IsTISSupported(int lTisId)
        {
            bool flag = ecuDataServices.Values.Any(dataService => dataService.IsTISSupported(lTisId));
            return flag;
        }
        
        public Dictionary<int, Dictionary<string, int>> SupportedMonitorParametersList
        {
            get
            {
                return supportedParameters;
            }
        }
        
        public List<int> SupportedAndEnabledTISIdList { get; } = new List<int>();

        /// <summary>A monitored value goes out under each TIS shown that uses the parameter.</summary>
        private void OnMonitorSummaryChanged(object sender, DisplayValueUpdatedEventArgs e)
        {
            string parameterId = e.ParameterId.ToString(CultureInfo.InvariantCulture);
            foreach (KeyValuePair<int, Dictionary<string, int>> tis in supportedParameters.ToArray())
            {
                if (tis.Value.ContainsKey(parameterId) && tis.Value[parameterId] == e.ECUId)
                {
                    OnMonitorUpdated(tis.Key, new[] { e.ParameterId }, new[] { e.DisplayValue });
                }
            }
        }
        private void ReportMessage(string lcMessage, string lcDescription)
        {
            Logger.Log(MessageType.Error, GetType().Name + ": " + lcMessage + " " + lcDescription);
        }

        /// <summary>The configuration's TIS, which the metadata hands on as its paths provider.</summary>
        private IConfigMetadataProvider ConfigMetadata
        {
            get { return metadataService == null ? null : metadataService.MetadataPathsProvider as IConfigMetadataProvider; }
        }

        /// <summary>The ECU a shown parameter (or TIS) is read from; else the page's ECU.</summary>
        private int EcuOf(int id)
        {
            string key = id.ToString(CultureInfo.InvariantCulture);
            foreach (KeyValuePair<int, Dictionary<string, int>> tis in supportedParameters)
            {
                if (tis.Key == id || tis.Value.ContainsKey(key))
                {
                    return tis.Key == id ? supportedTisEcus[id] : tis.Value[key];
                }
            }
            return ModuleId;
        }

        private IParameter Read(IECUDataService dataService, int parameterId, FeatureError error)
        {
            try
            {
                IParameter parameter = dataService.ReadParameter(parameterId);
                if (parameter != null && parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return parameter;
                }
                ReportMessage(error.ToString(), parameterId.ToString(CultureInfo.InvariantCulture));
            }
            catch (Exception ex)
            {
                ReportMessage(error.ToString(), ex.Message);
            }
            OnErrorOccurred(error);
            return null;
        }
    }
}
