using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.AutomaticEngineStopInhibitHistory
{
    /// <summary>
    /// The feature's logic: reads the automatic engine stop statistics, the short term inhibit
    /// reasons and the service reset info from the ECM through the kernel, and runs its service
    /// reset. The part names no ids: the tokens, the external devices' log (array 0x0090) and the
    /// reset operation take the part's range 0x0090nnnn.
    /// </summary>
    [Guid("0A5E7B90-3C41-4D6A-9B2E-0090AE510001")]
    [ComVisible(true)]
    [ProgId("Torlalor.AESIHModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class AESIHModel : ECMPropertyPageHelper, IAESIHModel
    {
        /// <summary>
        /// The automatic engine stop statistics in the rows' order (GridRowIndex): short term,
        /// then long term.
        /// </summary>
        private static readonly int[] AutoParameters = { 0x00900101, 0x00900102, 0x00900103, 0x00900104, 0x00900105, 0x00900106 };
        private static readonly int[] AutoLongParameters = { 0x00900111, 0x00900112, 0x00900113, 0x00900114, 0x00900115, 0x00900116 };

        /// <summary>
        /// The short term inhibit counts of the engine's reasons, in the rows' order.
        /// </summary>
        private static readonly int[] EngineParameters = { 0x00900121, 0x00900122, 0x00900123, 0x00900124, 0x00900125, 0x00900126, 0x00900127, 0x00900128, 0x00900129, 0x0090012A, 0x0090012B, 0x0090012C };

        /// <summary>
        /// The service reset info: ECM time at the last reset, opportunities and successful stops
        /// since, key-on time.
        /// </summary>
        private static readonly int[] TimeParameters = { 0x00900131, 0x00900132, 0x00900133, 0x00900134 };

        /// <summary>
        /// The engine speed (016's).
        /// </summary>
        private const int EngineSpeedParameter = 16782467;

        private const int ExternalDeviceEnableParameter = 0x00900141;
        private const int ExternalDeviceLogArrayId = 0x0090;
        private const int ResetOperationId = 0x00900142;
        private const int OperationSuccess = 0;
        private const string NotAvailable = "-";

        private readonly List<int> timeParameters = new List<int>();
        private readonly List<int> engineParameters = new List<int>();
        private readonly List<int> autoParameters = new List<int>();
        private readonly List<int> autoLongParameters = new List<int>();
        private readonly List<int> monitorParameters = new List<int>();
        private IECUDataService dataService;
        private IMonitorManager monitorManager;
        private int lastResponse;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public List<int> SupportedTimeParametersList
        {
            get { return timeParameters; }
        }

        public List<int> SupportedEngineParametersList
        {
            get { return engineParameters; }
        }

        public List<int> SupportedAutoParametersList
        {
            get { return autoParameters; }
        }

        public List<int> SupportedAutoLongParametersList
        {
            get { return autoLongParameters; }
        }

        public List<int> SupportedMoniotorParametersList
        {
            get { return monitorParameters; }
        }

        /// <summary>
        /// Takes the data service and the parameters the ECM's metadata has.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                dataService = (IECUDataService)GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
                monitorManager = (IMonitorManager)GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), false);
                int ecuType = ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
                IParameterDefinitions definitions = ECMServices.MetadataServices.ParameterDefinitions;
                Fill(timeParameters, TimeParameters, definitions, ecuType);
                Fill(engineParameters, EngineParameters, definitions, ecuType);
                Fill(autoParameters, AutoParameters, definitions, ecuType);
                Fill(autoLongParameters, AutoLongParameters, definitions, ecuType);
                Fill(monitorParameters, new[] { EngineSpeedParameter }, definitions, ecuType);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// The parameter's name and unit from the metadata and its value as the ECM gives it ("-"
        /// when it cannot be read: the failure is reported).
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            IMetadataServices metadata = ECMServices.MetadataServices;
            int ecuType = ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
            int id = ToId(parameterId);
            IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, id);
            return new ParameterDisplayInfo
            {
                ValueText = GetDisplayValue(parameterId),
                DisplayName = metadata.GetParameterDisplayNameInEnglish(id, ecuType),
                Unit = definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId)
            };
        }

        /// <summary>
        /// The value as the ECM gives it for display; "-" when it cannot be read (reported).
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            IParameter parameter = Read(ToId(tokenId));
            if (parameter == null)
            {
                ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(FeatureError.FailedToReadParameterData));
                return NotAvailable;
            }
            return parameter.DisplayValue;
        }

        /// <summary>
        /// The external devices' log (array 0x0090), a record of two elements a device: the device
        /// and its inhibit count. A log that cannot be read gives no records (reported).
        /// </summary>
        public List<AESIHLogParameter> InternalReadExternalDeviceLogArray()
        {
            List<AESIHLogParameter> records = new List<AESIHLogParameter>();
            try
            {
                IConnection connection = ECMServices.Connections.Get(ConnectionId);
                IReader reader = ((ICommunicationServices)ECMServices.CommunicationServices).Connector.GetReader(ConnectionId);
                IParameterValue log = reader.GetArrayValue(ExternalDeviceLogArrayId, connection.Systems[0].GetECU(ModuleId).SourceAddress, ParameterFactory.GetProtocol(connection));
                if (log.ReadStatus == ECMServicesErrorCodes.NoError)
                {
                    List<IParameterValue> elements = new List<IParameterValue>(log.ValueAsCollection());
                    for (int index = 0; index + 1 < elements.Count; index += 2)
                    {
                        records.Add(new AESIHLogParameter { Device = Convert.ToString(elements[index].Value, CultureInfo.InvariantCulture), Count = Convert.ToString(elements[index + 1].Value, CultureInfo.InvariantCulture) });
                    }
                    return records;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(FeatureError.FailedToReadParameterData));
            return records;
        }

        /// <summary>
        /// True when the ECM has its external devices' inhibit log enabled.
        /// </summary>
        public bool CheckExternalDeviceParameterEnable()
        {
            IParameter parameter = Read(ExternalDeviceEnableParameter);
            return parameter != null && ToInt(parameter.RawValue) == 1;
        }

        public int GetEngineSpeed()
        {
            IParameter parameter = Read(EngineSpeedParameter);
            return parameter == null ? 0 : ToInt(parameter.RawValue);
        }

        /// <summary>
        /// The ECM's answer to the last operation (0: taken).
        /// </summary>
        public int CheckResponse()
        {
            return lastResponse;
        }

        public bool IsSimulatorConnection()
        {
            return ECMServices.Connections.Get(ConnectionId).ConnectionType == ConnectionType.Simulator;
        }

        /// <summary>
        /// Follows the monitor parameters; their new values come through MonitorUpdated.
        /// </summary>
        public void BeginMonitoring()
        {
            if (monitorManager == null)
            {
                return;
            }
            monitorManager.DataChanged += (sender, e) => MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(e.ParameterToken, Convert.ToString(e.Value, CultureInfo.InvariantCulture)));
            foreach (int parameter in monitorParameters)
            {
                monitorManager.GetMonitor(parameter.ToString(CultureInfo.InvariantCulture)).Start(0, 1000);
            }
        }

        public bool IsTISSupported(int lTisId)
        {
            return dataService != null && dataService.IsTISSupported(lTisId);
        }

        /// <summary>
        /// Runs the service reset operation (no input); one the ECM does not take is reported.
        /// </summary>
        public bool RunServiceReset()
        {
            try
            {
                IGroup outParams;
                lastResponse = dataService.ExecuteOperation(ResetOperationId, new ParameterValueGroup(), out outParams);
            }
            catch (Exception ex)
            {
                HandleException(ex);
                lastResponse = -1;
            }
            if (lastResponse != OperationSuccess)
            {
                ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.StartOperationFailed));
            }
            return lastResponse == OperationSuccess;
        }

        private static void Fill(List<int> supported, int[] parameters, IParameterDefinitions definitions, int ecuType)
        {
            supported.Clear();
            foreach (int parameter in parameters)
            {
                if (definitions.IsParameterSupported(ecuType, parameter))
                {
                    supported.Add(parameter);
                }
            }
        }

        private IParameter Read(int id)
        {
            try
            {
                IParameter parameter = dataService.ReadParameter(id);
                return parameter.LastReadStatus == ECMServicesErrorCodes.NoError ? parameter : null;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return null;
            }
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private static int ToInt(object rawValue)
        {
            return Convert.ToInt32(Convert.ToDouble(Convert.ToString(rawValue, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
        }
    }
}
