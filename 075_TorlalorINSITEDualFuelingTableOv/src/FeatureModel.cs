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

namespace Torlalor.INSITE.DualFuelingTableOverride
{
    /// <summary>
    /// The feature's model: reads the override's status and the feature type from the ECM through
    /// the helper's data service, runs the override's operation with the test state (start, stop)
    /// and, while it runs, follows the status through the kernel's monitors: a status other than
    /// Active ends it. Its status events are raised on the thread that loaded it (the page's).
    /// </summary>
    [Guid("D2417FA4-49BD-4AAA-9797-9A4535CD0751")]
    [ComVisible(true)]
    [ProgId("Torlalor.DualFuelingTableOverrideModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class FeatureModel : ECMPropertyPageHelper, IFeatureModel
    {
        private IECUDataService dataService;
        private IMonitorManager monitorManager;
        private IMonitor statusMonitor;
        private FeatureState currentState = FeatureState.Precondition;

        /// <summary>
        /// The status last reported while the override runs, so that a status is reported once
        /// when it changes.
        /// </summary>
        private FeatureStatus lastStatus;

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

        public event EventHandler<FeatureStatusUpdatedEventArgs> FeatureStatusUpdated;

        public event EventHandler FeatureStopped;

        /// <summary>
        /// The type of the feature's connection; no connection when it is gone.
        /// </summary>
        public ConnectionTypesEnum ConnectionType()
        {
            IConnection connection = ECMServices == null ? null : ECMServices.Connections.Get(ConnectionId);
            return connection == null ? ConnectionTypesEnum.CT_NoConnection : new ConnectionAdapter(connection).type;
        }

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
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// An override still running when the page closes is stopped on the ECM.
        /// </summary>
        protected override void UnLoad()
        {
            if (currentState == FeatureState.Running)
            {
                StopFeature();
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
        /// Starts the override: refused (Precondition, nothing sent) while the ECM reports faults or
        /// the feature type is off or cannot be read; an operation the ECM does not take is
        /// reported (OperationFailed), one that cannot be run at all gives Failed. Once it runs, the
        /// status is followed.
        /// </summary>
        public FeatureState StartFeature()
        {
            if (currentState == FeatureState.Running)
            {
                return currentState;
            }
            int type = ReadRaw(FeatureTokens.FeatureType, FeatureError.FailedToReadParameterData);
            FeatureStatus status = ToStatus(ReadRaw(FeatureTokens.Status, FeatureError.FailedToReadFeatureStatusEnum));
            if (type < 0 || (FeatureType)type == FeatureType.Off || status == FeatureStatus.ECMFaults || status == FeatureStatus.Unknown)
            {
                return currentState = FeatureState.Precondition;
            }
            currentState = RunOperation(FeatureTokens.Start, RunOperationEventError.StartOperationFailed);
            if (currentState == FeatureState.Running)
            {
                lastStatus = FeatureStatus.Unknown;
                statusMonitor = monitorManager.GetMonitor(FeatureTokens.Status);
                statusMonitor.Start(0, FeatureTokens.MonitorUpdateRate);
            }
            return currentState;
        }

        /// <summary>
        /// Stops following the status and stops the override on the ECM; a stop the ECM does not
        /// take is reported.
        /// </summary>
        public FeatureState StopFeature()
        {
            StopMonitoring();
            FeatureState result = RunOperation(FeatureTokens.Stop, RunOperationEventError.StopOperationFailed);
            currentState = result == FeatureState.Running ? FeatureState.Stopped : result;
            return currentState;
        }

        /// <summary>
        /// The parameter's display name and units from the metadata; empty when it is unknown.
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
        /// The parameter's value as the ECM gives it for display; "-" when it cannot be read (the
        /// failure is reported).
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            IParameter parameter = Read(tokenId, FeatureError.FailedToReadParameterData);
            return parameter == null ? FeatureTokens.NotAvailable : parameter.DisplayValue;
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private static FeatureStatus ToStatus(int value)
        {
            return Enum.IsDefined(typeof(FeatureStatus), value) ? (FeatureStatus)value : FeatureStatus.Unknown;
        }

        /// <summary>
        /// Reads the parameter from the ECM; null when it cannot be read (the error is reported).
        /// </summary>
        private IParameter Read(string token, FeatureError error)
        {
            try
            {
                IParameter parameter = dataService.ReadParameter(ToId(token));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return parameter;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
            return null;
        }

        /// <summary>
        /// The parameter's number; -1 when it cannot be read (the error is reported).
        /// </summary>
        private int ReadRaw(string token, FeatureError error)
        {
            IParameter parameter = Read(token, error);
            return parameter == null ? -1 : Convert.ToInt32(parameter.RawValue, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Runs the override's operation with the test state: Running when the ECM took it,
        /// OperationFailed when it did not (reported), Failed when it could not be run.
        /// </summary>
        private FeatureState RunOperation(int testState, RunOperationEventError error)
        {
            FeatureState result;
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(FeatureTokens.TestState, testState);
                IGroup outParams;
                result = dataService.ExecuteOperation(FeatureTokens.Operation, inputArgs, out outParams) == FeatureTokens.OperationSuccess
                    ? FeatureState.Running : FeatureState.OperationFailed;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                result = FeatureState.Failed;
            }
            if (result != FeatureState.Running)
            {
                ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(error));
            }
            return result;
        }

        private void StopMonitoring()
        {
            if (statusMonitor != null)
            {
                statusMonitor.Stop();
                statusMonitor = null;
            }
        }

        /// <summary>
        /// The monitored status, on the page's thread: a changed one is reported; one other than Active ends
        /// the override.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            Control target = invoker;
            if (e.ParameterToken != FeatureTokens.Status || target == null || !target.IsHandleCreated || target.IsDisposed)
            {
                return;
            }
            // The monitor gives the value read as text.
            double value;
            FeatureStatus status = double.TryParse(Convert.ToString(e.Value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                ? ToStatus((int)value) : FeatureStatus.Unknown;
            target.BeginInvoke((MethodInvoker)delegate
            {
                if (currentState != FeatureState.Running || status == lastStatus)
                {
                    return;
                }
                lastStatus = status;
                FeatureStatusUpdated?.Invoke(this, new FeatureStatusUpdatedEventArgs(status));
                if (status != FeatureStatus.Active)
                {
                    StopMonitoring();
                    currentState = FeatureState.Stopped;
                    FeatureStopped?.Invoke(this, EventArgs.Empty);
                }
            });
        }
    }
}
