/*
 * Runs the heater TIS tests on an ECM for a COM-hosted test page: it checks whether each TIS is
 * supported and enabled, starts and stops it through its ECM operation, and reports its status,
 * timer and attempts. Init fills TestTisInfo for the line and pump heater relays, and every public
 * method looks up a TIS there by id, so Init must run first. A started TIS gets monitors whose
 * callbacks are posted to the thread that ran Init, then matched by token to the running TIS.
 * SetStatus is the one place a status is stored, and where a TIS that the ECM ended leaves
 * Running. All state is shared under stateLock, and events are raised while that lock is held.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.DEFDoserSystemHeaterTest
{
    /// <summary>
    /// The test's model: checks whether the ECM supports and lets each heater TIS run, starts and
    /// stops a TIS through its operation, reads its status, timer and attempts and follows them
    /// while it runs. Its events come on the thread that initialized it (the page's).
    /// </summary>
    [Guid("7B961B03-5541-47D8-AEE3-AA39A96F1134")]
    [ComVisible(true)]
    [ProgId("Torlalor.DEFDoserSystemHeaterTestModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TestModel : ECMTestHelper, ITestModel
    {
        /// <summary>
        /// The statuses of a TIS that is still under way; any other ends it.
        /// </summary>
        private static readonly DEFDoserSystemHeaterTestStatus[] RunningStatuses = { DEFDoserSystemHeaterTestStatus.ACTIVE, DEFDoserSystemHeaterTestStatus.TIS_OPERATION_INITIATED };

        /// <summary>
        /// The text of each status the ECM reports.
        /// </summary>
        private static readonly Dictionary<DEFDoserSystemHeaterTestStatus, TestString> StatusTexts = new Dictionary<DEFDoserSystemHeaterTestStatus, TestString>
        {
            { DEFDoserSystemHeaterTestStatus.INACTIVE, TestString.LineRelay1_TestStopped },
            { DEFDoserSystemHeaterTestStatus.ACTIVE, TestString.LineRelay1_TestRunning },
            { DEFDoserSystemHeaterTestStatus.TIS_OPERATION_INITIATED, TestString.LineRelay1_Intializing },
            { DEFDoserSystemHeaterTestStatus.ENGINE_RUNNING, TestString.LineRelay1_EngineSpeedDetected },
            { DEFDoserSystemHeaterTestStatus.ACTIVE_FAULT, TestString.LineRelay1_ActiveFaults },
            { DEFDoserSystemHeaterTestStatus.RETRY_LIMIT_REACHED, TestString.LineRelay1_RetryLimitReached },
            { DEFDoserSystemHeaterTestStatus.HIGH_TEMPERATURE, TestString.LineRelay1_HighTemperatureDetected },
            { DEFDoserSystemHeaterTestStatus.TIME_EXPIRED, TestString.LineRelay1_TimerExpired },
            { DEFDoserSystemHeaterTestStatus.DATALINK_LOST, TestString.LineRelay1_ConnectionLost },
            { DEFDoserSystemHeaterTestStatus.INVALID_APPLICATION_STATE, TestString.TestFailConditionMsg },
            { DEFDoserSystemHeaterTestStatus.UREA_HEATER_TYPE_NOT_FITTED, TestString.LineRelay1_HeaternotSupoerted }
        };

        /// <summary>
        /// Guards the per-TIS dictionaries and runningMonitors; because C# locks are reentrant,
        /// public methods can call each other (CheckPrecondition into CheckStatus, for example)
        /// while already holding it.
        /// </summary>
        private readonly object stateLock = new object();

        /// <summary>
        /// The monitors each running TIS started.
        /// </summary>
        private readonly Dictionary<int, List<IMonitor>> runningMonitors = new Dictionary<int, List<IMonitor>>();

        /// <summary>
        /// The ECM data service, used for reading parameters, checking TIS support and running
        /// operations.
        /// </summary>
        private IECUDataService dataService;

        private IMonitorManager monitorManager;

        private IECMServices ecmServices;

        /// <summary>
        /// A hidden control that is never shown; its handle is created in Init so that BeginInvoke
        /// runs monitor callbacks on the thread that called Init.
        /// </summary>
        private Control uiThread;

        /// <summary>
        /// Raised for every explicit status read, and for a monitored status only when it changed.
        /// </summary>
        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Raised when the last running TIS leaves Running, whether it was stopped here or ended by
        /// the ECM.
        /// </summary>
        public event EventHandler TestStopped;

        /// <summary>
        /// Parameterless constructor so the class can be created through COM by its ProgId.
        /// </summary>
        public TestModel()
        {
            // Empty until Init adds one entry per TIS id; lookups by an id Init did not add throw
            // KeyNotFoundException.
            ParameterNameUnitInfo = new Dictionary<int, string>();
            CurrentTestState = new Dictionary<int, TestState>();
            TestStatus = new Dictionary<int, DEFDoserSystemHeaterTestStatus>();
            TestTisInfo = new Dictionary<int, TestTisInformation>();
        }

        /// <summary>
        /// The unit of each monitored parameter (by its id), as the metadata names it.
        /// </summary>
        public Dictionary<int, string> ParameterNameUnitInfo { get; set; }

        /// <summary>
        /// The state of each TIS as this model tracks it, separate from the status the ECM reports.
        /// </summary>
        public Dictionary<int, TestState> CurrentTestState { get; set; }

        /// <summary>
        /// The last status kept by SetStatus; it starts as Unknown and is not re-read when shown in
        /// the grid.
        /// </summary>
        public Dictionary<int, DEFDoserSystemHeaterTestStatus> TestStatus { get; set; }

        public Dictionary<int, TestTisInformation> TestTisInfo { get; set; }

        public bool AllTISDisabled { get; set; }

        #region Helper

        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                // Reading Handle forces the window handle to be created on this thread; without it
                // BeginInvoke on the control would have no thread to post to.
                uiThread = new Control();
                IntPtr handle = uiThread.Handle;
                dataService = (IECUDataService)GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
                monitorManager = (IMonitorManager)GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
                ecmServices = (IECMServices)GetSubSystem(typeof(IECMServices), SubSystemIDs.ECMServices, new Version(1, 2), true);

                TestTisInfo[TestConstants.LineHeaterRelayTisId] = new TestTisInformation
                {
                    LegIndex = TestConstants.LegIndex,
                    RelayName = TestString.LineHeaterRelay,
                    FeatureActiveId = TestTokens.LineHeaterRelayFeatureActive,
                    StatusId = TestTokens.LineHeaterRelayStatus,
                    TimerId = TestTokens.LineHeaterRelayTimer,
                    NumberOfAttemptsId = TestTokens.LineHeaterRelayNumberOfAttempts,
                    MaximumRetriesId = TestTokens.LineHeaterRelayMaximumRetries,
                    OperationId = TestTokens.LineHeaterRelayOperationId
                };
                TestTisInfo[TestConstants.PumpHeaterRelayTisId] = new TestTisInformation
                {
                    LegIndex = TestConstants.LegIndex,
                    RelayName = TestString.PumpHeaterRelay,
                    FeatureActiveId = TestTokens.PumpHeaterRelayFeatureActive,
                    StatusId = TestTokens.PumpHeaterRelayStatus,
                    TimerId = TestTokens.PumpHeaterRelayTimer,
                    NumberOfAttemptsId = TestTokens.PumpHeaterRelayNumberOfAttempts,
                    MaximumRetriesId = TestTokens.PumpHeaterRelayMaximumRetries,
                    OperationId = TestTokens.PumpHeaterRelayOperationId
                };
                // Every TIS starts in Initialize with an Unknown status; only the timer's unit is
                // cached, keyed by its numeric parameter id.
                foreach (KeyValuePair<int, TestTisInformation> tis in TestTisInfo)
                {
                    CurrentTestState[tis.Key] = TestState.Initialize;
                    TestStatus[tis.Key] = DEFDoserSystemHeaterTestStatus.Unknown;
                    ParameterNameUnitInfo[ToId(tis.Value.TimerId)] = GetUnit(tis.Value.TimerId);
                }
            }
            catch (Exception ex)
            {
                // A failure here can leave TestTisInfo partly filled, so later lookups of the
                // missing TIS throw.
                HandleException(ex);
            }
        }

        protected override void UnLoad()
        {
            try
            {
                lock (stateLock)
                {
                    // The keys are copied because StopMonitors removes entries, and enumerating
                    // the live dictionary while it changes would throw.
                    foreach (int tisId in new List<int>(runningMonitors.Keys))
                    {
                        StopMonitors(tisId);
                    }
                }
                // Disposed after the monitors stop, so callbacks still in flight see IsDisposed
                // and are dropped in OnMonitorDataChanged.
                uiThread?.Dispose();
                base.UnLoad();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        #endregion

        #region ITestModel

        /// <summary>
        /// A TIS is ready to run when the ECM supports it and its feature active token reads
        /// TestIsEnabled; one that is not stays in Precondition. Each TIS's status is read.
        /// </summary>
        public void CheckPrecondition(List<int> tisIds)
        {
            lock (stateLock)
            {
                foreach (int tisId in tisIds)
                {
                    TestTisInformation tis;
                    // Ids unknown to Init are skipped, and so is a running TIS, so its state is
                    // not reset to Initialize or Precondition.
                    if (!TestTisInfo.TryGetValue(tisId, out tis) || CurrentTestState[tisId] == TestState.Running)
                    {
                        continue;
                    }

                    tis.Support = dataService.IsTISSupported(tisId) ? DEFDoserSystemHeaterTestSupport.Supported : DEFDoserSystemHeaterTestSupport.NotSupported;
                    int enabled = 0;
                    // The && short-circuits: an unsupported TIS never reads its feature active
                    // token, so it raises no read error and goes straight to Precondition.
                    bool ready = tis.Support == DEFDoserSystemHeaterTestSupport.Supported && TryReadValue(tis.FeatureActiveId, out enabled) && enabled == TestConstants.TestIsEnabled;
                    CurrentTestState[tisId] = ready ? TestState.Initialize : TestState.Precondition;
                    // The status is read and reported even for a TIS that is not ready, so the
                    // page can show why.
                    CheckStatus(tisId);
                }
            }
        }

        /// <summary>
        /// Reads the TIS's status from the ECM and reports it.
        /// </summary>
        public void CheckStatus(int tisId)
        {
            lock (stateLock)
            {
                int value;
                // On failure TryReadValue has already raised FailedToReadParameterData, so a
                // failed read reports two errors and keeps the old status.
                if (!TryReadValue(TestTisInfo[tisId].StatusId, out value))
                {
                    RaiseError(DEFDoserSystemHeaterTestError.FailedToReadTestStatusEnum);
                    return;
                }
                // The integer is cast without a range check; a value that names no status is kept
                // as is and shown as its number.
                SetStatus(tisId, (DEFDoserSystemHeaterTestStatus)value, true);
            }
        }

        /// <summary>
        /// Starts each TIS on the ECM and follows it; a TIS the ECM does not start is reported.
        /// </summary>
        public void StartTest(List<int> tisIds)
        {
            lock (stateLock)
            {
                foreach (int tisId in tisIds)
                {
                    if (CurrentTestState[tisId] == TestState.Running)
                    {
                        continue;
                    }

                    // Only a TIS that is not already Running is started; an unknown id throws
                    // here, outside any try.
                    if (RunOperation(TestTisInfo[tisId], OperationInputArgument.Start))
                    {
                        // State becomes Running and the monitors start before the status is read,
                        // so that if the ECM has already ended the TIS, SetStatus stops those
                        // monitors at once and can raise TestStopped.
                        CurrentTestState[tisId] = TestState.Running;
                        StartMonitors(tisId);
                        CheckStatus(tisId);
                    }
                    else
                    {
                        // A failed start raises only the operation error; the status is not
                        // re-read.
                        CurrentTestState[tisId] = TestState.OperationFailed;
                        RaiseOperationError(RunOperationEventError.StartOperationFailed);
                    }
                }
            }
        }

        /// <summary>
        /// Stops each running TIS on the ECM; once none runs, the test has stopped.
        /// </summary>
        public void StopTest(List<int> tisIds)
        {
            lock (stateLock)
            {
                bool stopped = false;
                foreach (int tisId in tisIds)
                {
                    if (CurrentTestState[tisId] != TestState.Running)
                    {
                        continue;
                    }

                    if (RunOperation(TestTisInfo[tisId], OperationInputArgument.Stop))
                    {
                        // Monitors stop before the state changes, and the state is set to Stopped
                        // before CheckStatus, so SetStatus does not take its ended-by-ECM path a
                        // second time.
                        StopMonitors(tisId);
                        CurrentTestState[tisId] = TestState.Stopped;
                        CheckStatus(tisId);
                        stopped = true;
                    }
                    else
                    {
                        CurrentTestState[tisId] = TestState.OperationFailed;
                        RaiseOperationError(RunOperationEventError.StopOperationFailed);
                    }
                }

                // TestStopped is raised only when at least one stop succeeded in this call and no
                // TIS is left Running.
                if (stopped && !CurrentTestState.ContainsValue(TestState.Running))
                {
                    TestStopped?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public Dictionary<int, TestState> GetCurrentTestState()
        {
            lock (stateLock)
            {
                // A copy, so callers can read it without holding stateLock while monitor callbacks
                // change the original.
                return new Dictionary<int, TestState>(CurrentTestState);
            }
        }

        /// <summary>
        /// The values of each TIS for the monitor grid: its timer, attempts and maximum retries
        /// read from the ECM, its last status.
        /// </summary>
        public List<TisParameters> GetTestDataToDisplay()
        {
            var data = new List<TisParameters>();
            lock (stateLock)
            {
                foreach (KeyValuePair<int, TestTisInformation> tis in TestTisInfo)
                {
                    // Each of the three reads goes to the ECM; a failed one raises an error and
                    // leaves its cell empty.
                    data.Add(new TisParameters
                    {
                        TISId = tis.Key,
                        Timer = ReadText(tis.Value.TimerId),
                        NumberOfAttempts = ReadText(tis.Value.NumberOfAttemptsId),
                        MaximumRetries = ReadText(tis.Value.MaximumRetriesId),
                        Status = GetDisplayValueForStatusParameter(tis.Key, (int)TestStatus[tis.Key])
                    });
                }
            }
            return data;
        }

        /// <summary>
        /// The text of a status; a value no status names, as its number.
        /// </summary>
        public string GetDisplayValueForStatusParameter(int tisId, int rawValue)
        {
            TestString text;
            // A status with no entry in StatusTexts, Unknown among them, shows its integer value:
            // a raw value of 42 that names no status gives "42".
            return StatusTexts.TryGetValue((DEFDoserSystemHeaterTestStatus)rawValue, out text) ? DEFDoserSystemHeaterTestResources.GetText(text) : rawValue.ToString(CultureInfo.InvariantCulture);
        }

        #endregion

        #region Private Methods

        private static int ToId(string token)
        {
            // Tokens hold decimal parameter ids; a token that is not an integer throws
            // FormatException, which in GetUnit reaches Init's catch.
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private string GetUnit(string token)
        {
            IParameter parameter = dataService.ReadParameter(ToId(token));
            // A unit with no short name becomes an empty string, so the cached unit is never null.
            return ecmServices.MetadataServices.GetUnitShortNameInEnglish(parameter.UnitId) ?? string.Empty;
        }

        private bool TryReadValue(string token, out int value)
        {
            // The out value is 0 on every failure path, and each failure raises
            // FailedToReadParameterData here, so callers only need to check the result.
            value = 0;
            try
            {
                IParameter parameter = dataService.ReadParameter(ToId(token));
                if (parameter.LastReadStatus != ECMServicesErrorCodes.NoError)
                {
                    RaiseError(DEFDoserSystemHeaterTestError.FailedToReadParameterData);
                    return false;
                }
                // A raw value that cannot convert to an int throws and is handled by the catch
                // below as a read failure.
                value = Convert.ToInt32(parameter.RawValue, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                RaiseError(DEFDoserSystemHeaterTestError.FailedToReadParameterData);
                return false;
            }
        }

        /// <summary>
        /// A token's value as text; empty when it cannot be read (the failure is reported).
        /// </summary>
        private string ReadText(string token)
        {
            int value;
            return TryReadValue(token, out value) ? value.ToString(CultureInfo.InvariantCulture) : string.Empty;
        }

        /// <summary>
        /// Runs the TIS's operation with its test state argument (start or stop).
        /// </summary>
        private bool RunOperation(TestTisInformation tis, OperationInputArgument argument)
        {
            IParameterValueGroup inputArgs = new Torlalor.INSITE.Kernel.DataServices.ParameterValueGroup();
            // The only input is the test state token, set to the start or stop argument's integer
            // value.
            inputArgs.Add(TestTokens.TestStateToken, (int)argument);
            try
            {
                IGroup outParams;
                // Only the return code OperationSuccess counts as success; output parameters are
                // ignored, and an exception counts as failure.
                return dataService.ExecuteOperation(tis.OperationId, inputArgs, out outParams) == TestConstants.OperationSuccess;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Keeps and reports a status of the TIS (a monitored one only when it changed). A running
        /// TIS whose status is no longer under way has been ended by the ECM.
        /// </summary>
        private void SetStatus(int tisId, DEFDoserSystemHeaterTestStatus status, bool always)
        {
            // Explicit reads pass always = true so the page is told even when nothing changed;
            // monitor updates pass false to skip repeats.
            if (!always && TestStatus[tisId] == status)
            {
                return;
            }

            TestStatus[tisId] = status;
            TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(tisId, status));
            // A running TIS whose new status is neither ACTIVE nor TIS_OPERATION_INITIATED has
            // been ended by the ECM, so its monitors stop and it becomes Stopped.
            if (CurrentTestState[tisId] == TestState.Running && Array.IndexOf(RunningStatuses, status) < 0)
            {
                StopMonitors(tisId);
                CurrentTestState[tisId] = TestState.Stopped;
                if (!CurrentTestState.ContainsValue(TestState.Running))
                {
                    TestStopped?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private void StartMonitors(int tisId)
        {
            TestTisInformation tis = TestTisInfo[tisId];
            var monitors = new List<IMonitor>();
            // The maximum retries are read once for the grid, so only these three tokens are
            // monitored.
            foreach (string token in new[] { tis.StatusId, tis.TimerId, tis.NumberOfAttemptsId })
            {
                IMonitor monitor = monitorManager.GetMonitor(token);
                monitor.DataChanged += OnMonitorDataChanged;
                monitor.Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
                monitors.Add(monitor);
            }
            // The list is stored under the TIS id so StopMonitors and MonitorDataChanged can find
            // which TIS a token belongs to.
            runningMonitors[tisId] = monitors;
        }

        private void StopMonitors(int tisId)
        {
            List<IMonitor> monitors;
            // A TIS without monitors is a no-op, so StopMonitors may be called more than once for
            // the same TIS.
            if (!runningMonitors.TryGetValue(tisId, out monitors))
            {
                return;
            }

            // Removed before the monitors stop, so MonitorDataChanged no longer matches tokens for
            // this TIS.
            runningMonitors.Remove(tisId);
            foreach (IMonitor monitor in monitors)
            {
                monitor.Stop();
                monitor.DataChanged -= OnMonitorDataChanged;
            }
        }

        /// <summary>
        /// A monitored value (on the monitor's thread): handled on the model's thread.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            // Copied locally so the null and IsDisposed checks and the call below use the same
            // control.
            Control control = uiThread;
            if (control == null || control.IsDisposed)
            {
                return;
            }
            try
            {
                // The value is posted, not sent, so the monitor's thread does not wait for
                // stateLock; the update runs later on the thread that called Init.
                control.BeginInvoke(new Action(() => MonitorDataChanged(e.ParameterToken, e.Value)));
            }
            catch (InvalidOperationException)
            {
                // The model was unloaded while the value was read.
            }
        }

        /// <summary>
        /// A new status of a running TIS is kept and reported when it changed; its timer and
        /// attempts are shown.
        /// </summary>
        private void MonitorDataChanged(string token, object value)
        {
            try
            {
                lock (stateLock)
                {
                    // Keys are copied because SetStatus can call StopMonitors, which removes
                    // entries during the loop.
                    foreach (int tisId in new List<int>(runningMonitors.Keys))
                    {
                        TestTisInformation tis = TestTisInfo[tisId];
                        // Tokens are compared against each running TIS, so a token updates only
                        // the TIS that is running and owns it.
                        if (token == tis.StatusId)
                        {
                            // The value goes through invariant text to an int: a monitor value of
                            // 3 becomes "3" and then the status whose value is 3; text that is not
                            // an integer throws and is reported below.
                            SetStatus(tisId, (DEFDoserSystemHeaterTestStatus)int.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture), false);
                        }
                        else if (token == tis.TimerId || token == tis.NumberOfAttemptsId)
                        {
                            MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(token, Convert.ToString(value, CultureInfo.InvariantCulture)));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
                RaiseError(DEFDoserSystemHeaterTestError.FailedToReadTestStatusEnum);
            }
        }

        private void RaiseError(DEFDoserSystemHeaterTestError error)
        {
            // Logged as the type name and the error's enum name before the event is raised.
            Logger.Log(MessageType.Error, GetType().Name + ": " + error);
            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
        }

        private void RaiseOperationError(RunOperationEventError error)
        {
            Logger.Log(MessageType.Error, GetType().Name + ": " + error);
            ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(error));
        }

        #endregion
    }
}
