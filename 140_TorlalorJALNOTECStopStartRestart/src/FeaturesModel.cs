using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.JALNOTEC.CNL.Localization;
using Torlalor.JALNOTEC.StopStartRestartHistory.Helper;

namespace Torlalor.JALNOTEC.StopStartRestartHistory
{
    /// <summary>
    /// The stop/start restart history model: reads the ECM's stop/start event log, the monitor
    /// parameters and the feature's enable through the kernel, follows the monitors and resets the
    /// log on the ECM. Failures reach the presenter through ErrorOccurred and
    /// ErrorOccurredInOperation.
    /// </summary>
    [ComVisible(true)]
    [ProgId("Torlalor.StopStartRestartHistoryModel.1")]
    [Guid("5B0E2D47-1C8A-4F63-9E24-7A140C3B8D51")]
    [ClassInterface(ClassInterfaceType.None)]
    public class FeaturesModel : CNL.SpecialFeatures.ECMPropertyPageHelper, IFeaturesModel
    {
        #region Constants

        /// <summary>
        /// The event log: the ECM's array 0x0140 (the part names no id, so it takes the part's own),
        /// one record a row of twelve elements in the order of FeatureLogParameters; a record whose
        /// auto-stop time stamp is 0 is an empty slot. Time stamps are s since 1 January 1970, UTC.
        /// </summary>
        private const int LogArrayId = 0x0140;

        private const int LogRecordLength = 12;

        /// <summary>
        /// The reset of the log (known to the ECM by the feature's name), which takes no argument.
        /// </summary>
        private const int ResetOperationId = 0x01400200;

        /// <summary>
        /// The monitor grid's parameters: auto-stop count, restart failure count, battery state of
        /// charge (the part names no ids: these are in its range).
        /// </summary>
        private static readonly int[] MonitorParameterIds = { 0x01400101, 0x01400102, 0x01400103 };

        private const int MonitorRate = 1000;

        private const int NoResponse = -1;

        #endregion

        private readonly Dictionary<int, int> supportedParameters = new Dictionary<int, int>();

        private readonly List<IMonitor> runningMonitors = new List<IMonitor>();

        private IMonitorManager monitorManager;

        /// <summary>
        /// A window of the page's thread: the monitors' values are handed to it through it.
        /// </summary>
        private Control invoker;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// The monitor grid's supported parameters: the row, the parameter's id.
        /// </summary>
        public Dictionary<int, int> SupportedParametersList
        {
            get { return supportedParameters; }
        }

        protected override void Init(string regKeyPath)
        {
            invoker = new Control();
            invoker.CreateControl();
        }

        protected override void UnLoad()
        {
            foreach (IMonitor monitor in runningMonitors)
            {
                monitor.Stop();
            }
            runningMonitors.Clear();
            if (monitorManager != null)
            {
                monitorManager.DataChanged -= OnMonitorDataChanged;
                monitorManager = null;
            }
            if (invoker != null)
            {
                invoker.Dispose();
            }
        }

        /// <summary>
        /// Gives the model the kernel and the connection and ECU it reads from (the page's host, or
        /// a print without a page).
        /// </summary>
        public void SetKernel(string registryPath, object kernel, string bstrConnetionId, int ModuleID)
        {
            ((IECMPropertyPageHelper)this).SetKernel(registryPath, kernel, bstrConnetionId, ModuleID);
        }

        /// <summary>
        /// Whether the ECM is the simulator.
        /// </summary>
        public bool IsSimulatorConnection()
        {
            IConnection connection = ECMServices.Connections.Get(ConnectionId);
            return connection != null && connection.ConnectionType == ConnectionType.Simulator;
        }

        /// <summary>
        /// The parameter's raw value as text; null when it cannot be read (reported).
        /// </summary>
        public string ReadParameter(int parameterID)
        {
            IParameter parameter = Read(parameterID);
            return parameter == null ? null : Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture);
        }

