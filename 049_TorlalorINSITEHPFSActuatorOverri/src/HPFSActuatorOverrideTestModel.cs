using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using ECMSERVICESAPILib;
// ECMSERVICESAPILib holds a legacy IMonitorService too; the model's is the kernel's (its
// DisplayValueUpdated is what the handler below takes).
using IMonitorService = Torlalor.INSITE.Kernel.ECMServicesAPI.IMonitorService;

namespace Torlalor.INSITE.HPFSActuatorOverrideTest
{
    /// <summary>
    /// This class allows you to access the model. It checks the precondition (the ECM enables the
    /// test and reports no status that keeps the override from running), runs the override
    /// operation to start the high priority fan in the chosen power mode, to change the mode and
    /// to stop it, follows the running override's status on a thread of its own and has the
    /// monitored parameters read through the kernel's monitor service.
    /// </summary>
    [Guid("97DD9EFF-88E8-4489-92C3-CA14B08ECFE2")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Torlalor.HPFSActuatorOverrideTestModel.1")]
    public class HPFSActuatorOverrideTestModel : ECMTestHelper, IHPFSActuatorOverrideTestModel
    {
        /// <summary>
        /// Members below are reached by COM clients only through IHPFSActuatorOverrideTestModel,
        /// because ClassInterfaceType.None means no class interface is generated for this type.
        /// </summary>
        private IMonitorService _monitorService;
        /// <summary>
        /// Private object kept for locking around monitor work; being private, no outside code can
        /// take the same lock.
        /// </summary>
        private Object _lockMonitorObject = new Object();
        /// <summary>
        /// Each public event below stores its handlers in one of these private delegate fields, so
        /// the class can invoke the field directly when raising the event.
        /// </summary>
        private EventHandler<TestStatusUpdatedEventArgs> EventHandlerHPFSActuatorOverrideTestStatusUpdated;
        private HPFSActuatorOverrideTestState PrivateCurrentTestState;
        private EventHandler<ErrorOccurredEventArgs> EventHandlerErrorOccurred;
        private EventHandler<RunOperationEventArgs> EventHandlerErrorOccurredInOperation;
        private EventHandler<MonitorUpdatedEventArgs> EventHandlerMonitorUpdated;
        private EventHandler EventHandlerTestStopped;
        private Thread thread = null;
        private IDataService _dataService = null;
        private bool isStopEventSubscribed = false;
        private List<string> _supportedMonitorParameters = null;
        /// <summary>
        /// Starts as a new status object rather than null, so PrivateStatus always has an object
        /// before any status is assigned.
        /// </summary>
        private HPFSActuatorOverrideTestStatus _privateStatus = new HPFSActuatorOverrideTestStatus();
        private bool _isDispose = false;
        private int _powerMode;

        private bool _IsSVFEnabled = false;
        private IECMServices IECMServices;

        /// <summary>
        /// Handlers added or removed here are combined into the private delegate field. Removing a
        /// handler that was never added leaves the list unchanged.
        /// </summary>
        public event EventHandler<TestStatusUpdatedEventArgs> HPFSActuatorOverrideTestStatusUpdated
        {
            add { EventHandlerHPFSActuatorOverrideTestStatusUpdated += value; }
            remove { EventHandlerHPFSActuatorOverrideTestStatusUpdated -= value; }
        }

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred
        {
            add { EventHandlerErrorOccurred += value; }
            remove { EventHandlerErrorOccurred -= value; }
        }

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation
        {
            add { EventHandlerErrorOccurredInOperation += value; }
            remove { EventHandlerErrorOccurredInOperation -= value; }
        }

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated
        {
            add { EventHandlerMonitorUpdated += value; }
            remove { EventHandlerMonitorUpdated -= value; }
        }

        public event EventHandler TestStopped
        {
            add { EventHandlerTestStopped += value; }
            remove { EventHandlerTestStopped -= value; }
        }

        #region RaiseEvents
        private void RaiseErrorOccurred(HPFSActuatorOverrideTestError errCode)
        {
            Logger.Log(MessageType.Error, "HPFS actuator override test: " + errCode);
            EventHandlerErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(errCode));
        }

        private void RaiseErrorOccurredInOperation(RunOperationEventError errCode)
        {
            Logger.Log(MessageType.Error, "HPFS actuator override test: " + errCode);
            EventHandlerErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(errCode));
        }

