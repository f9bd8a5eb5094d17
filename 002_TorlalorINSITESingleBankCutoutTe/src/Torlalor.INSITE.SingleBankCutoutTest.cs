using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
namespace Torlalor.INSITE.SingleBankCutoutTest
{
    public static class SingleBankCutoutTestTokens
    {
        /// <summary>
        /// Token identifiers are held as decimal text rather than numbers, so each value must match
        /// the module's token exactly, character for character.
        /// </summary>
        public const String SingleBankCutoutTestEnable = "16824478";
        public const String SingleBankCutoutTestUserSelectable = "16824480";
        public const String SingleBankCutoutTestStatus = "16824489";
        public const String SingleBankCutoutStatus = "16824477";
        public const String SingleBankCutoutMaxTime = "16824491";
        public const String EngineSpeed = "16782467";
        /// <summary>
        /// The test operation's arguments: the test state (0 start, 1 stop; the state machine token
        /// the cutout tests share) and the bank to cut out. The part names no id for the bank, so it
        /// carries a sample id of the part's own (0x00020001).
        /// </summary>
        public const String TestState = "16788037";
        public const String TargetBank = "131073";
    }
    public static class SingleBankCutoutTestConstants
    {
        public const int MonitorPollingRate = 0;
        /// <summary>
        /// One thousand milliseconds, meaning one monitor refresh per second when used as a timer
        /// interval.
        /// </summary>
        public const Int32 MonitorUpdateRate = 1000;
        public const int TestIsEnabled = 1;
        /// <summary>
        /// Zero is the success code. Any nonzero result from an operation is treated as a failure
        /// value.
        /// </summary>
        public const int OperationSuccess = 0;
        public const int InvalidApplicationState = 65533;
        public const int SelectedBankRow = 1;
        /// <summary>
        /// Grid positions are zero-based. The monitor occupies the first row, and its name, value
        /// and units fill columns 0, 1 and 2 in that order.
        /// </summary>
        public const int MonitorGridRowIndex = 0;
        public const int ColumnIndexName = 0;
        public const int ColumnIndexValue = 1;
        public const int ColumnIndexUnits = 2;
        /// <summary>
        /// Written as hh:mm:ss, so it parses with TimeSpan.Parse to 30 minutes, which is 1,800
        /// seconds or 1,800,000 ms as a timer interval.
        /// </summary>
        public const String DefaultMaxTime = "00:30:00";
        /// <summary>
        /// Factor from seconds to milliseconds, for example 1,800 s * 1000 = 1,800,000 ms.
        /// </summary>
        public const int Millisecond = 1000;
        /// <summary>
        /// The single bank cutout test operation; the part names no id for it, so it carries a sample
        /// id of the part's own (0x00020002).
        /// </summary>
        public const int OperationId = 0x00020002;
    }
    public class ErrorOccurredEventArgs : EventArgs
    {
        private SingleBankCutoutTestError _error;
        public SingleBankCutoutTestError Error {
            [MethodImpl(MethodImplOptions.NoInlining)] get {
                return _error;
            }
            [MethodImpl(MethodImplOptions.NoInlining)] set {
                _error = value;
            }
        }
        /// <summary>
        /// NoInlining keeps each member as its own call frame, so stack traces and method-level
        /// hooks still see it as a separate method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ErrorOccurredEventArgs(SingleBankCutoutTestError error)
        {
            _error = error;
        }
    }
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        private SingleBankCutoutTestStatus _status;
        public SingleBankCutoutTestStatus Status {
            [MethodImpl(MethodImplOptions.NoInlining)] get {
                return _status;
            }
            [MethodImpl(MethodImplOptions.NoInlining)] set {
                _status = value;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TestStatusUpdatedEventArgs(SingleBankCutoutTestStatus status)
        {
            _status = status;
        }
    }
    /// <summary>
    /// ProgId and Guid are what registered COM clients use to create this class, so changing either
    /// breaks existing registrations until the assembly is re-registered.
    /// </summary>
    /// <remarks>
    /// The test's logic: whether the ECM supports and enables the test, the precondition (the test
    /// status the ECM reports), the test operation that cuts the target bank out (start) and brings
    /// it back (stop), the max-time timer that stops a test left running, and the engine speed and
    /// test status monitors. Its events come on the thread that raised them (the caller's, the
    /// timer's or the monitor's).
    /// </remarks>
    [ComVisible(true)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ProgIdAttribute("Torlalor.SingleBankCutoutTestLogic.1")]
    [GuidAttribute("8B7DCA9E-0DE3-4755-B101-EEF23F768646")]
    public class SingleBankCutoutTestLogic : Torlalor.INSITE.CNL.SpecialFeatures.ECMTestHelper
    {
        protected Torlalor.INSITE.CNL.Monitors.IMonitorManager _monitorManager;
        /// <summary>
        /// Lock object for state shared with timer callbacks. System.Timers.Timer raises Elapsed on
        /// a thread-pool thread unless a SynchronizingObject is set.
        /// </summary>
        private object _syncRoot;
        private bool _isTestRunning;
        private SingleBankCutoutTestStatus _testStatus;
        private System.EventHandler<TestStatusUpdatedEventArgs> _testStatusUpdated;
        private System.EventHandler<ErrorOccurredEventArgs> _errorOccurred;
        private System.EventHandler<MonitorUpdatedEventArgs> _monitorUpdated;
        private System.EventHandler _testStopped;
        private float _engineSpeed;
        /// <summary>
        /// Its Interval is in milliseconds, which is why time values pass through the Millisecond
        /// factor.
        /// </summary>
        private System.Timers.Timer _timer;
        /// <summary>
        /// The bank SetTargetBank chose, which the start cuts out.
        /// </summary>
        private BankSelectedForCutout _targetBank = BankSelectedForCutout.Bank_A;
        /// <summary>
        /// A monitored value, as the kernel read it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMonitorDataChanged(object sender, Torlalor.INSITE.CNL.Monitors.MonitorDataChangedEventArgs args)
        {
            OnParameterValueChanged(args.ParameterToken, Convert.ToString(args.Value, CultureInfo.InvariantCulture));
        }
        /// <summary>
        /// The engine speed goes to the page; a test status other than active, while the test
        /// runs, means the ECM ended it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnParameterValueChanged(string name, string value)
        {
            if (name == SingleBankCutoutTestTokens.EngineSpeed)
            {
                float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out _engineSpeed);
                _monitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(name, value));
            }
            else if (name == SingleBankCutoutTestTokens.SingleBankCutoutTestStatus)
            {
                double raw;
                SingleBankCutoutTestStatus status = double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out raw)
                    ? ToTestStatus((int)raw) : SingleBankCutoutTestStatus.UnKnown;
                lock (_syncRoot)
                {
                    if (!_isTestRunning || status == SingleBankCutoutTestStatus.Active)
                    {
                        return;
                    }
                    _isTestRunning = false;
                    _testStatus = status;
                }
                _timer.Stop();
                StopStatusMonitor();
                RaiseTestStatusUpdated(status);
                RaiseTestStopped();
            }
        }
        /// <summary>
        /// Starts the engine speed monitor, once a second.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartMonitoring()
        {
            _monitorManager.GetMonitor(SingleBankCutoutTestTokens.EngineSpeed).Start(SingleBankCutoutTestConstants.MonitorPollingRate, SingleBankCutoutTestConstants.MonitorUpdateRate);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SingleBankCutoutTestLogic()
        {
            _syncRoot = new object();
            _testStatus = SingleBankCutoutTestStatus.Inactive;
            _timer = new System.Timers.Timer { AutoReset = false };
            _timer.Elapsed += OnTimer;
        }
        public event System.EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated {
            [MethodImpl(MethodImplOptions.NoInlining)] add {
                _testStatusUpdated += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)] remove {
                _testStatusUpdated -= value;
            }
        }
        public event System.EventHandler<ErrorOccurredEventArgs> ErrorOccurred {
            [MethodImpl(MethodImplOptions.NoInlining)] add {
                _errorOccurred += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)] remove {
                _errorOccurred -= value;
            }
        }
        public event System.EventHandler<MonitorUpdatedEventArgs> MonitorUpdated {
            [MethodImpl(MethodImplOptions.NoInlining)] add {
                _monitorUpdated += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)] remove {
                _monitorUpdated -= value;
            }
        }
        /// <summary>
        /// Raised when a running test ends: stopped, at its max time, or ended by the ECM.
        /// </summary>
        public event System.EventHandler TestStopped {
            [MethodImpl(MethodImplOptions.NoInlining)] add {
                _testStopped += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)] remove {
                _testStopped -= value;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseErrorOccurred(SingleBankCutoutTestError error)
        {
            _errorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseTestStatusUpdated(SingleBankCutoutTestStatus status)
        {
            _testStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(status));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseTestStopped()
        {
            _testStopped?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// The max time is up: the test is stopped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnTimer(object source, System.Timers.ElapsedEventArgs e)
        {
            lock (_syncRoot)
            {
                if (!_isTestRunning)
                {
                    return;
                }
            }
            StopTest();
        }
        /// <summary>
        /// NotSupported when the ECM does not let the user select the test (or it cannot be read);
        /// else whether the ECM enables it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SingleBankCutoutTestSupport IsTestSupported()
        {
            int userSelectable;
            if (!TryReadValue(SingleBankCutoutTestTokens.SingleBankCutoutTestUserSelectable, out userSelectable) || userSelectable != SingleBankCutoutTestConstants.TestIsEnabled)
            {
                return SingleBankCutoutTestSupport.NotSupported;
            }
            return IsTestEnabled() ? SingleBankCutoutTestSupport.SupportedEnable : SingleBankCutoutTestSupport.SupportedDisable;
        }
        /// <summary>
        /// The test's max time the ECM gives (s), as hh:mm:ss; the default when it gives none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public String GetMaxTime()
        {
            int seconds;
            if (!TryReadValue(SingleBankCutoutTestTokens.SingleBankCutoutMaxTime, out seconds) || seconds <= 0)
            {
                return SingleBankCutoutTestConstants.DefaultMaxTime;
            }
            return TimeSpan.FromSeconds(seconds).ToString();
        }
        /// <summary>
        /// Starts the test on the target bank when the precondition holds (the status is reported
        /// either way); the max-time timer and the status monitor run from then on. A running test
        /// is not started again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TestState StartTest()
        {
            lock (_syncRoot)
            {
                if (_isTestRunning)
                {
                    return TestState.Running;
                }
            }
            SingleBankCutoutTestStatus status = CheckPrecondition();
            if (status != SingleBankCutoutTestStatus.Inactive)
            {
                _testStatus = status;
                RaiseTestStatusUpdated(status);
                return TestState.Precondition;
            }
            OperationInputArguments arguments = new OperationInputArguments { targetBank = _targetBank, testState = TestCommandState.Start };
            if (ExecuteOperation(arguments) != SingleBankCutoutTestConstants.OperationSuccess)
            {
                RaiseErrorOccurred(SingleBankCutoutTestError.StartTestFailed);
                return TestState.OperationFailed;
            }
            lock (_syncRoot)
            {
                _isTestRunning = true;
                _testStatus = SingleBankCutoutTestStatus.Active;
            }
            RaiseTestStatusUpdated(SingleBankCutoutTestStatus.Active);
            _timer.Interval = TimeSpan.Parse(GetMaxTime(), CultureInfo.InvariantCulture).TotalSeconds * SingleBankCutoutTestConstants.Millisecond;
            _timer.Start();
            try
            {
                _monitorManager.GetMonitor(SingleBankCutoutTestTokens.SingleBankCutoutTestStatus).Start(SingleBankCutoutTestConstants.MonitorPollingRate, SingleBankCutoutTestConstants.MonitorUpdateRate);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            return TestState.Running;
        }
        /// <summary>
        /// Stops the test on the ECM (the bank is no longer cut out). A stop the ECM refuses is
        /// reported and leaves a running test running.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TestState StopTest()
        {
            OperationInputArguments arguments = new OperationInputArguments { targetBank = _targetBank, testState = TestCommandState.Stop };
            if (ExecuteOperation(arguments) != SingleBankCutoutTestConstants.OperationSuccess)
            {
                RaiseErrorOccurred(SingleBankCutoutTestError.StopTestFailed);
                return TestState.OperationFailed;
            }
            bool wasRunning;
            lock (_syncRoot)
            {
                wasRunning = _isTestRunning;
                _isTestRunning = false;
                _testStatus = SingleBankCutoutTestStatus.TestStop;
            }
            _timer.Stop();
            StopStatusMonitor();
            RaiseTestStatusUpdated(SingleBankCutoutTestStatus.TestStop);
            if (wasRunning)
            {
                RaiseTestStopped();
            }
            return TestState.Stopped;
        }
        /// <summary>
        /// Starts the engine speed monitor for the page; false (reported) when it cannot be started.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnPageLoaded()
        {
            try
            {
                StartMonitoring();
                return true;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                RaiseErrorOccurred(SingleBankCutoutTestError.FailedToReadParameterData);
                return false;
            }
        }
        /// <summary>
        /// The test may start when its status is Inactive: a test the ECM does not support or
        /// enable is NotSupported or FnPDisable, else the status the ECM reports (a status that
        /// cannot be read is reported, and is UnKnown).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SingleBankCutoutTestStatus CheckPrecondition()
        {
            switch (IsTestSupported())
            {
                case SingleBankCutoutTestSupport.NotSupported:
                    return SingleBankCutoutTestStatus.NotSupported;
                case SingleBankCutoutTestSupport.SupportedDisable:
                    return SingleBankCutoutTestStatus.FnPDisable;
            }
            int value;
            if (!TryReadValue(SingleBankCutoutTestTokens.SingleBankCutoutTestStatus, out value))
            {
                RaiseErrorOccurred(SingleBankCutoutTestError.FailedToReadParameterData);
                return SingleBankCutoutTestStatus.UnKnown;
            }
            return ToTestStatus(value);
        }
        /// <summary>
        /// Whether the ECM reports a bank cut out (its DTC 93 structure).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsBankCutout()
        {
            int value;
            return TryReadValue(SingleBankCutoutTestTokens.SingleBankCutoutStatus, out value) && value != (int)SingleBankCutoutStatus.NoCutout;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTargetBank(BankSelectedForCutout Target_Bank)
        {
            _targetBank = Target_Bank;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                _monitorManager = (IMonitorManager)GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
                _monitorManager.DataChanged += OnMonitorDataChanged;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }
        /// <summary>
        /// A test still running is stopped before the page goes; the monitors and the timer end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void UnLoad()
        {
            bool running;
            lock (_syncRoot)
            {
                running = _isTestRunning;
            }
            if (running)
            {
                StopTest();
            }
            _timer.Stop();
            _timer.Dispose();
            if (_monitorManager != null)
            {
                _monitorManager.DataChanged -= OnMonitorDataChanged;
                _monitorManager.GetMonitor(SingleBankCutoutTestTokens.EngineSpeed).Stop();
                StopStatusMonitor();
                _monitorManager = null;
            }
            base.UnLoad();
        }
        /// <summary>
        /// Runs the test operation with the test state and the target bank; its result code, or -1
        /// when it could not be run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int ExecuteOperation(OperationInputArguments arguments)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(int.Parse(SingleBankCutoutTestTokens.TestState, CultureInfo.InvariantCulture), (int)arguments.testState);
                inputArgs.Add(int.Parse(SingleBankCutoutTestTokens.TargetBank, CultureInfo.InvariantCulture), (int)arguments.targetBank);
                IGroup outParams;
                return Services.ExecuteOperation(SingleBankCutoutTestConstants.OperationId, inputArgs, out outParams);
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return -1;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsTestEnabled()
        {
            int enable;
            return TryReadValue(SingleBankCutoutTestTokens.SingleBankCutoutTestEnable, out enable) && enable == SingleBankCutoutTestConstants.TestIsEnabled;
        }
        /// <summary>
        /// A status the ECM reports: its InvalidApplicationState code, a status of the test, else UnKnown.
        /// </summary>
        private static SingleBankCutoutTestStatus ToTestStatus(int value)
        {
            if (value == SingleBankCutoutTestConstants.InvalidApplicationState)
            {
                return SingleBankCutoutTestStatus.InvalidApplicationState;
            }
            return Enum.IsDefined(typeof(SingleBankCutoutTestStatus), value) ? (SingleBankCutoutTestStatus)value : SingleBankCutoutTestStatus.UnKnown;
        }
        private void StopStatusMonitor()
        {
            try
            {
                _monitorManager?.GetMonitor(SingleBankCutoutTestTokens.SingleBankCutoutTestStatus).Stop();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }
        /// <summary>
        /// The token's raw value as the ECM gives it; false when it cannot be read.
        /// </summary>
        private bool TryReadValue(string token, out int value)
        {
            value = 0;
            try
            {
                IParameter parameter = Services.ReadParameter(int.Parse(token, CultureInfo.InvariantCulture));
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
    }
}
