/*
 * Runs the AFT DEF doser pump manual override test on the ECM and reports status, monitor values
 * and errors through events. Init fetches the monitor manager, data service and ECM services. Load
 * keeps the monitor tokens that the ECU's metadata supports and caches their names and units, and
 * PreRunAdjustments checks the mode and the enable tokens before StartTest. While the test runs,
 * monitors on the status token and the supported parameters call OnMonitorDataChanged, which
 * reports values and ends the test on an end status. stateLock serializes the test state,
 * monitored tokens and last status across these callbacks and the start, stop and mode-change
 * calls.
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

namespace Torlalor.Insite.AftDEFDoserPumpManualOverrideTest
{
    /// <summary>
    /// Model of the AFT DEF doser pump manual override test: runs the test operation on the ECM
    /// with the selected test mode, reads the test's tokens through the helper's ECU data service
    /// and follows the test's status and monitor parameters through the helper's monitor manager.
    /// </summary>
    [Guid("EBFF0BD7-6C70-4749-87FB-D010D731104E")]
    [ComVisible(true)]
    [ProgId("Torlalor.AftDEFDoserPumpManualOverrideTestModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class AftDEFDoserPumpManualOverrideTestModel : ECMTestHelper, ITestModel
    {
        #region Events

        /// <summary>
        /// Raised with each status read that is reported, and once more with COMPLETED or FAIL when
        /// the ECM ends the test.
        /// </summary>
        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Raised together with RunOperationEventOccurred when a start operation fails.
        /// </summary>
        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<RunOperationEventArgs> RunOperationEventOccurred;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Raised after a successful stop, or when the ECM ends a running test.
        /// </summary>
        public event EventHandler TestStopped;

        #endregion

        #region Members

        /// <summary>
        /// The value of the enable and user-selective tokens that lets the test run.
        /// </summary>
        private const int TestIsEnabled = 1;

        /// <summary>
        /// The monitor parameters, in the order of their grid rows (TestConstants.RowOf_...).
        /// </summary>
        private static readonly string[] MonitorTokens =
        {
            TestTokens.TestTimer,
            TestTokens.TestMode,
            TestTokens.AftDEFDoserPumpFrequency,
            TestTokens.TestTime,
            TestTokens.AftDieselExhaustFluidPressureSensorVoltage,
            TestTokens.AftDEFPressurePeakValue,
            TestTokens.AftDEFPressureAverageValue
        };

        /// <summary>
        /// Filled by SetMonitorParameters with the MonitorTokens that the metadata supports, kept
        /// in MonitorTokens order.
        /// </summary>
        private readonly List<string> supportedMonitorParameters = new List<string>();

        /// <summary>
        /// Display name and units by token; filled by GetParameterDefinitions and overridden by
        /// UpdateParameterList.
        /// </summary>
        private readonly Dictionary<string, ParameterDisplayInfo> parameterList = new Dictionary<string, ParameterDisplayInfo>();

        /// <summary>
        /// The parameters monitored now.
        /// </summary>
        private readonly List<string> monitoredParameters = new List<string>();

        /// <summary>
        /// Guards CurrentTestState, monitoredParameters and lastStatus between the caller's thread
        /// and monitor callbacks. C# locks are re-entrant, so StartTest can reach
        /// MonitorParameterData while it already holds this lock.
        /// </summary>
        private readonly object stateLock = new object();

        private IMonitorManager monitorManager;

        private IDataService dataService;

        private IECMServices ecmServices;

        /// <summary>
        /// Null until a status has been read since the last start, so the first read of a run
        /// always counts as a change.
        /// </summary>
        private TestStatusEnum? lastStatus;

        /// <summary>
        /// Set by failed reads, which raise nothing themselves; CheckForErrors raises it and then
        /// clears it.
        /// </summary>
        private TestError lastError;

        #endregion

        /// <summary>
        /// Parameterless constructor so the class can be created through COM by its ProgId.
        /// </summary>
        public AftDEFDoserPumpManualOverrideTestModel()
        {
        }

        #region Helper

        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);

                // If any of these requests throws, the fields after it stay null, the exception
                // goes to HandleException, and the state is not set to Initialize.
                this.monitorManager = GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager,
                    new Version(1, 0), true) as IMonitorManager;
                this.dataService = GetSubSystem(typeof(IDataService), SubSystemIDs.DataService,
                    new Version(1, 1), true) as IDataService;
                this.ecmServices = GetSubSystem(typeof(IECMServices), SubSystemIDs.ECMServices,
                    new Version(1, 2), true) as IECMServices;

                this.CurrentTestState = TestState.Initialize;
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
                // Monitors are stopped under the lock, before the base class unloads, so a status
                // callback cannot run ReadStatus while they are being torn down.
                lock (this.stateLock)
                {
                    this.StopMonitoring();
                }
                base.UnLoad();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        #endregion

        #region ITestModel

        public List<string> SupportedMonitorParametersList
        {
            get { return this.supportedMonitorParameters; }
        }

        public TestState CurrentTestState { get; set; }

        /// <summary>
        /// The test mode, sent as the pump command with every start and stop operation.
        /// </summary>
        public TestMode SetUserInput { get; set; }

        public string MenuName
        {
            // Looked up in the current UI culture each time it is read.
            get { return TestResources.ResourceManager.GetString("MenuName", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// Loads the test's monitor parameters and their display names and units.
        /// </summary>
        public void Load()
        {
            this.SetMonitorParameters();
            this.GetParameterDefinitions();
        }

        /// <summary>
        /// The monitor parameters the ECM's metadata has.
        /// </summary>
        public void SetMonitorParameters()
        {
            // The ECU type is read once and used for every token check; it is 0 when no ECU of
            // this module is found.
            int ecuType = this.GetECUType();
            // Cleared first, so that a second Load does not list tokens twice.
            this.supportedMonitorParameters.Clear();
            foreach (string token in MonitorTokens)
            {
                // ToId throws FormatException for a token that is not a decimal integer, which
                // ends the loop.
                if (this.ecmServices.MetadataServices.ParameterDefinitions.IsParameterSupported(ecuType, ToId(token)))
                {
                    this.supportedMonitorParameters.Add(token);
                }
            }
        }

        public void GetParameterDefinitions()
        {
            foreach (string token in this.supportedMonitorParameters)
            {
                // Overwrites any existing entry, including one supplied through
                // UpdateParameterList.
                this.parameterList[token] = this.GetMetadataDisplayInfo(token);
            }
        }

        public void UpdateParameterList(Dictionary<string, ParameterDisplayInfo> parameterList)
        {
            foreach (KeyValuePair<string, ParameterDisplayInfo> parameter in parameterList)
            {
                // Adds or replaces entries; entries that are not in the given dictionary stay as
                // they are.
                this.parameterList[parameter.Key] = parameter.Value;
            }
        }

        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            ParameterDisplayInfo info;
            // A token that is not cached is looked up in the metadata on every call and is not
            // stored.
            return this.parameterList.TryGetValue(parameterId, out info) ? info : this.GetMetadataDisplayInfo(parameterId);
        }

        /// <summary>
        /// The test can start with a test mode selected, when the ECM enables the test and lets the
        /// user select it.
        /// </summary>
        public bool PreRunAdjustments()
        {
            // A test mode that is not a member of the enum sets InvalidArguments before anything
            // is read from the ECM.
            if (!Enum.IsDefined(typeof(TestMode), this.SetUserInput))
            {
                this.CurrentTestState = TestState.InvalidArguments;
                return false;
            }

            int enabled;
            int selectable;
            // The user-selective token is read only when the enable token was read. A failed read
            // stores an error for CheckForErrors and leaves the state unchanged.
            if (!this.TryReadValue(TestTokens.TestEnable, out enabled) || !this.TryReadValue(TestTokens.TestUserSelective, out selectable))
            {
                this.lastError = TestError.FailedToReadParameterData;
                return false;
            }

            // Both tokens must equal 1: for example, enabled 1 with selectable 0 gives
            // InvalidAppState.
            if (enabled != TestIsEnabled || selectable != TestIsEnabled)
            {
                this.CurrentTestState = TestState.InvalidAppState;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Starts the test on the ECM in the selected mode, then follows its status and monitors.
        /// </summary>
        public TestState StartTest()
        {
            lock (this.stateLock)
            {
                // The operation's result code becomes Running on success and the matching error
                // state otherwise.
                TestState state = ToTestState(this.RunOperation(OperationInputArgument.Start), TestState.Running);
                this.CurrentTestState = state;
                if (state == TestState.Running)
                {
                    // Starts this run with no remembered status.
                    this.lastStatus = null;
                    // Reported even when unchanged. If the ECM already reports an end status,
                    // ReadStatus sets Stopped and raises TestStopped, so monitoring is never
                    // started.
                    this.ReadStatus(true);
                    if (this.CurrentTestState == TestState.Running)
                    {
                        this.StartMonitoring();
                    }
                }
                else
                {
                    // Only a failed start raises the operation error events; CurrentTestState
                    // already holds the failure state.
                    this.RaiseOperationError(RunOperationEventError.StartOperationFailed);
                }

                return this.CurrentTestState;
            }
        }

        /// <summary>
        /// Stops a running test on the ECM; a test that does not run is left as it is.
        /// </summary>
        public TestState StopTest()
        {
            lock (this.stateLock)
            {
                // A stop while the test is not running sends nothing to the ECM and raises
                // nothing.
                if (this.CurrentTestState != TestState.Running)
                {
                    return this.CurrentTestState;
                }

                // Monitors stop whatever the result, so a failed stop leaves the test unmonitored,
                // with a failure state.
                TestState state = ToTestState(this.RunOperation(OperationInputArgument.Stop), TestState.Stopped);
                this.StopMonitoring();
                this.CurrentTestState = state;
                if (state == TestState.Stopped)
                {
                    // The state is already Stopped here, so this only reports the final status and
                    // cannot enter the end-of-test path.
                    this.ReadStatus(true);
                    this.TestStopped?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    // A failed stop raises ErrorOccurred, not the operation error events that a
                    // failed start uses.
                    this.RaiseError(TestError.StopOperationFailed);
                }

                return this.CurrentTestState;
            }
        }

        /// <summary>
        /// Runs the start operation again, with the test mode now selected.
        /// </summary>
        public void ModeChangedResendOperation()
        {
            lock (this.stateLock)
            {
                // Ignored unless the test is running; on success nothing changes and monitoring
                // goes on.
                if (this.CurrentTestState != TestState.Running)
                {
                    return;
                }

                // Start is sent again; RunOperation reads the current SetUserInput, so the ECM
                // gets the new mode.
                TestState state = ToTestState(this.RunOperation(OperationInputArgument.Start), TestState.Running);
                if (state != TestState.Running)
                {
                    // On failure the test is ended locally: monitors stop and the failure state
                    // replaces Running.
                    this.StopMonitoring();
                    this.CurrentTestState = state;
                    this.RaiseOperationError(RunOperationEventError.StartOperationFailed);
                }
            }
        }

        public void CheckForErrors()
        {
            // Read and cleared before raising, so each stored error is raised at most once.
            TestError error = this.lastError;
            this.lastError = TestError.None;
            if (error != TestError.None)
            {
                this.RaiseError(error);
            }
        }

        /// <summary>
        /// The test status the ECM reports; Unknown when it cannot be read or names no status.
        /// </summary>
        public TestStatusEnum CheckTestStatus()
        {
            int value;
            // A failed read stores FailedToReadTestStatusEnum for CheckForErrors.
            if (!this.TryReadValue(TestTokens.AftDEFDoserPumpManualOverrideTestStatus, out value))
            {
                this.lastError = TestError.FailedToReadTestStatusEnum;
                return TestStatusEnum.Unknown;
            }

            // Any value that is not a defined member, or is numbered above Unknown, becomes
            // Unknown.
            return value <= (int)TestStatusEnum.Unknown && Enum.IsDefined(typeof(TestStatusEnum), value) ? (TestStatusEnum)value : TestStatusEnum.Unknown;
        }

        public bool SnapShot()
        {
            // Reads each supported parameter once, without starting any monitor.
            return this.SnapShotParameterData(this.supportedMonitorParameters);
        }

        public bool SnapShotParameterData(IList<string> parameterIds)
        {
            // A token that fails is skipped and the rest are still read; the result is false when
            // any read failed, and GetDisplayValue has then set lastError.
            bool read = true;
            foreach (string token in parameterIds)
            {
                string value = this.GetDisplayValue(token);
                if (value == null)
                {
                    read = false;
                    continue;
                }

                this.MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(token, value));
            }

            return read;
        }

        public bool MonitorParameterData(IList<string> parameterIds)
        {
            // Held while monitors start, so callbacks never see monitoredParameters half updated.
            lock (this.stateLock)
            {
                try
                {
                    foreach (string token in parameterIds)
                    {
                        // Tokens already monitored are skipped. If one throws, the tokens started
                        // before it stay monitored and false is returned.
                        this.StartMonitor(token);
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                    return false;
                }
            }
        }

        #endregion

        #region Private Methods

        private static int ToId(string token)
        {
            // Tokens are decimal parameter ids, parsed without regard to culture.
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The test state an operation result gives: the state asked for on success.
        /// </summary>
        private static TestState ToTestState(int result, TestState success)
        {
            // Any code other than the three named constants becomes OperationFailed.
            switch (result)
            {
                case TestConstants.OperationSuccess:
                    return success;
                case TestConstants.InvalidArguments:
                    return TestState.InvalidArguments;
                case TestConstants.InvalidApplicationState:
                    return TestState.InvalidAppState;
                default:
                    return TestState.OperationFailed;
            }
        }

        /// <summary>
        /// The statuses with which the ECM ends the test.
        /// </summary>
        private static bool IsEndStatus(TestStatusEnum status)
        {
            // TEST_COMPLETED ends the test as passed and the other three as failed, as ReadStatus
            // reports.
            return status == TestStatusEnum.TEST_COMPLETED || status == TestStatusEnum.ABORT_ENGINE_STOPPED
                || status == TestStatusEnum.ACTIVE_PUMP_FAULT || status == TestStatusEnum.PROHIBITED_ENGINE_RUNNING;
        }

        /// <summary>
        /// The type of the test's ECU, by which the metadata knows its parameters.
        /// </summary>
        private int GetECUType()
        {
            IConnection connection = this.ecmServices.Connections.Get(ConnectionId);
            // Returns the type of the first ECU of this module found in any system; 0 when there
            // is no connection, no systems or no match.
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
        /// The parameter's display name and units, from the metadata.
        /// </summary>
        private ParameterDisplayInfo GetMetadataDisplayInfo(string parameterId)
        {
            int ecuType = this.GetECUType();
            IParameterDefinition definition = this.ecmServices.MetadataServices.ParameterDefinitions.GetParameterDefinition(ecuType, ToId(parameterId));
            // Without a definition, the token itself is the name and the units are empty.
            if (definition == null)
            {
                return new ParameterDisplayInfo(parameterId, string.Empty);
            }

            return new ParameterDisplayInfo(
                this.ecmServices.MetadataServices.GetParameterDisplayNameInEnglish(definition.Id, ecuType),
                this.ecmServices.MetadataServices.GetUnitShortNameInEnglish(definition.UnitId));
        }

        /// <summary>
        /// The token's value as the ECM gives it, for display; null when it cannot be read.
        /// </summary>
        private string GetDisplayValue(string token)
        {
            try
            {
                IParameter parameter = this.dataService.ReadParameter(ToId(token));
                // Any status other than NoError falls through, records FailedToReadParameterData
                // and returns null.
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return parameter.DisplayValue;
                }
            }
            catch (ECMServicesException ex)
            {
                HandleException(ex);
            }

            // Only ECMServicesException is caught; any other exception reaches the caller.
            this.lastError = TestError.FailedToReadParameterData;
            return null;
        }

        private bool TryReadValue(string token, out int value)
        {
            // value is 0 whenever false is returned.
            value = 0;
            try
            {
                IParameter parameter = this.dataService.ReadParameter(ToId(token));
                if (parameter.LastReadStatus != ECMServicesErrorCodes.NoError)
                {
                    return false;
                }

                // RawValue is converted with the invariant culture. A non-numeric string gives
                // FormatException, which is caught below; other conversion exceptions are not
                // caught here.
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
        /// Runs the test operation with its test state argument (start or stop) and the pump
        /// command (the selected test mode); the ECM's result code, -1 when it cannot be run.
        /// </summary>
        private int RunOperation(OperationInputArgument argument)
        {
            // Both arguments go with every operation, so a stop also carries the selected mode.
            IParameterValueGroup inputArgs = new Torlalor.INSITE.Kernel.DataServices.ParameterValueGroup();
            inputArgs.Add(TestTokens.TestStateToken, (int)argument);
            inputArgs.Add(TestTokens.PumpCommandRequested, (int)this.SetUserInput);
            try
            {
                IGroup outParams;
                // The ECM's result code is returned for ToTestState; outParams is not used.
                return this.dataService.ExecuteOperation(TestConstants.OperationID, inputArgs, out outParams);
            }
            catch (ECMServicesException ex)
            {
                HandleException(ex);
                // -1 stands for an operation that could not be run at all.
                return -1;
            }
        }

        /// <summary>
        /// Reads the test status and reports it (always, or only when it changed). When the ECM
        /// ends a running test, the monitors stop and the outcome is reported: COMPLETED, or FAIL
        /// for an abort, a pump fault or a prohibited start.
        /// </summary>
        private void ReadStatus(bool always)
        {
            TestStatusEnum status = this.CheckTestStatus();
            // Right after StartTest lastStatus is null, so the first read is always reported.
            if (!always && this.lastStatus == status)
            {
                return;
            }

            this.lastStatus = status;
            this.TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(status));
            // Only a running test is ended here, so a status read during or after a stop is
            // reported but changes no state.
            if (this.CurrentTestState == TestState.Running && IsEndStatus(status))
            {
                this.StopMonitoring();
                this.CurrentTestState = TestState.Stopped;
                // The raw end status is followed by a summary: COMPLETED for TEST_COMPLETED, FAIL
                // for the other three.
                this.TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(status == TestStatusEnum.TEST_COMPLETED ? TestStatusEnum.COMPLETED : TestStatusEnum.FAIL));
                this.TestStopped?.Invoke(this, EventArgs.Empty);
            }
        }

        private void StartMonitoring()
        {
            // The status token is monitored in addition to the supported parameters, which do not
            // include it.
            this.StartMonitor(TestTokens.AftDEFDoserPumpManualOverrideTestStatus);
            this.MonitorParameterData(this.supportedMonitorParameters);
        }

        private void StartMonitor(string token)
        {
            // No token is monitored twice, so its handler is attached only once.
            if (this.monitoredParameters.Contains(token))
            {
                return;
            }

            IMonitor monitor = this.monitorManager.GetMonitor(token);
            monitor.DataChanged += this.OnMonitorDataChanged;
            monitor.Start(TestConstants.MonitorUpdateRate, TestConstants.MonitorUpdateRate);
            // Listed only after Start returns, so StopMonitoring never stops a monitor whose start
            // threw.
            this.monitoredParameters.Add(token);
        }

        private void StopMonitoring()
        {
            // Each monitor is fetched again by its token and its handler is detached after it
            // stops; every caller holds stateLock.
            foreach (string token in this.monitoredParameters)
            {
                IMonitor monitor = this.monitorManager.GetMonitor(token);
                monitor.Stop();
                monitor.DataChanged -= this.OnMonitorDataChanged;
            }

            this.monitoredParameters.Clear();
        }

        /// <summary>
        /// A monitored token has a new value: the status is read and reported when it changed, a
        /// monitor parameter's value is shown.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            try
            {
                // Status changes go through the lock; the Contains check drops a callback that
                // arrives after StopMonitoring has cleared the list.
                if (e.ParameterToken == TestTokens.AftDEFDoserPumpManualOverrideTestStatus)
                {
                    lock (this.stateLock)
                    {
                        if (this.monitoredParameters.Contains(e.ParameterToken))
                        {
                            this.ReadStatus(false);
                        }
                    }
                }
                else
                {
                    // Other tokens are read and shown without the lock; a failed read shows
                    // nothing and sets lastError.
                    string value = this.GetDisplayValue(e.ParameterToken);
                    if (value != null)
                    {
                        this.MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(e.ParameterToken, value));
                    }
                }
            }
            catch (Exception ex)
            {
                // No exception leaves the monitor callback.
                HandleException(ex);
            }
        }

        private void RaiseError(TestError error)
        {
            // The error is logged with the class name before the event is raised.
            Logger.Log(Torlalor.INSITE.MessageLogger.MessageType.Error, GetType().Name + ": " + error);
            this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
        }

        private void RaiseOperationError(RunOperationEventError error)
        {
            Logger.Log(Torlalor.INSITE.MessageLogger.MessageType.Error, GetType().Name + ": " + error);
            // Both operation events carry the same error.
            this.ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(error));
            this.RunOperationEventOccurred?.Invoke(this, new RunOperationEventArgs(error));
        }

        #endregion
    }
}