        /// <summary>
        /// Reports the status; logMessage writes it to the log as well (the thread that follows
        /// the override logs only a change).
        /// </summary>
        private void RaiseHPFSActuatorOverrideTestStatusUpdated(HPFSActuatorOverrideTestStatus msg, bool logMessage = true)
        {
            if (logMessage)
            {
                Logger.Log(MessageType.Info, string.Format(CultureInfo.InvariantCulture,
                    "HPFS actuator override test: enabled {0}, status {1}, power mode {2}", msg.TestEnabled, msg.OverrideStatus, msg.PowerMode));
            }
            EventHandlerHPFSActuatorOverrideTestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(msg));
        }

        private void RaiseTestStopped()
        {
            EventHandlerTestStopped?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Lets go of the handlers of the model's events once the page unloads.
        /// </summary>
        private void CleanUp()
        {
            EventHandlerHPFSActuatorOverrideTestStatusUpdated = null;
            EventHandlerErrorOccurred = null;
            EventHandlerErrorOccurredInOperation = null;
            EventHandlerMonitorUpdated = null;
            EventHandlerTestStopped = null;
        }
        #endregion

        /// <summary>
        /// DLL default entry point, allows INSITE to run any required initialization functionality.
        /// </summary>
        /// <param name="regKeyPath">Registry key path.</param>
        #region Init
        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                IECMServices = (IECMServices)GetSubSystem(typeof(IECMServices), SubSystemIDs.ECMServices, new Version(1, 2), true);
                _dataService = (IDataService)GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            _supportedMonitorParameters = new List<string>(HPFSActuatorOverrideTestConstants.MonitorTokens);
            PrivateCurrentTestState = HPFSActuatorOverrideTestState.Initialize;
        }
        #endregion
        #region UnLoad
        /// <summary>
        /// An override still running when the page closes is stopped on the ECM.
        /// </summary>
        protected override void UnLoad()
        {
            try
            {
                StopTest();
                AbortSimulatorThread();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            MySelfDispose();
            base.UnLoad();
        }
        #endregion
        #region Implement Interface IHPFSActuatorOverrideTestModel

        /// <summary>
        /// The thread that follows the running override ends (at its next look, within a tenth of
        /// a second and a read); the override is not stopped on the ECM.
        /// </summary>
        public void AbortSimulatorThread()
        {
            Thread running = thread;
            thread = null;
            if (running != null && running != Thread.CurrentThread && running.IsAlive)
            {
                running.Join(2 * HPFSActuatorOverrideTestConstants.StatusPollingRate);
            }
        }

        /// <summary>
        /// The monitor service stops and is given back to the kernel.
        /// </summary>
        private void DisconnectMonitorParameters()
        {
            lock (_lockMonitorObject)
            {
                if (_monitorService == null)
                {
                    return;
                }
                try
                {
                    _monitorService.StopMonitoring();
                    _monitorService.DisplayValueUpdated -= _DiagnosticID_DisplayValueUpdated;
                    foreach (string token in _supportedMonitorParameters)
                    {
                        _monitorService.RemoveParameter(ToId(token), ModuleId);
                    }
                    IECMServices.MonitorServices.Remove(_monitorService.Id);
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
                _monitorService = null;
            }
        }

        /// <summary>
        /// The override status and the power mode the ECM reports; the status is StatusUnknown
        /// when it could not be read (the failure is reported).
        /// </summary>
        private HPFSActuatorOverrideTestStatus GetCurrentParameterValues()
        {
            var status = new HPFSActuatorOverrideTestStatus();
            int value;
            if (TryReadValue(HPFSActuatorOverrideTestConstants.OverrideStatusToken, out value))
            {
                status.OverrideStatus = value;
            }
            else
            {
                RaiseErrorOccurred(HPFSActuatorOverrideTestError.FailedToReadTestStatus);
            }
            if (TryReadValue(HPFSActuatorOverrideTestConstants.PowerModeToken, out value))
            {
                status.PowerMode = value;
            }
            return status;
        }

        /// <summary>
        /// The ECM must enable the test, and the status it reports must let the override run
        /// (inactive, or active already). The status is reported.
        /// </summary>
        public HPFSActuatorOverrideTestState CheckPrecondition()
        {
            int enable;
            HPFSActuatorOverrideTestStatus status;
            if (!TryReadValue(HPFSActuatorOverrideTestConstants.TestEnableToken, out enable))
            {
                RaiseErrorOccurred(HPFSActuatorOverrideTestError.FailedToReadParameterData);
                status = new HPFSActuatorOverrideTestStatus();
            }
            else if (enable != HPFSActuatorOverrideTestConstants.TestIsEnabled)
            {
                status = new HPFSActuatorOverrideTestStatus { TestEnabled = false };
            }
            else
            {
                status = GetCurrentParameterValues();
            }
            bool ready = status.TestEnabled && (status.IsActive || status.OverrideStatus == HPFSActuatorOverrideTestConstants.StatusInactive);
            if (PrivateCurrentTestState != HPFSActuatorOverrideTestState.Running)
            {
                PrivateCurrentTestState = ready ? HPFSActuatorOverrideTestState.Ready : HPFSActuatorOverrideTestState.Precondition;
            }
            PrivateStatus = status;
            RaiseHPFSActuatorOverrideTestStatusUpdated(status);
            return ready ? HPFSActuatorOverrideTestState.Ready : HPFSActuatorOverrideTestState.Precondition;
        }

        /// <summary>
        /// Starts the override in the chosen power mode once the precondition holds, then follows
        /// its status. An override that runs already is not started again.
        /// </summary>
        public HPFSActuatorOverrideTestState StartTest()
        {
            if (PrivateCurrentTestState == HPFSActuatorOverrideTestState.Running)
            {
                return PrivateCurrentTestState;
            }
            if (CheckPrecondition() != HPFSActuatorOverrideTestState.Ready)
            {
                return PrivateCurrentTestState;
            }
            if (!HighPriorityFanActuatorOverride())
            {
                PrivateCurrentTestState = HPFSActuatorOverrideTestState.OperationFailed;
                RaiseErrorOccurredInOperation(RunOperationEventError.StartOperationFailed);
                return PrivateCurrentTestState;
            }
            PrivateCurrentTestState = HPFSActuatorOverrideTestState.Running;
            PrivateStatus = GetCurrentParameterValues();
            RaiseHPFSActuatorOverrideTestStatusUpdated(PrivateStatus);
            thread = new Thread(FollowOverride) { IsBackground = true, Name = "HPFS actuator override" };
            thread.Start();
            return PrivateCurrentTestState;
        }

        /// <summary>
        /// The ECM's value of the power mode the user chose: the first, second or third argument.
        /// </summary>
        private int GetSelectedPowerMode(OperationInputArgument op1, OperationInputArgument op2, OperationInputArgument op3)
        {
            switch (_powerMode)
            {
                case 1:
                    return (int)op2;
                case 2:
                    return (int)op3;
                default:
                    return (int)op1;
            }
        }

        /// <summary>
        /// Runs the override operation: the high priority fan in the chosen power mode. True when
        /// the ECM took it.
        /// </summary>
        private bool HighPriorityFanActuatorOverride()
        {
            return RunOverrideOperation(HPFSActuatorOverrideTestConstants.TestStateStart,
                GetSelectedPowerMode(OperationInputArgument.Low, OperationInputArgument.Medium, OperationInputArgument.High));
        }

        /// <summary>
        /// Stops a running override on the ECM (the fan's power mode goes off) and reports the
        /// status the ECM then gives; a stop the ECM does not take is reported.
        /// </summary>
        public HPFSActuatorOverrideTestState StopTest()
        {
            lock (_lockMonitorObject)
            {
                if (PrivateCurrentTestState != HPFSActuatorOverrideTestState.Running)
                {
                    return PrivateCurrentTestState;
                }
                PrivateCurrentTestState = HPFSActuatorOverrideTestState.Stopped;
            }
            AbortSimulatorThread();
            if (!RunOverrideOperation(HPFSActuatorOverrideTestConstants.TestStateStop, (int)OperationInputArgument.Off))
            {
                PrivateCurrentTestState = HPFSActuatorOverrideTestState.OperationFailed;
                RaiseErrorOccurredInOperation(RunOperationEventError.StopOperationFailed);
                RaiseTestStopped();
                return PrivateCurrentTestState;
            }
            PrivateStatus = GetCurrentParameterValues();
            RaiseHPFSActuatorOverrideTestStatusUpdated(PrivateStatus);
            RaiseTestStopped();
            return PrivateCurrentTestState;
        }

        /// <summary>
        /// The pause between two reads of the running override's status; it ends early when the
        /// thread is to end.
        /// </summary>
        private void Wait()
        {
            for (int waited = 0; waited < HPFSActuatorOverrideTestConstants.StatusPollingRate && IsFollowing; waited += 100)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// The thread of a running override: reads its status each period; a status other than
        /// active (the ECM ended it, a condition keeps it from running, or the status cannot be
        /// read) ends the test, and the override is stopped on the ECM.
        /// </summary>
        private void FollowOverride()
        {
            while (IsFollowing)
            {
                Wait();
                if (!IsFollowing)
                {
                    return;
                }
                HPFSActuatorOverrideTestStatus status = GetCurrentParameterValues();
                lock (_lockMonitorObject)
                {
                    // A stop that came meanwhile reports the status itself, after this one would.
                    if (!IsFollowing)
                    {
                        return;
                    }
                    bool changed = status.OverrideStatus != PrivateStatus.OverrideStatus || status.PowerMode != PrivateStatus.PowerMode;
                    PrivateStatus = status;
                    RaiseHPFSActuatorOverrideTestStatusUpdated(status, changed);
                }
                if (!status.IsActive)
                {
                    StopTest();
                    return;
                }
            }
        }

        /// <summary>
        /// Whether the calling thread is the one that follows the running override.
        /// </summary>
        private bool IsFollowing
        {
            get { return thread == Thread.CurrentThread && PrivateCurrentTestState == HPFSActuatorOverrideTestState.Running && !_isDispose; }
        }

        /// <summary>
        /// Runs the override operation with the test state and the power mode; true when the ECM
        /// took it.
        /// </summary>
        private bool RunOverrideOperation(int testState, int powerMode)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(HPFSActuatorOverrideTestConstants.TestStateToken, testState);
                inputArgs.Add(HPFSActuatorOverrideTestConstants.PowerModeToken, powerMode);
                IGroup outParams;
                return _dataService.ExecuteOperation(HPFSActuatorOverrideTestConstants.OperationID, inputArgs, out outParams) == HPFSActuatorOverrideTestConstants.OperationSuccess;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return false;
            }
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private bool TryReadValue(int token, out int value)
        {
            value = 0;
            try
            {
                IParameter parameter = _dataService.ReadParameter(token);
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    value = Convert.ToInt32(Convert.ToDouble(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
                    return true;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            return false;
        }

        private bool TryReadDisplayValue(string tokenId, out string value)
        {
            value = null;
            try
            {
                IParameter parameter = _dataService.ReadParameter(ToId(tokenId));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    value = parameter.DisplayValue;
                    return true;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            return false;
        }

        /// <summary>
        /// Reads and writes the status field directly with no locking or copying, so callers share
        /// the same status object.
        /// </summary>
        private HPFSActuatorOverrideTestStatus PrivateStatus
        {
            get
            {
                return _privateStatus;
            }
            set
            {
                _privateStatus = value;
            }
        }

        public HPFSActuatorOverrideTestState CurrentTestState
        {
            get
            {
                return PrivateCurrentTestState;
            }
        }

        public List<string> SupportedMonitorParametersList
        {
            get
            {
                return _supportedMonitorParameters;
            }
        }

        /// <summary>
        /// The parameter's name and the short name of its unit, from the metadata of the ECU.
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            IMetadataServices metadata = IECMServices.MetadataServices;
            int ecuType = IECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
            IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, ToId(parameterId));
            return new ParameterDisplayInfo(metadata.GetParameterDisplayNameInEnglish(ToId(parameterId), ecuType),
                definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId));
        }

        /// <summary>
        /// Chooses the power mode (0 low, 1 medium, 2 high; anything else is no choice and is
        /// reported). A running override is given the new mode at once.
        /// </summary>
        public void Apply(int selectedInputOption)
        {
            if (selectedInputOption < 0 || selectedInputOption > 2)
            {
                RaiseErrorOccurred(HPFSActuatorOverrideTestError.PowerModeNotSelected);
                return;
            }
            _powerMode = selectedInputOption;
            if (PrivateCurrentTestState != HPFSActuatorOverrideTestState.Running)
            {
                return;
            }
            if (!HighPriorityFanActuatorOverride())
            {
                RaiseErrorOccurredInOperation(RunOperationEventError.ApplyOperationFailed);
                return;
            }
            PrivateStatus = GetCurrentParameterValues();
            RaiseHPFSActuatorOverrideTestStatusUpdated(PrivateStatus);
        }

        public bool IsSimulatorConnection
        {
            get
            {
                IConnection connection = IECMServices == null ? null : IECMServices.Connections.Get(ConnectionId);
                return connection != null && connection.ConnectionType == ConnectionType.Simulator;
            }
        }

        /// <summary>
        /// The token's value as the page shows it; "-" when it cannot be read (the failure is
        /// reported).
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            string value;
            if (TryReadDisplayValue(tokenId, out value))
            {
                return value;
            }
            RaiseErrorOccurred(HPFSActuatorOverrideTestError.FailedToReadParameterData);
            return "-";
        }

        /// <summary>
        /// A value of a monitored parameter read by the monitor service (on its thread): read
        /// again for its display form (the service gives the raw value) and reported; values of
        /// other ECUs, unread values and values after the page unloaded are dropped.
        /// </summary>
        private void _DiagnosticID_DisplayValueUpdated(object sender, DisplayValueUpdatedEventArgs e)
        {
            string tokenId = e.ParameterId.ToString(CultureInfo.InvariantCulture);
            string value;
            lock (_lockMonitorObject)
            {
                if (_isDispose || e.ECUId != ModuleId || e.DisplayValue == null || !_supportedMonitorParameters.Contains(tokenId)
                    || !TryReadDisplayValue(tokenId, out value))
                {
                    return;
                }
            }
            EventHandlerMonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(tokenId, value));
        }

        /// <summary>
        /// Has the monitor service read the monitored parameters once a period, from now until
        /// the page unloads. A service the kernel cannot give (the connection is not open) is
        /// reported.
        /// </summary>
        public void SetMonitorParameters()
        {
            lock (_lockMonitorObject)
            {
                if (_isDispose)
                {
                    return;
                }
                try
                {
                    if (_monitorService == null)
                    {
                        _monitorService = IECMServices.MonitorServices.Add(ConnectionId);
                        _monitorService.DisplayValueUpdated += _DiagnosticID_DisplayValueUpdated;
                    }
                    foreach (string token in HPFSActuatorOverrideTestConstants.MonitorTokens)
                    {
                        MonitorParameter_TokenIdAddedOrModified(token, token);
                    }
                    if (!_monitorService.IsActive)
                    {
                        _monitorService.StartMonitoring();
                    }
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                    RaiseErrorOccurred(HPFSActuatorOverrideTestError.FailedToReadParameterData);
                }
            }
        }

        /// <summary>
        /// A monitored parameter is added to the monitor service (appendedTokenId; added again,
        /// its setting is modified) and its row (tokenId) to the list, when it has none.
        /// </summary>
        private void MonitorParameter_TokenIdAddedOrModified(string appendedTokenId, string tokenId)
        {
            _monitorService.AddParameter(ToId(appendedTokenId), ModuleId, HPFSActuatorOverrideTestConstants.MonitorSamplingRate, TriggerType.Periodic);
            if (!_supportedMonitorParameters.Contains(tokenId))
            {
                _supportedMonitorParameters.Add(tokenId);
            }
        }

        #endregion

        /// <summary>
        /// The model lets go of the monitor service, the handlers of its events and the kernel.
        /// </summary>
        private void MySelfDispose()
        {
            DisconnectMonitorParameters();
            lock (_lockMonitorObject)
            {
                _isDispose = true;
            }
            CleanUp();
            _dataService = null;
            IECMServices = null;
        }
    }
}
