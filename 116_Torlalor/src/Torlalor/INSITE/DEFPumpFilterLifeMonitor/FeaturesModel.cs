using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMSERVICESAPILib;
using ECMServicesAdapter.ConnectionServicesAdapters;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.DEFPumpFilterLifeMonitor
{
    /// <summary>
    /// The DEF pump filter life monitor model: reads the filter's monitors and the ECM's reset log
    /// through the kernel, follows the monitors, and runs the reset on the ECM. Errors reach the
    /// presenter through ErrorOccurred and ErrorOccurredInOperation.
    /// </summary>
    [ComVisible(true)]
    [ProgId("Torlalor.DEFPumpFilterLifeMonitorModel.1")]
    [Guid("5B0E7C41-2D6A-4F38-9E15-7A11C6D20116")]
    [ClassInterface(ClassInterfaceType.None)]
    public class FeaturesModel : ECMPropertyPageHelper, IFeaturesModel
    {
        /// <summary>
        /// The monitors (the part names no ids, so they take its range): filter life remaining,
        /// distance and time since the last reset.
        /// </summary>
        private static readonly int[] MonitorParameterIds = { 0x01160101, 0x01160102, 0x01160103 };

        /// <summary>
        /// The reset (known to the ECM by the feature's name), which takes no argument.
        /// </summary>
        private const int ResetOperationId = 0x01160200;

        private const int MonitorRate = 1000;

        private const int NoResponse = -1;

        private readonly List<int> supportedParameters = new List<int>();

        private readonly List<IMonitor> runningMonitors = new List<IMonitor>();

        private IMonitorManager monitorManager;

        /// <summary>
        /// A control of the page's thread, which the monitor values are reported on.
        /// </summary>
        private Control invoker;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// The monitors the ECM answers, in the grid's order.
        /// </summary>
        public List<int> SupportedParametersList
        {
            get { return supportedParameters; }
        }

        /// <summary>
        /// The type of the feature's connection; no connection when it is gone.
        /// </summary>
        public ConnectionTypesEnum ConnectionType
        {
            get
            {
                IConnection connection = ECMServices == null ? null : ECMServices.Connections.Get(ConnectionId);
                return connection == null ? ConnectionTypesEnum.CT_NoConnection : new ConnectionAdapter(connection).type;
            }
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
        /// Takes the monitors the ECM answers into SupportedParametersList.
        /// </summary>
        public void SetMonitorGrid()
        {
            supportedParameters.Clear();
            foreach (int id in MonitorParameterIds)
            {
                if (Read(id) != null)
                {
                    supportedParameters.Add(id);
                }
            }
        }

        /// <summary>
        /// Follows the supported monitors: each new value is read again on the page's thread and
        /// reported through MonitorUpdated.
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
                foreach (int id in supportedParameters)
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
        /// Reads a log array from the ECM through the kernel's reader (the data service of the
        /// connection reads no arrays), its elements as 025's log array holds them; null when it
        /// cannot be read (reported).
        /// </summary>
        public IArray InternalReadLogArray(int parameterID)
        {
            try
            {
                IConnection connection = ECMServices.Connections.Get(ConnectionId);
                IReader reader = ((ICommunicationServices)ECMServices.CommunicationServices).Connector.GetReader(ConnectionId);
                IParameterValue log = reader.GetArrayValue(parameterID, GetECU(connection).SourceAddress, ParameterFactory.GetProtocol(connection));
                if (log.ReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return new ChargeSessionHistory.LogArray(parameterID, log.ValueAsCollection(), log.ReadStatus);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            RaiseErrorOccurred(FeatureError.FailedToReadParameterData);
            return null;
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
        /// The parameter's value as the metadata shows it; empty when it cannot be read (reported).
        /// </summary>
        public string GetDisplayValue(int tokenId)
        {
            IParameter parameter = Read(tokenId);
            return parameter == null ? string.Empty : parameter.DisplayValue;
        }

        /// <summary>
        /// Resets the filter life on the ECM; a reset the ECM does not take raises
        /// ErrorOccurredInOperation.
        /// </summary>
        /// <returns>The ECM's exit code (0 when it took the reset), or -1 when it could not be run.</returns>
        public int ExecuteOperation()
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
                        int id = int.Parse(e.ParameterToken, CultureInfo.InvariantCulture);
                        MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(id, GetDisplayValue(id)));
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
    }
}
