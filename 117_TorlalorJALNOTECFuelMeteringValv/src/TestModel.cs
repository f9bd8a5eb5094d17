using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;

namespace Torlalor.JALNOTEC.FuelMeteringValveInjectorOverride
{
    /// <summary>
    /// The test's logic: runs the override operation with the state of each injector (tool
    /// override for those selected, normal for the others) to start the override, and again to
    /// stop it and restore them; while it runs, it follows the status the ECM reports (active,
    /// inactive, or why it aborted) through the kernel's monitors. Its events are raised on the
    /// thread that loaded it (the page's).
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B38D4B60-0F2A-4774-B118-C59517931A20")]
    [ProgId("Torlalor.FuelMeteringValveInjectorOverrideModel.1")]
    public class TestModel : ECMTestHelper, ITestModel
    {
        private IECUDataService dataService;
        private IMonitorManager monitorManager;
        private IMonitor statusMonitor;

        /// <summary>
        /// A window of the thread that loaded the model (the page's): the monitor's values are
        /// handed to that thread through it.
        /// </summary>
        private Control invoker;

        public TestModel()
        {
            CurrentTestState = TestState.Initialize;
            TestStatus = TestStatus.Inactive;
        }

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler TestStopped;

        public TestStatus TestStatus { get; set; }

        public TestState CurrentTestState { get; set; }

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

