/*
 * Runs the SCR performance test on the ECM and reports its progress as events. Init gets the
 * monitor manager, the data service and the ECM services from the helper. IsTestSupported checks
 * the metadata and the enable token. CheckPrecondition reads the status tokens and whether the
 * user may start the test now. StartTest and StopTest run the test operation with a start or stop
 * argument and switch the status and monitor tokens on or off. After that, the monitors' callbacks
 * read the status tokens again and report only values that changed, or pass monitor values on for
 * display. testState, statusValues and isMonitoring are shared between the callers and the
 * callbacks and are changed under stateLock. An overall status other than ACTIVE, read while
 * running, ends the test the same way StopTest does.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.AftertreatmentSCRPerformanceTest
{
    /// <summary>
    /// Model of the Aftertreatment SCR Performance Test: reads the test's tokens through the
    /// helper's ECU data service, runs the test operation on the ECM and follows the test's
    /// status tokens and monitor data through the helper's monitor manager.
    /// </summary>
    [Guid("9A727975-3CBA-4CDF-AA34-990A21466C7C")]
    [ComVisible(true)]
    [ProgId("Torlalor.AftertreatmentSCRPerformanceTestModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class AftertreatmentSCRPerformanceTestModel : ECMTestHelper, IAftertreatmentSCRPerformanceTestModel
    {
        #region Events

        public event EventHandler<TestStatusUpdatedEventArgs> SCRPerformanceTestStatusUpdated;

        public event EventHandler<NOxTestStatusUpdatedEventArgs> SCRNOxTestStatusUpdated;

        public event EventHandler<NOxInTestStatusUpdatedEventArgs> SCRNOxInTestStatusUpdated;

        public event EventHandler<CatalystTestStatusUpdatedEventArgs> SCRCatalystTestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler TestStopped;

        #endregion

        #region Members

        /// <summary>
        /// The tokens whose values the monitor grid shows.
        /// </summary>
        private static readonly string[] MonitorTokens =
        {
            SCRPerformanceTestTokens.AFTInjectorStatus,
            SCRPerformanceTestTokens.AFTDPFSootLoad,
            SCRPerformanceTestTokens.AFTDPFIntakeTemperature,
            SCRPerformanceTestTokens.AFTIntakeNOx,
            SCRPerformanceTestTokens.AFTSCROutletTemperature,
            SCRPerformanceTestTokens.AFTSCRIntakeTemperature,
            SCRPerformanceTestTokens.AFTOutletNOx,
            SCRPerformanceTestTokens.AFTDOCIntakeTemperature,
            SCRPerformanceTestTokens.BarometricAirPressure,
            SCRPerformanceTestTokens.ExhaustVolumetricFlowrate,
            SCRPerformanceTestTokens.OEMAmbientAirTemperature
        };

        /// <summary>
        /// The status tokens the ECM reports the test's progress and results in.
        /// </summary>
        private static readonly string[] StatusTokens =
        {
            SCRPerformanceTestTokens.AFTSCRPerfTestStatus,
            SCRPerformanceTestTokens.AFTNOxInTestStatus,
            SCRPerformanceTestTokens.AFTNOxOutTestStatus,
            SCRPerformanceTestTokens.AFTSCRCatalystPerfStatus
        };

        /// <summary>
        /// Set in Init. It stays null if Init failed before reaching it, which StopMonitoring
        /// checks for.
        /// </summary>
        private IMonitorManager monitorManager;

        private IDataService dataService;

        private IECMServices ecmServices;

        /// <summary>
        /// Initialize after Init, and afterwards Precondition, Running, Stopped or OperationFailed
        /// as the public methods and ReadStatus set it.
        /// </summary>
        private SCRPerformanceTestState testState;

        private readonly object stateLock = new object();

        /// <summary>
        /// The last value read of each status token, so that a status is reported when it changes.
        /// </summary>
        private readonly Dictionary<string, int> statusValues = new Dictionary<string, int>();

        /// <summary>
        /// Keeps StartMonitoring from subscribing twice. Clearing it makes status callbacks that
        /// arrive late do nothing.
        /// </summary>
        private bool isMonitoring;

        #endregion

        /// <summary>
        /// Parameterless constructor so the class can be created through COM by its ProgId.
        /// </summary>
        public AftertreatmentSCRPerformanceTestModel()
        {
        }

        #region Helper

        protected override void Init(string regKeyPath)
        {
            try
            {
                // The subsystems are fetched only after the base has set up the helper. Any
                // exception is passed to HandleException, which can leave the fields null.
                base.Init(regKeyPath);

                // The 'as' casts give null if the subsystem returned is not of the requested
                // interface.
                this.monitorManager = GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager,
                    new Version(1, 0), true) as IMonitorManager;
                this.dataService = GetSubSystem(typeof(IDataService), SubSystemIDs.DataService,
                    new Version(1, 1), true) as IDataService;
                this.ecmServices = GetSubSystem(typeof(IECMServices), SubSystemIDs.ECMServices,
                    new Version(1, 2), true) as IECMServices;

                this.testState = SCRPerformanceTestState.Initialize;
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
                // Monitoring stops before the base unloads, so no monitor is still calling into a
                // helper that is being torn down.
                this.AbortSilmulatorThread();
                base.UnLoad();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        #endregion

        #region IAftertreatmentSCRPerformanceTestModel

        /// <summary>
        /// The test is supported when the ECM's metadata has the enable, user-selectable and
        /// overall status tokens, and the enable token reads TestIsEnabled.
        /// </summary>
        public SCRPerformanceTestSupport IsTestSupported()
        {
            // GetECUType returns 0 when no ECU is found. The metadata is then asked about ECU type
            // 0.
            int ecuType = this.GetECUType();
            // The first token missing from the metadata makes the test NotSupported without
            // raising an error. Only a failed read of the enable token raises one.
            foreach (string token in new[] { SCRPerformanceTestTokens.AFTSCRPerformanceTestEnable, SCRPerformanceTestTokens.AFTSCRPerformanceTestUserSelectable, SCRPerformanceTestTokens.AFTSCRPerfTestStatus })
            {
                if (!this.ecmServices.MetadataServices.ParameterDefinitions.IsParameterSupported(ecuType, ToId(token)))
                {
                    return SCRPerformanceTestSupport.NotSupported;
                }
            }

            int enabled;
            if (!this.TryReadValue(SCRPerformanceTestTokens.AFTSCRPerformanceTestEnable, out enabled))
            {
                this.RaiseError(SCRPerformanceTestError.FailedToReadParameterData);
                return SCRPerformanceTestSupport.NotSupported;
            }

            return enabled == SCRPerformanceTestConstants.TestIsEnabled ? SCRPerformanceTestSupport.Supported : SCRPerformanceTestSupport.NotSupported;
        }

        /// <summary>
        /// Reads the test's status tokens (each is reported), then whether the ECM lets the user
        /// select the test now: if not, the test stays in Precondition.
        /// </summary>
        public SCRPerformanceTestState CheckPrecondition()
        {
            lock (this.stateLock)
            {
                // While the test runs, the precondition is not checked again, and the statuses are
                // left to the monitors.
                if (this.testState == SCRPerformanceTestState.Running)
                {
                    return this.testState;
                }

                // Emptying the cache makes each status read below count as a change, so every
                // status is reported again even if its value is the same as before.
                this.statusValues.Clear();
                this.ReadStatuses();

                int selectable;
                if (!this.TryReadValue(SCRPerformanceTestTokens.AFTSCRPerformanceTestUserSelectable, out selectable))
                {
                    this.RaiseError(SCRPerformanceTestError.FailedToReadParameterData);
                    // A failed read counts as 0, so the test stays in Precondition unless
                    // TestIsEnabled is 0.
                    selectable = 0;
                }

                this.testState = selectable == SCRPerformanceTestConstants.TestIsEnabled ? SCRPerformanceTestState.Initialize : SCRPerformanceTestState.Precondition;
                return this.testState;
            }
        }

        /// <summary>
        /// Starts the test on the ECM, then follows its status and monitor data.
        /// </summary>
        public SCRPerformanceTestState StartTest()
        {
            lock (this.stateLock)
            {
                // The state is not checked first. A start that succeeds always leads to Running,
                // and a failed one to OperationFailed with the start error.
                if (this.RunOperation(OperationInputArgument.Start))
                {
                    this.testState = SCRPerformanceTestState.Running;
                    // Statuses are read once before the monitors start. A value that equals the
                    // one last read is not reported and does not end the test.
                    this.ReadStatuses();
                    this.StartMonitoring();
                }
                else
                {
                    this.testState = SCRPerformanceTestState.OperationFailed;
                    this.RaiseOperationError(RunOperationEventError.StartOperationFailed);
                }

                return this.testState;
            }
        }

        /// <summary>
        /// Stops a running test on the ECM; a test that does not run is left as it is.
        /// </summary>
        public SCRPerformanceTestState StopTest()
        {
            lock (this.stateLock)
            {
                // Nothing is sent to the ECM unless the test is Running, so a second stop, or a
                // stop after the ECM ended the test itself, returns the current state.
                if (this.testState != SCRPerformanceTestState.Running)
                {
                    return this.testState;
                }

                if (this.RunOperation(OperationInputArgument.Stop))
                {
                    // Monitoring stops before the state changes. Status callbacks waiting on the
                    // lock then see isMonitoring as false and skip reading, and the final
                    // ReadStatuses reports the results once.
                    this.StopMonitoring();
                    this.testState = SCRPerformanceTestState.Stopped;
                    this.ReadStatuses();
                    this.TestStopped?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    this.testState = SCRPerformanceTestState.OperationFailed;
                    this.RaiseOperationError(RunOperationEventError.StopOperationFailed);
                }

                return this.testState;
            }
        }

        /// <summary>
        /// The parameter's display name and units, from the metadata.
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            int ecuType = this.GetECUType();
            IParameterDefinition definition = this.ecmServices.MetadataServices.ParameterDefinitions.GetParameterDefinition(ecuType, ToId(parameterId));
            if (definition == null)
            {
                // Without a definition, the id itself is the name and the units are empty.
                return new ParameterDisplayInfo(parameterId, string.Empty);
            }

            return new ParameterDisplayInfo(
                this.ecmServices.MetadataServices.GetParameterDisplayNameInEnglish(definition.Id, ecuType),
                this.ecmServices.MetadataServices.GetUnitShortNameInEnglish(definition.UnitId));
        }

        public SCRPerformanceTestState GetCurrentTestState()
        {
            return this.testState;
        }

        public bool IsSimulatorConnection()
        {
            IConnection connection = this.ecmServices.Connections.Get(ConnectionId);
            // No connection means no simulator.
            return connection != null && connection.ConnectionType == ConnectionType.Simulator;
        }

        public bool IsTISSupported(int lTisId)
        {
            return this.dataService.IsTISSupported(lTisId);
        }

        public bool IsReadBlocked(int parameterId)
        {
            return this.dataService.IsReadBlocked(parameterId);
        }

        /// <summary>
        /// Stops following the ECM: the monitors the test runs stop.
        /// </summary>
        public void AbortSilmulatorThread()
        {
            lock (this.stateLock)
            {
                // The lock keeps a status callback from running halfway through the unsubscribing.
                this.StopMonitoring();
            }
        }

        /// <summary>
        /// The token's value as the ECM gives it, for display; the not-available text when it
        /// cannot be read (the failure is reported).
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            try
            {
                // The parameter is read again here, not taken from the monitor's event, so what is
                // shown is the data service's current display value.
                IParameter parameter = this.dataService.ReadParameter(ToId(tokenId));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return parameter.DisplayValue;
                }
            }
            catch (ECMServicesException ex)
            {
                HandleException(ex);
            }

            // A read with a bad status and a read that threw both end here: the error is reported
            // and the not-available text is returned.
            this.RaiseError(SCRPerformanceTestError.FailedToReadParameterData);
            return SCRPerformanceTestConstants.hypen;
        }

        #endregion

        #region Private Methods

        private static int ToId(string token)
        {
            // Tokens are decimal strings: "12345" gives 12345. Text that is not an integer throws
            // FormatException.
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The type of the test's ECU, by which the metadata knows its parameters.
        /// </summary>
        private int GetECUType()
        {
            IConnection connection = this.ecmServices.Connections.Get(ConnectionId);
            if (connection != null && connection.Systems != null)
            {
                // The first system holding an ECU with this ModuleId gives the type. No
                // connection, no systems or no such ECU all give 0.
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

        private bool TryReadValue(string token, out int value)
        {
            // value is 0 on every failure path, so callers can use it even when they ignore the
            // result.
            value = 0;
            try
            {
                IParameter parameter = this.dataService.ReadParameter(ToId(token));
                // A bad read status is not an exception here; the caller decides whether to raise
                // an error.
                if (parameter.LastReadStatus != ECMServicesErrorCodes.NoError)
                {
                    return false;
                }

                // RawValue goes through Convert.ToInt32. A FormatException from this, or from
                // ToId, is handled and counts as a failed read.
                value = Convert.ToInt32(parameter.RawValue, CultureInfo.InvariantCulture);
                return true;
            }
            catch (ECMServicesException ex)
            {
                HandleException(ex);
                return false;
            }
            catch (FormatException ex)
            {
                HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Runs the SCR performance test operation with its test state argument (start or stop).
        /// </summary>
        private bool RunOperation(OperationInputArgument argument)
        {
            IParameterValueGroup inputArgs = new Torlalor.INSITE.Kernel.DataServices.ParameterValueGroup();
            // The only input is the test state token, with the enum's value as an integer; the
            // operation's output is not used.
            inputArgs.Add(SCRPerformanceTestTokens.TestStateToken, (int)argument);
            try
            {
                IGroup outParams;
                // Only the exact OperationSuccess code counts as success. Any other return, or an
                // ECMServicesException, means failure.
                return this.dataService.ExecuteOperation(SCRPerformanceTestConstants.OperationID, inputArgs, out outParams) == SCRPerformanceTestConstants.OperationSuccess;
            }
            catch (ECMServicesException ex)
            {
                HandleException(ex);
                return false;
            }
        }

        private void ReadStatuses()
        {
            // The order is fixed by StatusTokens, so the overall status is reported before the NOx
            // and catalyst statuses.
            foreach (string token in StatusTokens)
            {
                this.ReadStatus(token);
            }
        }

        /// <summary>
        /// Reads a status token and reports its value when it has changed. While the test runs,
        /// an overall status other than ACTIVE means the ECM has ended the test.
        /// </summary>
        private void ReadStatus(string token)
        {
            int value;
            if (!this.TryReadValue(token, out value))
            {
                this.RaiseError(SCRPerformanceTestError.FailedToReadTestStatusEnum);
                return;
            }

            int last;
            // An unchanged value returns here, so a monitor that fires without a change raises
            // nothing.
            if (this.statusValues.TryGetValue(token, out last) && last == value)
            {
                return;
            }

            // The value is stored before any event is raised. When ReadStatuses below reads the
            // overall status again, the value matches and returns early, so this branch does not
            // run a second time.
            this.statusValues[token] = value;
            switch (token)
            {
                case SCRPerformanceTestTokens.AFTSCRPerfTestStatus:
                    this.SCRPerformanceTestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs((SCRPerformanceTestStatus)value));
                    // Example: the test is Running and the overall status turns to any value other
                    // than ACTIVE. Monitoring stops, the state becomes Stopped, the other statuses
                    // are read once more, and TestStopped is raised, just as StopTest does but
                    // without sending the stop operation.
                    if (this.testState == SCRPerformanceTestState.Running && (SCRPerformanceTestStatus)value != SCRPerformanceTestStatus.ACTIVE)
                    {
                        // The results as the ECM leaves them.
                        this.StopMonitoring();
                        // Stopped is set before ReadStatuses, so the nested read cannot find the
                        // test still Running.
                        this.testState = SCRPerformanceTestState.Stopped;
                        this.ReadStatuses();
                        this.TestStopped?.Invoke(this, EventArgs.Empty);
                    }
                    break;
                case SCRPerformanceTestTokens.AFTNOxInTestStatus:
                    this.SCRNOxInTestStatusUpdated?.Invoke(this, new NOxInTestStatusUpdatedEventArgs((NOxInTestStatus)value));
                    break;
                case SCRPerformanceTestTokens.AFTNOxOutTestStatus:
                    this.SCRNOxTestStatusUpdated?.Invoke(this, new NOxTestStatusUpdatedEventArgs((NOxOutTestStatus)value));
                    break;
                case SCRPerformanceTestTokens.AFTSCRCatalystPerfStatus:
                    this.SCRCatalystTestStatusUpdated?.Invoke(this, new CatalystTestStatusUpdatedEventArgs((SCRCatalystPerforamnceStatus)value));
                    break;
            }
        }

        private void StartMonitoring()
        {
            // A second start while monitors are already running would subscribe each handler twice
            // and report every change twice.
            if (this.isMonitoring)
            {
                return;
            }

            this.isMonitoring = true;
            // Status tokens are monitored as well as display tokens, so the ECM ending the test is
            // noticed without polling.
            foreach (string token in StatusTokens)
            {
                this.StartMonitor(token);
            }

            foreach (string token in MonitorTokens)
            {
                this.StartMonitor(token);
            }
        }

        private void StartMonitor(string token)
        {
            IMonitor monitor = this.monitorManager.GetMonitor(token);
            // The handler is subscribed before Start, so the first change is not missed.
            monitor.DataChanged += this.OnMonitorDataChanged;
            monitor.Start(SCRPerformanceTestConstants.MonitorPollingRate, SCRPerformanceTestConstants.MonitorUpdateRate);
        }

        private void StopMonitoring()
        {
            // This does nothing if monitoring never started or Init did not get the monitor
            // manager, so UnLoad and repeated stops are harmless.
            if (!this.isMonitoring || this.monitorManager == null)
            {
                return;
            }

            this.isMonitoring = false;
            foreach (string token in StatusTokens)
            {
                this.StopMonitor(token);
            }

            foreach (string token in MonitorTokens)
            {
                this.StopMonitor(token);
            }
        }

        private void StopMonitor(string token)
        {
            IMonitor monitor = this.monitorManager.GetMonitor(token);
            // GetMonitor is asked again for each token and the same handler is removed, matching
            // what StartMonitor added.
            monitor.Stop();
            monitor.DataChanged -= this.OnMonitorDataChanged;
        }

        /// <summary>
        /// A monitored token has a new value: a status token is read and reported when it changed,
        /// a monitor token's value is shown.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            try
            {
                // Status tokens are found by looking them up in StatusTokens. Any other monitored
                // token counts as a display value.
                if (Array.IndexOf(StatusTokens, e.ParameterToken) >= 0)
                {
                    lock (this.stateLock)
                    {
                        // After StopMonitoring, a callback that was already on its way is ignored
                        // here, so it cannot report or stop the test again.
                        if (this.isMonitoring)
                        {
                            this.ReadStatus(e.ParameterToken);
                        }
                    }
                }
                else
                {
                    // Display updates take no lock. A failed read raises the error and sends the
                    // not-available text as the value.
                    this.MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(e.ParameterToken, this.GetDisplayValue(e.ParameterToken)));
                }
            }
            catch (Exception ex)
            {
                // Exceptions are caught so that none goes back into the monitor that raised the
                // event.
                HandleException(ex);
            }
        }

        private void RaiseError(SCRPerformanceTestError error)
        {
            // Each error is logged with the class name before the event is raised, so it is
            // recorded even when nobody handles ErrorOccurred.
            Logger.Log(MessageType.Error, GetType().Name + ": " + error);
            this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
        }

        private void RaiseOperationError(RunOperationEventError error)
        {
            Logger.Log(MessageType.Error, GetType().Name + ": " + error);
            // Operation errors go to a separate event from read errors, so listeners can tell a
            // failed start or stop from a failed read.
            this.ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(error));
        }

        #endregion
    }
}