        public string GetDisplayValue(string tokenId)
        {
            return GetParameterDisplayValue(int.Parse(tokenId, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The parameter's value as the metadata shows it; empty when it cannot be read (reported).
        /// </summary>
        public string GetParameterDisplayValue(int parameterId)
        {
            IParameter parameter = Read(parameterId);
            return parameter == null ? string.Empty : parameter.DisplayValue;
        }

        public string GetDisplayName(string parameterId)
        {
            return GetParameterDisplayInfo(parameterId).DisplayName;
        }

        /// <summary>
        /// The parameter's display name and unit from the metadata of the connected ECU; empty
        /// when the metadata has none.
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            try
            {
                IMetadataServices metadata = ECMServices.MetadataServices;
                int ecuType = GetECU(ECMServices.Connections.Get(ConnectionId)).ECUType;
                int id = int.Parse(parameterId, CultureInfo.InvariantCulture);
                IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, id);
                return new ParameterDisplayInfo(metadata.GetParameterDisplayNameInEnglish(id, ecuType),
                    definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId));
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return new ParameterDisplayInfo(string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Takes the monitor parameters the ECM answers into SupportedParametersList, a row each.
        /// </summary>
        public void SetMonitorParameters()
        {
            supportedParameters.Clear();
            foreach (int id in MonitorParameterIds)
            {
                if (Read(id) != null)
                {
                    supportedParameters.Add(supportedParameters.Count, id);
                }
            }
        }

        /// <summary>
        /// Follows the supported monitor parameters: each new value is read again on the page's
        /// thread and reported through MonitorUpdated.
        /// </summary>
        public void BeginMonitoring()
        {
            try
            {
                if (monitorManager == null)
                {
                    monitorManager = (IMonitorManager)GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
                    monitorManager.DataChanged += OnMonitorDataChanged;
                }
                foreach (int id in supportedParameters.Values)
                {
                    IMonitor monitor = monitorManager.GetMonitor(id.ToString(CultureInfo.InvariantCulture));
                    runningMonitors.Add(monitor);
                    monitor.Start(MonitorRate, MonitorRate);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
                RaiseErrorOccurred(FeatureError.FailedToReadParameterData);
            }
        }

        /// <summary>
        /// Reads the event log from the ECM: one entry a filled record, in the ECM's order, its
        /// time stamps as UTC dates and times (empty when 0), the other values as the ECM gives
        /// them. A log that cannot be read raises ErrorOccurred and gives no entries.
        /// </summary>
        public ICollection<FeatureLogParameters> InternalReadLogArray(ILocalizedStringProvider stringProvider, out int numberOfRows)
        {
            List<FeatureLogParameters> logParameters = new List<FeatureLogParameters>();
            try
            {
                IConnection connection = ECMServices.Connections.Get(ConnectionId);
                IReader reader = ((ICommunicationServices)ECMServices.CommunicationServices).Connector.GetReader(ConnectionId);
                IParameterValue log = reader.GetArrayValue(LogArrayId, GetECU(connection).SourceAddress, ParameterFactory.GetProtocol(connection));
                if (log.ReadStatus != ECMServicesErrorCodes.NoError)
                {
                    RaiseErrorOccurred(FeatureError.FailedToReadParameterData);
                }
                else
                {
                    List<IParameterValue> elements = new List<IParameterValue>(log.ValueAsCollection());
                    for (int index = 0; index + LogRecordLength <= elements.Count; index += LogRecordLength)
                    {
                        Func<int, string> value = offset => Convert.ToString(elements[index + offset].Value, CultureInfo.InvariantCulture);
                        Func<int, string> time = offset => FormatTime(elements[index + offset].ValueAs<long>());
                        if (elements[index].ValueAs<long>() == 0)
                        {
                            continue;
                        }
                        logParameters.Add(new FeatureLogParameters
                        {
                            AutoStopTimestamp = time(0),
                            RestartTimestamp = time(1),
                            DesiredFuelState = value(2),
                            MinRestartVoltage = value(3),
                            MaxRrestartCurrent = value(4),
                            ElectrificationConsumption = value(5),
                            AutoStopSOC = value(6),
                            RestartSOC = value(7),
                            StopDuration = value(8),
                            RestartFailureTimestamp = time(9),
                            RestartRequestSource = value(10),
                            RestartDenySource = value(11),
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
                RaiseErrorOccurred(FeatureError.FailedToReadParameterData);
            }
            numberOfRows = logParameters.Count;
            return logParameters;
        }

        /// <summary>
        /// Resets the event log on the ECM; a reset the ECM does not take raises
        /// ErrorOccurredInOperation.
        /// </summary>
        /// <returns>The ECM's exit code (0 when it reset the log), or -1 when it could not be run.</returns>
        public int PerformReset()
        {
            int answer;
            try
            {
                IGroup outParams;
                answer = Services.ExecuteOperation(ResetOperationId, new ParameterValueGroup(), out outParams);
            }
            catch (Exception ex)
            {
                HandleException(ex);
                answer = NoResponse;
            }
            if (answer != 0)
            {
                ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.StartOperationFailed));
            }
            return answer;
        }

        private IParameter Read(int parameterId)
        {
            try
            {
                IParameter parameter = Services.ReadParameter(parameterId);
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return parameter;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            RaiseErrorOccurred(FeatureError.FailedToReadParameterData);
            return null;
        }

        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            Control target = invoker;
            if (target != null && target.IsHandleCreated && !target.IsDisposed)
            {
                target.BeginInvoke((MethodInvoker)delegate
                {
                    if (monitorManager != null)
                    {
                        MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(e.ParameterToken, GetDisplayValue(e.ParameterToken)));
                    }
                });
            }
        }

        private void RaiseErrorOccurred(FeatureError error)
        {
            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
        }

        private IECU GetECU(IConnection connection)
        {
            foreach (ISystem system in connection.Systems)
            {
                IECU ecu = system.GetECU(ModuleId);
                if (ecu != null)
                {
                    return ecu;
                }
            }
            return null;
        }

        private static string FormatTime(long seconds)
        {
            return seconds == 0 ? string.Empty : new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