        protected override void UnLoad()
        {
            StopMonitoring();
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
        /// True while the helper's connection is open and the ECM's data service is at hand.
        /// </summary>
        public bool CheckConnection()
        {
            try
            {
                IConnection connection = ECMServices == null ? null : ECMServices.Connections.Get(ConnectionId);
                return connection != null && connection.IsConnected && dataService != null;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Runs the override operation with the start argument and the injectors' states; once the
        /// ECM accepts it, the status is followed, and the status it reports at once is taken (an
        /// abort ends the test). A second start while it runs sends nothing; a start without a
        /// connection, or one the ECM refuses, is reported.
        /// </summary>
        public TestState StartTest(uint[] list)
        {
            if (CurrentTestState == TestState.Running)
            {
                return CurrentTestState;
            }
            if (!CheckConnection())
            {
                CurrentTestState = TestState.InvalidAppState;
                OnErrorOccurred(RunOperationEventError.StartOperationFailed, null);
                return CurrentTestState;
            }
            Exception failure;
            if (!RunOperation(OperationInputArgument.Start, list, out failure))
            {
                CurrentTestState = TestState.OperationFailed;
                OnErrorOccurred(RunOperationEventError.StartOperationFailed, failure);
                return CurrentTestState;
            }

            CurrentTestState = TestState.Running;
            StartMonitoring();
            FollowStatus(CheckTestStatus());
            return CurrentTestState;
        }

        /// <summary>
        /// Runs the override operation with the stop argument and the injectors' states, which
        /// gives them back to the ECM; the monitor ends and the status the ECM then reports is
        /// taken. A stop the ECM does not take is reported and leaves the test running.
        /// </summary>
        public TestState StopTest(uint[] list)
        {
            if (CurrentTestState != TestState.Running)
            {
                return CurrentTestState;
            }
            Exception failure;
            if (!RunOperation(OperationInputArgument.Stop, list, out failure))
            {
                OnErrorOccurred(TestError.StopOperationFailed, failure);
                return CurrentTestState;
            }

            StopMonitoring();
            CurrentTestState = TestState.Stopped;
            CheckTestStatus();
            TestStopped?.Invoke(this, EventArgs.Empty);
            return CurrentTestState;
        }

        /// <summary>
        /// The token's value as the ECM gives it, for display; "-" when it cannot be read (the
        /// failure is reported).
        /// </summary>
        public string GetDisplayValue(int tokenId)
        {
            try
            {
                return ReadParameter(tokenId).DisplayValue;
            }
            catch (Exception ex)
            {
                OnErrorOccurred(TestError.FailedToReadParameterData, ex);
                return TestConstants.NotAvailable;
            }
        }

        /// <summary>
        /// Reads the status the ECM reports, keeps it and reports it. A status that cannot be read,
        /// or is none of the test's, is reported and the last one kept.
        /// </summary>
        public TestStatus CheckTestStatus()
        {
            try
            {
                TestStatus = ToTestStatus(ReadParameter(TestTokens.TestStatus).RawValue);
                OnTestStatusUpdated();
            }
            catch (Exception ex)
            {
                OnErrorOccurred(TestError.FailedToReadTestStatusEnum, ex);
            }
            return TestStatus;
        }

        private IParameter ReadParameter(int tokenId)
        {
            IParameter parameter = dataService.ReadParameter(tokenId);
            if (parameter.LastReadStatus != ECMServicesErrorCodes.NoError)
            {
                throw new ECMServicesException(parameter.LastReadStatus, "Parameter " + tokenId + " could not be read");
            }
            return parameter;
        }

        private static TestStatus ToTestStatus(object rawValue)
        {
            int value = Convert.ToInt32(Convert.ToDouble(Convert.ToString(rawValue, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
            if (!Enum.IsDefined(typeof(TestStatus), value))
            {
                throw new InvalidOperationException("The test status " + value + " is none of the test's.");
            }
            return (TestStatus)value;
        }

        /// <summary>
        /// Runs the override operation: its test state argument starts or stops the override, and
        /// the state of each injector (the list's element i is injector i + 1's) goes with it.
        /// True when the ECM accepted it.
        /// </summary>
        private bool RunOperation(OperationInputArgument argument, uint[] list, out Exception failure)
        {
            failure = null;
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(TestTokens.TestStateToken, (int)argument);
                for (int i = 0; i < list.Length; i++)
                {
                    inputArgs.Add(TestTokens.FirstInjectorState + i, (int)list[i]);
                }
                IGroup outParams;
                return dataService.ExecuteOperation(TestConstants.OperationID, inputArgs, out outParams) == TestConstants.OperationSuccess;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                failure = ex;
                return false;
            }
        }

        private void StartMonitoring()
        {
            statusMonitor = monitorManager.GetMonitor(TestTokens.TestStatus.ToString(CultureInfo.InvariantCulture));
            statusMonitor.Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
        }

        private void StopMonitoring()
        {
            if (statusMonitor == null)
            {
                return;
            }
            try
            {
                statusMonitor.Stop();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            statusMonitor = null;
        }

        /// <summary>
        /// A status the ECM reports while the test runs: one other than active (inactive, or an
        /// abort for the engine, the fuel or the I2CM) means the ECM ended the override.
        /// </summary>
        private void FollowStatus(TestStatus reported)
        {
            if (CurrentTestState == TestState.Running && reported != TestStatus.Active)
            {
                StopMonitoring();
                CurrentTestState = TestState.Stopped;
                TestStopped?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The monitored status, handed to the page's thread; values that come after the test
        /// ended are dropped.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            if (e.ParameterToken != TestTokens.TestStatus.ToString(CultureInfo.InvariantCulture))
            {
                return;
            }
            Post(() =>
            {
                if (CurrentTestState != TestState.Running)
                {
                    return;
                }
                MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(TestTokens.TestStatus, Convert.ToString(e.Value, CultureInfo.InvariantCulture)));
                try
                {
                    TestStatus = ToTestStatus(e.Value);
                }
                catch (Exception ex)
                {
                    OnErrorOccurred(TestError.FailedToReadTestStatusEnum, ex);
                    return;
                }
                OnTestStatusUpdated();
                FollowStatus(TestStatus);
            });
        }

        private void Post(Action action)
        {
            Control target = invoker;
            if (target != null && target.IsHandleCreated && !target.IsDisposed)
            {
                target.BeginInvoke((MethodInvoker)delegate { action(); });
            }
        }

        private void OnTestStatusUpdated()
        {
            TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(TestStatus));
        }

        private void OnErrorOccurred(Enum error, Exception ex)
        {
            if (ex != null)
            {
                HandleException(ex);
            }
            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error, ex));
        }
    }
}
