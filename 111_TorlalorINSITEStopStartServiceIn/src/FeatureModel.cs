using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMSERVICESAPILib;
using ECMServicesAdapter.ConnectionServicesAdapters;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.StopStartServiceInhibit
{
    /// <summary>
    /// The feature's model: runs the inhibit's operation with the test state (start, stop) through
    /// the helper's data service and follows the inhibit's status through the kernel's monitors; a
    /// status other than Active ends a running inhibit. Its monitor events are raised on the thread
    /// that loaded it (the page's).
    /// </summary>
    [Guid("5E0B1C7A-2F43-4D19-9A6E-3C1D0B111A01")]
    [ComVisible(true)]
    [ProgId("Torlalor.StopStartServiceInhibitModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class FeatureModel : ECMPropertyPageHelper, IFeatureModel
    {
        private IECUDataService dataService;
        private IMonitorManager monitorManager;
        private IMonitor statusMonitor;
        private FeatureState currentState = FeatureState.Precondition;

        /// <summary>
        /// The status last reported, so that a status is reported once when it changes.
        /// </summary>
        private FeatureStatus lastStatus = FeatureStatus.Unknown;

        /// <summary>
        /// A window of the thread that loaded the model (the page's): the monitored status is
        /// handed to that thread through it.
        /// </summary>
        private Control invoker;

        /// <summary>
        /// Parameterless, so the host can create it by its ProgId.
        /// </summary>
        public FeatureModel()
        {
        }

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public FeatureState CurrentFeatureState
        {
            get { return currentState; }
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

        /// <summary>
        /// Takes the data service and follows the status from the start.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                invoker = new Control();
                invoker.CreateControl();
                dataService = (IECUDataService)GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
                monitorManager = (IMonitorManager)GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
                monitorManager.DataChanged += OnMonitorDataChanged;
                statusMonitor = monitorManager.GetMonitor(FeatureTokens.Status);
                statusMonitor.Start(0, FeatureTokens.MonitorUpdateRate);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// An inhibit still running when the page closes is stopped on the ECM.
        /// </summary>
        protected override void UnLoad()
        {
            if (currentState == FeatureState.Running)
            {
                StopFeature();
            }
            if (statusMonitor != null)
            {
                statusMonitor.Stop();
                statusMonitor = null;
            }
            if (monitorManager != null)
            {
                monitorManager.DataChanged -= OnMonitorDataChanged;
            }
            if (invoker != null)
            {
                invoker.Dispose();
            }
            base.UnLoad();
        }

        /// <summary>
        /// Starts the inhibit: refused (Precondition, nothing sent) while its status cannot be read
        /// (reported); an operation the ECM does not take is reported (OperationFailed).
        /// </summary>
        public FeatureState StartFeature()
        {
            if (currentState == FeatureState.Running)
            {
                return currentState;
            }
            if (ReadStatus() == FeatureStatus.Unknown)
            {
                return currentState = FeatureState.Precondition;
            }
            currentState = RunOperation(FeatureTokens.Start, RunOperationEventError.StartOperationFailed);
            // The next status the monitor reads is reported, whatever it read before the start.
            lastStatus = FeatureStatus.Unknown;
            return currentState;
        }

        /// <summary>
        /// Stops the inhibit on the ECM; a stop the ECM does not take is reported.
        /// </summary>
        public FeatureState StopFeature()
        {
            FeatureState result = RunOperation(FeatureTokens.Stop, RunOperationEventError.StopOperationFailed);
            currentState = result == FeatureState.Running ? FeatureState.Stopped : result;
            return currentState;
        }

        /// <summary>
        /// The parameter's display name and units from the metadata; the id when it is unknown.
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            try
            {
                int ecuType = ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
                IMetadataServices metadata = ECMServices.MetadataServices;
                IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, ToId(parameterId));
                return new ParameterDisplayInfo(metadata.GetParameterDisplayNameInEnglish(ToId(parameterId), ecuType),
                    definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId));
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return new ParameterDisplayInfo(parameterId, string.Empty);
            }
        }

        /// <summary>
        /// The inhibit's status as the ECM gives it for display; "-" when it cannot be read (the
        /// failure is reported).
        /// </summary>
        public string UpdatedParameterValue()
        {
            IParameter parameter = Read();
            return parameter == null ? FeatureTokens.NotAvailable : parameter.DisplayValue;
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the status from the ECM; null when it cannot be read (the error is reported).
        /// </summary>
        private IParameter Read()
        {
            try
            {
                IParameter parameter = dataService.ReadParameter(ToId(FeatureTokens.Status));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return parameter;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(FeatureError.FailedToReadFeatureStatusEnum));
            return null;
        }

        private FeatureStatus ReadStatus()
        {
            IParameter parameter = Read();
            int value = parameter == null ? -1 : Convert.ToInt32(parameter.RawValue, CultureInfo.InvariantCulture);
            return Enum.IsDefined(typeof(FeatureStatus), value) ? (FeatureStatus)value : FeatureStatus.Unknown;
        }

        /// <summary>
        /// Runs the inhibit's operation with the test state: Running when the ECM took it,
        /// OperationFailed when it did not or it could not be run (reported).
        /// </summary>
        private FeatureState RunOperation(int testState, RunOperationEventError error)
        {
            FeatureState result = FeatureState.OperationFailed;
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(FeatureTokens.TestState, testState);
                IGroup outParams;
                if (dataService.ExecuteOperation(FeatureTokens.Operation, inputArgs, out outParams) == FeatureTokens.OperationSuccess)
                {
                    result = FeatureState.Running;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            if (result != FeatureState.Running)
            {
                ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(error));
            }
            return result;
        }

        /// <summary>
        /// The monitored status, read again on the page's thread: a changed one is reported; one
        /// other than Active ends a running inhibit.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            Control target = invoker;
            if (e.ParameterToken != FeatureTokens.Status || target == null || !target.IsHandleCreated || target.IsDisposed)
            {
                return;
            }
            target.BeginInvoke((MethodInvoker)delegate
            {
                IParameter parameter = dataService.ReadParameter(ToId(FeatureTokens.Status));
                if (parameter.LastReadStatus != ECMServicesErrorCodes.NoError)
                {
                    return;
                }
                int value = Convert.ToInt32(parameter.RawValue, CultureInfo.InvariantCulture);
                FeatureStatus status = Enum.IsDefined(typeof(FeatureStatus), value) ? (FeatureStatus)value : FeatureStatus.Unknown;
                if (status == lastStatus)
                {
                    return;
                }
                lastStatus = status;
                if (currentState == FeatureState.Running && status != FeatureStatus.Active)
                {
                    currentState = FeatureState.Stopped;
                }
                MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(FeatureTokens.Status, parameter.DisplayValue));
            });
        }
    }
}
