using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.EtherInjectionTest
{
    /// <summary>
    /// The logic of the ether injection test: it checks that the ECM reports the test's status,
    /// starts and stops the test operation on the ECM, and follows the status the ECM reports
    /// (running, or why it ended: engine stopped, system temperature high, active fault, high
    /// engine speed ...) and the monitored parameters while the test runs.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("0829C7B6-22C7-412D-8B22-9E566E2E5098")]
    [ProgId("Torlalor.EtherInjectionTestModel.1")]
    public class TestModel : ECMTestHelper, ITestModel
    {
        private readonly object stateLock = new object();

        /// <summary>
        /// The tokens the test names: the ECM code, engine serial number, hours and distance.
        /// </summary>
        private readonly List<string> monitorParameters = new List<string>
        {
            TestTokens.ECMCode, TestTokens.EngineSerialNumber, TestTokens.EngineHours, TestTokens.EngineDistance
        };

        private readonly List<IMonitor> runningMonitors = new List<IMonitor>();
        private IECUDataService dataService;
        private IMonitorManager monitorManager;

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

        public List<string> SupportedMonitorParametersList
        {
            get { return monitorParameters; }
        }

        public TestStatus TestStatus { get; set; }

        public TestState CurrentTestState { get; set; }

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
                StopMonitors();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }

            base.UnLoad();
        }

        /// <summary>
        /// The test may start when the ECM reports its status: Precondition then, Running while it
        /// runs, OperationFailed when the status cannot be read (reported).
        /// </summary>
        public TestState CheckPrecondition()
        {
            lock (stateLock)
            {
                if (CurrentTestState == TestState.Running)
                {
                    return CurrentTestState;
                }

                int status;
                if (!TryReadRawValue(ToId(TestTokens.TestStatus), out status))
                {
                    OnErrorOccurred(TestError.FailedToReadTestStatusEnum);
                    CurrentTestState = TestState.OperationFailed;
                    return CurrentTestState;
                }

                TestStatus = ToTestStatus(status);
                CurrentTestState = TestState.Precondition;
                return CurrentTestState;
            }
        }

        /// <summary>
        /// Once the precondition is met, runs the operation with the start argument; when the ECM
        /// takes it, follows its status and the monitors (a status other than running, the ECM's
        /// refusal, ends the test at once). A start the ECM does not take is reported
        /// (ErrorOccurredInOperation); one it calls unavailable leaves the test InvalidAppState.
        /// </summary>
        public TestState StartTest()
        {
            lock (stateLock)
            {
                if (CurrentTestState != TestState.Precondition)
                {
                    return CurrentTestState;
                }

                CurrentTestState = RunOperation(OperationInputArgument.Start);
                if (CurrentTestState != TestState.Running)
                {
                    if (CurrentTestState != TestState.InvalidAppState)
                    {
                        OnErrorOccurredInOperation(RunOperationEventError.StartOperationFailed);
                    }
                    return CurrentTestState;
                }
            }

            foreach (string token in monitorParameters)
            {
                StartMonitor(token);
            }
            StartMonitor(TestTokens.TestStatus);
            FollowStatus();
            return CurrentTestState;
        }

        /// <summary>
        /// Stops a running test on the ECM and reports the status it then gives; a test that does
        /// not run is left as it is. When the ECM does not take the stop, the failure is reported
        /// and the test goes on running.
        /// </summary>
        public TestState StopTest()
        {
            lock (stateLock)
            {
                if (CurrentTestState != TestState.Running)
                {
                    return CurrentTestState;
                }
            }

            if (RunOperation(OperationInputArgument.Stop) != TestState.Running)
            {
                OnErrorOccurred(TestError.StopOperationFailed);
                return CurrentTestState;
            }

            EndTest(CheckTestStatus());
            return CurrentTestState;
        }

        /// <summary>
        /// The parameter's display name and unit, from the metadata of the connected ECU.
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            IMetadataServices metadata = ECMServices.MetadataServices;
            int ecuType = ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
            IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, ToId(parameterId));
            return new ParameterDisplayInfo(metadata.GetParameterDisplayNameInEnglish(ToId(parameterId), ecuType),
                definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId));
        }

        /// <summary>
        /// The token's value as the ECM gives it, for display; null when it cannot be read (the
        /// failure is reported).
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            IParameter parameter = ReadParameter(ToId(tokenId));
            if (parameter == null)
            {
                OnErrorOccurred(TestError.FailedToReadParameterData);
                return null;
            }
            return parameter.DisplayValue;
        }

        /// <summary>
        /// Reads the test status from the ECM; Unknown for a value that is no TestStatus or a
        /// status that cannot be read (reported).
        /// </summary>
        public TestStatus CheckTestStatus()
        {
            int status;
            if (TryReadRawValue(ToId(TestTokens.TestStatus), out status))
            {
                TestStatus = ToTestStatus(status);
            }
            else
            {
                TestStatus = TestStatus.Unknown;
                OnErrorOccurred(TestError.FailedToReadTestStatusEnum);
            }
            return TestStatus;
        }

        public bool IsSimulatorConnection()
        {
            IConnection connection = ECMServices.Connections.Get(ConnectionId);
            return connection != null && connection.ConnectionType == ConnectionType.Simulator;
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private static TestStatus ToTestStatus(int value)
        {
            return Enum.IsDefined(typeof(TestStatus), value) ? (TestStatus)value : TestStatus.Unknown;
        }

        /// <summary>
        /// The parameter as the ECM gives it; null when it cannot be read.
        /// </summary>
        private IParameter ReadParameter(int id)
        {
            try
            {
                IParameter parameter = dataService.ReadParameter(id);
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

        private bool TryReadRawValue(int id, out int value)
        {
            value = 0;
            IParameter parameter = ReadParameter(id);
            return parameter != null && int.TryParse(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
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
                    case TestConstants.InvalidArgs:
                        return TestState.InvalidArgs;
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

        /// <summary>
        /// Follows the token while the test runs (a test that has already ended starts none).
        /// </summary>
        private void StartMonitor(string token)
        {
            IMonitor monitor = monitorManager.GetMonitor(token);
            lock (stateLock)
            {
                if (CurrentTestState != TestState.Running)
                {
                    return;
                }
                runningMonitors.Add(monitor);
            }
            monitor.DataChanged += OnMonitorDataChanged;
            monitor.Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
        }

        private void StopMonitors()
        {
            IMonitor[] monitors;
            lock (stateLock)
            {
                monitors = runningMonitors.ToArray();
                runningMonitors.Clear();
            }

            foreach (IMonitor monitor in monitors)
            {
                monitor.Stop();
                monitor.DataChanged -= OnMonitorDataChanged;
            }
        }

        /// <summary>
        /// Reads the running test's status: running is reported; any other (the ECM refused or
        /// ended the test) ends it. A status that cannot be read is reported and the test goes on.
        /// </summary>
        private void FollowStatus()
        {
            int status;
            if (!TryReadRawValue(ToId(TestTokens.TestStatus), out status))
            {
                OnErrorOccurredInOperation(RunOperationEventError.ReadOperationFailed);
                return;
            }

            TestStatus = ToTestStatus(status);
            if (TestStatus != TestStatus.Running)
            {
                EndTest(TestStatus);
                return;
            }

            lock (stateLock)
            {
                if (CurrentTestState == TestState.Running)
                {
                    TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(TestStatus));
                }
            }
        }

        /// <summary>
        /// Ends the running test at its last status: the monitors stop, the status is reported and
        /// then the end. A test that has already ended is left as it is.
        /// </summary>
        private void EndTest(TestStatus status)
        {
            lock (stateLock)
            {
                if (CurrentTestState != TestState.Running)
                {
                    return;
                }
                CurrentTestState = TestState.Stopped;
            }

            StopMonitors();
            TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(status));
            TestStopped?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A new value while the test runs: the status is followed; a monitor's value, read for
        /// display, goes to the page (one that cannot be read is reported). Values that come after
        /// the test ended are dropped.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            if (CurrentTestState != TestState.Running)
            {
                return;
            }

            if (e.ParameterToken == TestTokens.TestStatus)
            {
                FollowStatus();
                return;
            }

            IParameter parameter = ReadParameter(ToId(e.ParameterToken));
            if (parameter == null)
            {
                OnErrorOccurredInOperation(RunOperationEventError.ReadOperationFailed);
                return;
            }
            MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(e.ParameterToken, parameter.DisplayValue));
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
