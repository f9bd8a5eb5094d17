using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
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
    }
    public class ErrorOccurredEventArgs : EventArgs
    {
        private SingleBankCutoutTestError _error;
        public SingleBankCutoutTestError Error {
            [MethodImpl(MethodImplOptions.NoInlining)] get {
                return default(SingleBankCutoutTestError);
            }
            [MethodImpl(MethodImplOptions.NoInlining)] set {
            }
        }
        /// <summary>
        /// NoInlining keeps each member as its own call frame, so stack traces and method-level
        /// hooks still see it as a separate method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ErrorOccurredEventArgs(SingleBankCutoutTestError error)
        {
            return;
        }
    }
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        private SingleBankCutoutTestStatus _status;
        public SingleBankCutoutTestStatus Status {
            [MethodImpl(MethodImplOptions.NoInlining)] get {
                return default(SingleBankCutoutTestStatus);
            }
            [MethodImpl(MethodImplOptions.NoInlining)] set {
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TestStatusUpdatedEventArgs(SingleBankCutoutTestStatus status)
        {
            return;
        }
    }
    /// <summary>
    /// ProgId and Guid are what registered COM clients use to create this class, so changing either
    /// breaks existing registrations until the assembly is re-registered.
    /// </summary>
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
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMonitorDataChanged(object sender, Torlalor.INSITE.CNL.Monitors.MonitorDataChangedEventArgs args)
        {
            return;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnParameterValueChanged(string name, string value)
        {
            return;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartMonitoring()
        {
            return;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SingleBankCutoutTestLogic()
        {
            return;
        }
        public event System.EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated {
            [MethodImpl(MethodImplOptions.NoInlining)] add {
                return;
            }
            [MethodImpl(MethodImplOptions.NoInlining)] remove {
            }
        }
        public event System.EventHandler<ErrorOccurredEventArgs> ErrorOccurred {
            [MethodImpl(MethodImplOptions.NoInlining)] add {
                return;
            }
            [MethodImpl(MethodImplOptions.NoInlining)] remove {
            }
        }
        public event System.EventHandler<MonitorUpdatedEventArgs> MonitorUpdated {
            [MethodImpl(MethodImplOptions.NoInlining)] add {
                return;
            }
            [MethodImpl(MethodImplOptions.NoInlining)] remove {
            }
        }
        public event System.EventHandler TestStopped {
            [MethodImpl(MethodImplOptions.NoInlining)] add {
                return;
            }
            [MethodImpl(MethodImplOptions.NoInlining)] remove {
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseErrorOccurred(SingleBankCutoutTestError error)
        {
            return;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseTestStatusUpdated(SingleBankCutoutTestStatus status)
        {
            return;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseTestStopped()
        {
            return;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnTimer(object source, System.Timers.ElapsedEventArgs e)
        {
            return;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SingleBankCutoutTestSupport IsTestSupported()
        {
            return default(SingleBankCutoutTestSupport);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public String GetMaxTime()
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TestState StartTest()
        {
            return default(TestState);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TestState StopTest()
        {
            return default(TestState);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnPageLoaded()
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SingleBankCutoutTestStatus CheckPrecondition()
        {
            return default(SingleBankCutoutTestStatus);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsBankCutout()
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTargetBank(BankSelectedForCutout Target_Bank)
        {
            return;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Init(string regKeyPath)
        {
            return;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void UnLoad()
        {
            return;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int ExecuteOperation(OperationInputArguments arguments)
        {
            return 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsTestEnabled()
        {
            return true;
        }
    }
}
