using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.AFTParticulateSensorRegen
{
    /// <summary>
    /// The helper of the particulate sensor regeneration: checks that the ECM supports it and that
    /// its preconditions hold (the status the ECM reports), runs the regeneration's operation on
    /// the ECM through the helper's ECU data service, and while it runs follows its status and the
    /// monitored values through the helper's monitor manager. A status other than Active ends the
    /// regeneration (Inactive: it is complete). The monitors' values are read on the monitor's
    /// thread; the events are raised on the page's.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.AFTParticulateSensorRegenModel.1")]
    [Guid("CC553EE7-4A96-433E-BF89-C6D2281F61EE")]
    public class AFTParticulateSensorRegenHelper : ECMPropertyPageHelper, IAFTParticulateSensorRegenHelper, IAFTParticulateSensorRegenEvents
    {
        #region Fields

        private IDataService dataService;

        private IMonitorManager monitorManager;

        private IECMServices ecmServices;

        private FeatureState state = FeatureState.Initialize;

        /// <summary>
        /// The last status reported while the regeneration runs, so that a status is reported
        /// when it changes.
        /// </summary>
        private ParticulateSensorRegenStatus lastStatus = ParticulateSensorRegenStatus.Unknown;

        private bool isMonitoring;

        /// <summary>
        /// A control of the page's thread, made in Init: the events are raised through it.
        /// </summary>
        private Control uiThread;

        #endregion

        #region Events

        public event EventHandler<FeatureStatusUpdatedEventArgs> FeatureStatusUpdated;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        #endregion

        /// <summary>
        /// Parameterless constructor so the class can be created through COM by its ProgId.
        /// </summary>
        public AFTParticulateSensorRegenHelper()
        {
        }

        #region Helper

        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                uiThread = new Control();
                uiThread.CreateControl();
                monitorManager = GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager,
                    new Version(1, 0), true) as IMonitorManager;
                dataService = GetSubSystem(typeof(IDataService), SubSystemIDs.DataService,
                    new Version(1, 1), true) as IDataService;
                ecmServices = GetSubSystem(typeof(IECMServices), SubSystemIDs.ECMServices,
                    new Version(1, 2), true) as IECMServices;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        protected override void UnLoad()
        {
            try
            {
                StopMonitoring();
                if (uiThread != null)
                {
                    uiThread.Dispose();
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        #endregion

        #region IAFTParticulateSensorRegenHelper

        /// <summary>
        /// Whether the ECM's metadata knows the regeneration's status and its operation.
        /// </summary>
        public FeatureSupportedStatus IsFeatureSupported()
        {
            try
            {
                int ecuType = GetECUType();
                IParameterDefinitions definitions = ecmServices.MetadataServices.ParameterDefinitions;
                if (definitions.IsParameterSupported(ecuType, ToId(AFTParticulateSensorRegenConstants.StatusToken))
                    && definitions.IsParameterSupported(ecuType, AFTParticulateSensorRegenConstants.RegenOperationId))
                {
                    return FeatureSupportedStatus.True;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }

            return FeatureSupportedStatus.False;
        }

        /// <summary>
        /// Reads the monitored values and the status the ECM reports, reports them and returns the
        /// status; one that cannot be read, or a number the feature does not know, is Unknown.
        /// </summary>
        public ParticulateSensorRegenStatus CheckPreconditions()
        {
            foreach (string token in AFTParticulateSensorRegenConstants.MonitorParameters)
            {
                string value = GetDisplayValue(token);
                Raise(() => MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(token, value)));
            }

            ParticulateSensorRegenStatus status = ReadStatus();
            Raise(() => FeatureStatusUpdated?.Invoke(this, new FeatureStatusUpdatedEventArgs(status)));
            return status;
        }

        /// <summary>
        /// Checks the preconditions and, when they hold, runs the regeneration on the ECM and
        /// follows it. Returns Precondition when a precondition failed (the status says which),
        /// OperationFailed when the ECM did not run the operation, Running while it runs.
        /// </summary>
        public FeatureState StartFeature()
        {
            state = FeatureState.Precondition;
            ParticulateSensorRegenStatus status = CheckPreconditions();
            if (status != ParticulateSensorRegenStatus.Active && status != ParticulateSensorRegenStatus.Inactive)
            {
                return state;
            }

            if (!RunOperation())
            {
                state = FeatureState.OperationFailed;
                return state;
            }

            state = FeatureState.Running;
            lastStatus = status;
            StartMonitoring();
            ReportStatus(ReadStatus());
            return state;
        }

        #endregion

        #region Private Methods

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The type of the feature's ECU, by which the metadata knows its parameters.
        /// </summary>
        private int GetECUType()
        {
            IConnection connection = ecmServices.Connections.Get(ConnectionId);
            if (connection != null && connection.Systems != null)
            {
                foreach (ISystem system in connection.Systems)
                {
                    IECU ecu = system.GetECU(ModuleId);
                    if (ecu != null)
                    {
                        return ecu.ECUType;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// The token's value as the ECM gives it, for display; NoValue when it cannot be read.
        /// </summary>
        private string GetDisplayValue(string token)
        {
            try
            {
                IParameter parameter = dataService.ReadParameter(ToId(token));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return parameter.DisplayValue;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }

            return AFTParticulateSensorRegenConstants.NoValue;
        }

        private ParticulateSensorRegenStatus ReadStatus()
        {
            try
            {
                IParameter parameter = dataService.ReadParameter(ToId(AFTParticulateSensorRegenConstants.StatusToken));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    int value = Convert.ToInt32(parameter.RawValue, CultureInfo.InvariantCulture);
                    return Enum.IsDefined(typeof(ParticulateSensorRegenStatus), value) ? (ParticulateSensorRegenStatus)value : ParticulateSensorRegenStatus.Unknown;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }

            Logger.Log(MessageType.Error, GetType().Name + ": the regeneration's status could not be read.");
            return ParticulateSensorRegenStatus.Unknown;
        }

        /// <summary>
        /// Runs the regeneration's operation (no argument); false when it could not be run or the
        /// ECM did not accept it.
        /// </summary>
        private bool RunOperation()
        {
            try
            {
                IGroup outParams;
                return dataService.ExecuteOperation(AFTParticulateSensorRegenConstants.RegenOperationId, new ParameterValueGroup(), out outParams)
                    == AFTParticulateSensorRegenConstants.OperationSuccess;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Reports a status that has changed while the regeneration runs; one other than Active
        /// ends it.
        /// </summary>
        private void ReportStatus(ParticulateSensorRegenStatus status)
        {
            if (state != FeatureState.Running || status == lastStatus)
            {
                return;
            }

            lastStatus = status;
            if (status != ParticulateSensorRegenStatus.Active)
            {
                StopMonitoring();
                state = FeatureState.Initialize;
            }
            Raise(() => FeatureStatusUpdated?.Invoke(this, new FeatureStatusUpdatedEventArgs(status)));
        }

        private void StartMonitoring()
        {
            if (isMonitoring)
            {
                return;
            }

            isMonitoring = true;
            monitorManager.GetMonitor(AFTParticulateSensorRegenConstants.StatusToken).Start(AFTParticulateSensorRegenConstants.MonitorPollingRate, AFTParticulateSensorRegenConstants.MonitorUpdateRate);
            foreach (string token in AFTParticulateSensorRegenConstants.MonitorParameters)
            {
                monitorManager.GetMonitor(token).Start(AFTParticulateSensorRegenConstants.MonitorPollingRate, AFTParticulateSensorRegenConstants.MonitorUpdateRate);
            }
            monitorManager.DataChanged += OnMonitorDataChanged;
        }

        private void StopMonitoring()
        {
            if (!isMonitoring || monitorManager == null)
            {
                return;
            }

            isMonitoring = false;
            monitorManager.DataChanged -= OnMonitorDataChanged;
            monitorManager.GetMonitor(AFTParticulateSensorRegenConstants.StatusToken).Stop();
            foreach (string token in AFTParticulateSensorRegenConstants.MonitorParameters)
            {
                monitorManager.GetMonitor(token).Stop();
            }
        }

        /// <summary>
        /// A monitored token has a new value (on the monitor's thread): the status is read and
        /// reported on the page's thread, a monitor's value is shown.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            try
            {
                if (e.ParameterToken == AFTParticulateSensorRegenConstants.StatusToken)
                {
                    ParticulateSensorRegenStatus status = ReadStatus();
                    Raise(() => ReportStatus(status));
                }
                else
                {
                    string value = GetDisplayValue(e.ParameterToken);
                    Raise(() => MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(e.ParameterToken, value)));
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Runs on the page's thread: at once when called there (or before Init), else queued.
        /// </summary>
        private void Raise(Action raise)
        {
            Control control = uiThread;
            if (control == null || !control.InvokeRequired)
            {
                raise();
            }
            else if (!control.IsDisposed)
            {
                control.BeginInvoke(raise);
            }
        }

        #endregion
    }
}
