using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;

namespace Torlalor.JALNOTEC.ExhaustThrottleAutoZeroTest
{
    /// <summary>
    /// The logic of the exhaust throttle auto-zero test: it starts and stops the test on the ECM
    /// and, while it runs, follows the monitored parameters and the status the ECM reports
    /// (active, passed, failed, engine speed or fault conditions detected, battery voltage low); a
    /// status other than active ends it. Its events are raised on the thread that loaded it (the
    /// page's).
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("955D7D3A-DF64-4440-985A-10EC8E9FBD8C")]
    [ProgId("Torlalor.ExhaustThrottleAutoZeroTestModel.1")]
    public class TestModel : ECMTestHelper, ITestModel
    {
        private readonly List<string> supportedMonitorParameters = new List<string>();
        private readonly List<IMonitor> runningMonitors = new List<IMonitor>();
        private IECUDataService dataService;
        private IMonitorManager monitorManager;

        /// <summary>
        /// A window of the thread that loaded the model (the page's): the monitors' values are
        /// handed to that thread through it.
        /// </summary>
        private Control invoker;

        public TestModel()
        {
            CurrentTestState = TestState.Initialize;
            TestStatus = TestStatus.Unknown;
        }

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler TestStopped;

        /// <summary>
        /// The test's monitor parameters that the ECM's metadata has: the rows of the monitor grid.
        /// </summary>
        public List<string> SupportedMonitorParametersList
        {
            get { return supportedMonitorParameters; }
        }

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
        /// Takes the monitor parameters the ECM's metadata has (the monitor manager follows them
        /// while the test runs); an ECM whose metadata has no status of the test runs an
        /// application the test is not for (InvalidAppState).
        /// </summary>
        public void AddParametersToMonitorManager()
        {
            supportedMonitorParameters.Clear();
            int ecuType = ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
            IParameterDefinitions definitions = ECMServices.MetadataServices.ParameterDefinitions;
            foreach (string parameter in TestTokens.MonitorParameters)
            {
                if (definitions.IsParameterSupported(ecuType, ToId(parameter)))
                {
                    supportedMonitorParameters.Add(parameter);
                }
            }

            CurrentTestState = definitions.IsParameterSupported(ecuType, ToId(TestTokens.TestStatus)) ? TestState.Precondition : TestState.InvalidAppState;
        }

        /// <summary>
        /// Runs the test operation with the start argument; once the ECM takes it, the monitors
        /// and the status are followed, and the status it reports at once is taken (one other than
        /// active ends the test). A start the ECM does not take is reported and leaves the test
        /// OperationFailed. A running test, or an application the test is not for, starts nothing.
        /// </summary>
        public TestState StartTest()
        {
            if (CurrentTestState == TestState.Running || CurrentTestState == TestState.InvalidAppState)
            {
                return CurrentTestState;
            }

            if (!RunOperation(OperationInputArgument.Start))
            {
                CurrentTestState = TestState.OperationFailed;
                OnErrorOccurredInOperation(RunOperationEventError.StartOperationFailed);
                return CurrentTestState;
            }

            CurrentTestState = TestState.Running;
            StartMonitoring();
            FollowStatus(CheckTestStatus());
            return CurrentTestState;
        }

        /// <summary>
        /// Runs the test operation with the stop argument; the monitors end and the status the ECM
        /// then reports is taken. A stop the ECM does not take is reported and leaves the test
        /// running. A test that does not run is left as it is.
        /// </summary>
        public TestState StopTest()
        {
            if (CurrentTestState != TestState.Running)
            {
                return CurrentTestState;
            }

            if (!RunOperation(OperationInputArgument.Stop))
            {
                OnErrorOccurred(TestError.StopOperationFailed);
                return CurrentTestState;
            }

            EndTest();
            CheckTestStatus();
            return CurrentTestState;
        }

        /// <summary>
        /// The parameter's display name and unit from the metadata, and its value as the ECM
        /// gives it ("-" when it cannot be read: the failure is reported).
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            IMetadataServices metadata = ECMServices.MetadataServices;
            int ecuType = ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
            IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, ToId(parameterId));
            string value;
            if (!TryReadDisplayValue(parameterId, out value))
            {
                value = TestConstants.NotAvailable;
                OnErrorOccurred(TestError.FailedToReadParameterData);
            }

            return new ParameterDisplayInfo
            {
                ValueText = value,
                DisplayName = metadata.GetParameterDisplayNameInEnglish(ToId(parameterId), ecuType),
                Unit = definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId)
            };
        }

        /// <summary>
        /// The status as the ECM gives it for display (for a status the test does not name);
        /// "-" when it cannot be read (the failure is reported).
        /// </summary>
        public string GetStatusParameterDisplayValue()
        {
            string value;
            if (TryReadDisplayValue(TestTokens.TestStatus, out value))
            {
                return value;
            }

            OnErrorOccurred(TestError.FailedToReadTestStatusEnum);
            return TestConstants.NotAvailable;
        }

        /// <summary>
        /// Reads the status the ECM reports, keeps it and reports it; Unknown when it cannot be
        /// read (the failure is reported) or is none of the test's.
        /// </summary>
        public TestStatus CheckTestStatus()
        {
            int value;
            if (!TryReadValue(TestTokens.TestStatus, out value))
            {
                TestStatus = TestStatus.Unknown;
                OnErrorOccurred(TestError.FailedToReadTestStatusEnum);
                return TestStatus;
            }

            OnStatus(ToTestStatus(value));
            return TestStatus;
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private static TestStatus ToTestStatus(int value)
        {
            return Enum.IsDefined(typeof(TestStatus), value) ? (TestStatus)value : TestStatus.Unknown;
        }

        private bool TryReadValue(string token, out int value)
        {
            value = 0;
            IParameter parameter = ReadParameter(token);
            return parameter != null && int.TryParse(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        private bool TryReadDisplayValue(string token, out string value)
        {
            IParameter parameter = ReadParameter(token);
            value = parameter == null ? null : parameter.DisplayValue;
            return parameter != null;
        }

        /// <summary>
        /// The parameter as the ECM gives it; null when it cannot be read.
        /// </summary>
        private IParameter ReadParameter(string token)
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
            return null;
        }

        /// <summary>
        /// Runs the test operation with its test state argument; true when the ECM took it.
        /// </summary>
        private bool RunOperation(OperationInputArgument argument)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(TestTokens.TestStateToken, (int)argument);
                IGroup outParams;
                return dataService.ExecuteOperation(TestConstants.OperationID, inputArgs, out outParams) == TestConstants.OperationSuccess;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Starts the monitors of the supported monitor parameters and of the status.
        /// </summary>
        private void StartMonitoring()
        {
            List<string> tokens = new List<string>(supportedMonitorParameters) { TestTokens.TestStatus };
            foreach (string token in tokens)
            {
                IMonitor monitor = monitorManager.GetMonitor(token);
                runningMonitors.Add(monitor);
                monitor.Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
            }
        }

        private void StopMonitoring()
        {
            foreach (IMonitor monitor in runningMonitors)
            {
                try
                {
                    monitor.Stop();
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
            }
            runningMonitors.Clear();
        }

        private void OnStatus(TestStatus status)
        {
            TestStatus = status;
            TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(status));
        }

        /// <summary>
        /// A status of the running test other than active (its result, engine speed or fault
        /// conditions detected, battery voltage low, inactive) means the ECM no longer runs it:
        /// the test ends. A status that could not be told leaves it running.
        /// </summary>
        private void FollowStatus(TestStatus status)
        {
            if (CurrentTestState == TestState.Running && status != TestStatus.Active && status != TestStatus.Unknown)
            {
                EndTest();
            }
        }

        private void EndTest()
        {
            StopMonitoring();
            CurrentTestState = TestState.Stopped;
            TestStopped?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A new value while the test runs, handed to the page's thread and read there again
        /// through the data service: the status is followed, a monitored value goes to the grid. A
        /// value that cannot be read is reported and the test goes on. Values that come after the
        /// test ended are dropped.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            string token = e.ParameterToken;
            if (token != TestTokens.TestStatus && !supportedMonitorParameters.Contains(token))
            {
                return;
            }

            Post(() =>
            {
                if (CurrentTestState != TestState.Running)
                {
                    return;
                }

                if (token == TestTokens.TestStatus)
                {
                    int status;
                    if (TryReadValue(token, out status))
                    {
                        OnStatus(ToTestStatus(status));
                        FollowStatus(TestStatus);
                        return;
                    }
                }
                else
                {
                    string value;
                    if (TryReadDisplayValue(token, out value))
                    {
                        MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(token, value));
                        return;
                    }
                }
                OnErrorOccurredInOperation(RunOperationEventError.ReadOperationFailed);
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
