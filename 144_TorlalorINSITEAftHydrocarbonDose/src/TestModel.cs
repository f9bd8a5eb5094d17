using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;

namespace Torlalor.INSITE.AftHydrocarbonDoserSysTest
{
    internal enum OperationInputArgument
    {
        Start,
        Stop
    }

    public interface ITestModel
    {
        TestState StartTest();
        TestState StopTest();
        TestStatusEnum CheckTestStatus();
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
        event EventHandler TestStopped;
        TestState CurrentTestState { get; }
    }

    public enum TestError
    {
        None,
        /// <summary>
        /// Explicit codes are reported as error numbers; None stays 0, so a default TestError means
        /// no error.
        /// </summary>
        FailedToReadParameterData = 48000,
        FailedToReadTestStatusEnum = 48001,
        StopOperationFailed = 15047
    }

    public enum TestState
    {
        Initialize,
        Precondition,
        Running,
        Stopped,
        OperationFailed,
        InvalidAppState,
        InvalidArg
    }

    public enum TestStatusEnum
    {
        INACTIVE = 0,
        ACTIVE,
        TEST_FAILED,
        TEST_PASSED,
        ACTIVE_ECM_FAULTS,
        ENGINE_NOT_RUNNING = 6,
        /// <summary>
        /// Values 5 and 7 through 98 are not defined; a raw status outside the listed values casts
        /// to an undefined member rather than Unknown.
        /// </summary>
        _TEST_OPERATION_INITIATED = 99,
        /// <summary>
        /// 0xFF is 255, outside the range of the other codes.
        /// </summary>
        Unknown = 0xFF
    }
    public enum RunOperationEventError
    {
        StartOperationFailed,
        ReadOperationFailed,
    }

    /// <summary>
    /// Model of the aftertreatment hydrocarbon doser system test: reads the test status the ECM
    /// reports, runs the test operation with its start or stop argument through the helper's ECU
    /// data service, and follows the status through the helper's monitor manager while the test
    /// runs; a status other than active ends the test.
    /// </summary>
    [Guid("5C8ADC44-D088-45B6-A98A-26A9873E63E8")]
    [ComVisible(true)]
    [ProgId("Torlalor.AftHydrocarbonDoserSysTestModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TestModel : ECMTestHelper, ITestModel
    {
        private readonly object stateLock = new object();

        private IECUDataService dataService;

        private IMonitorManager monitorManager;

        private IMonitor statusMonitor;

        public TestModel()
        {
            CurrentTestState = TestState.Initialize;
        }

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler TestStopped;

        public TestState CurrentTestState { get; private set; }

        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                dataService = (IECUDataService)GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
                monitorManager = (IMonitorManager)GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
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
                lock (stateLock)
                {
                    StopMonitoring();
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }

            base.UnLoad();
        }

        /// <summary>
        /// Starts the test: the ECM's status is read and reported first (a status that cannot be
        /// read, or is unknown, refuses the start), then the operation runs with the start
        /// argument; once the ECM takes it, the test is initiated and its status followed. A
        /// running test is not started again.
        /// </summary>
        public TestState StartTest()
        {
            lock (stateLock)
            {
                if (CurrentTestState == TestState.Running)
                {
                    return CurrentTestState;
                }

                CurrentTestState = TestState.Precondition;
                TestStatusEnum status = CheckTestStatus();
                OnTestStatusUpdated(status);
                if (status == TestStatusEnum.Unknown)
                {
                    return CurrentTestState;
                }

                CurrentTestState = RunOperation(OperationInputArgument.Start);
                if (CurrentTestState != TestState.Running)
                {
                    OnErrorOccurredInOperation(RunOperationEventError.StartOperationFailed);
                    return CurrentTestState;
                }

                OnTestStatusUpdated(TestStatusEnum._TEST_OPERATION_INITIATED);
                statusMonitor = monitorManager.GetMonitor(TestTokens.TestStatus);
                statusMonitor.DataChanged += OnStatusChanged;
                statusMonitor.Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
                return CurrentTestState;
            }
        }

        /// <summary>
        /// Stops a running test on the ECM; a test that does not run is left as it is. When the
        /// ECM does not take the stop, the failure is reported and the test goes on running.
        /// </summary>
        public TestState StopTest()
        {
            lock (stateLock)
            {
                if (CurrentTestState != TestState.Running)
                {
                    return CurrentTestState;
                }

                TestState result = RunOperation(OperationInputArgument.Stop);
                if (result != TestState.Running)
                {
                    OnErrorOccurred(TestError.StopOperationFailed);
                    return result;
                }

                StopMonitoring();
                CurrentTestState = TestState.Stopped;
                OnTestStatusUpdated(CheckTestStatus());
                TestStopped?.Invoke(this, EventArgs.Empty);
                return CurrentTestState;
            }
        }

        /// <summary>
        /// The test status the ECM reports; Unknown when it cannot be read (the failure is
        /// reported).
        /// </summary>
        public TestStatusEnum CheckTestStatus()
        {
            try
            {
                IParameter status = dataService.ReadParameter(int.Parse(TestTokens.TestStatus, CultureInfo.InvariantCulture));
                if (status.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return ToTestStatus(status.RawValue);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }

            OnErrorOccurred(TestError.FailedToReadTestStatusEnum);
            return TestStatusEnum.Unknown;
        }

        private static TestStatusEnum ToTestStatus(object rawValue)
        {
            return (TestStatusEnum)Convert.ToInt32(Convert.ToString(rawValue, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Runs the test operation with its argument: Running when the ECM took it, else the state
        /// its answer means.
        /// </summary>
        private TestState RunOperation(OperationInputArgument argument)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(TestTokens.TestStateToken, (int)argument);
                IGroup outParams;
                switch (dataService.ExecuteOperation(TestConstants.OperationID, inputArgs, out outParams))
                {
                    case TestConstants.OperationSuccess:
                        return TestState.Running;
                    case TestConstants.InvalidArg:
                        return TestState.InvalidArg;
                    case TestConstants.InvalidApplicationState:
                        return TestState.InvalidAppState;
                    default:
                        return TestState.OperationFailed;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return TestState.OperationFailed;
            }
        }

        private void StopMonitoring()
        {
            if (statusMonitor == null)
            {
                return;
            }

            statusMonitor.Stop();
            statusMonitor.DataChanged -= OnStatusChanged;
            statusMonitor = null;
        }

        /// <summary>
        /// The ECM reports the status while the test runs: active goes on, any other status (passed,
        /// failed, ECM faults, engine not running ...) ends the test. A value that cannot be read
        /// is reported and the test goes on. Values that come after the test ended are dropped.
        /// </summary>
        private void OnStatusChanged(object sender, MonitorDataChangedEventArgs e)
        {
            lock (stateLock)
            {
                if (CurrentTestState != TestState.Running)
                {
                    return;
                }

                TestStatusEnum status;
                try
                {
                    status = ToTestStatus(e.Value);
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                    OnErrorOccurredInOperation(RunOperationEventError.ReadOperationFailed);
                    return;
                }

                OnTestStatusUpdated(status);
                if (status != TestStatusEnum.ACTIVE)
                {
                    StopMonitoring();
                    CurrentTestState = TestState.Stopped;
                    TestStopped?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private void OnTestStatusUpdated(TestStatusEnum status)
        {
            TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(status));
        }

        private void OnErrorOccurred(TestError error)
        {
            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
        }

        private void OnErrorOccurredInOperation(RunOperationEventError error)
        {
            ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(error));
        }
    }
}
