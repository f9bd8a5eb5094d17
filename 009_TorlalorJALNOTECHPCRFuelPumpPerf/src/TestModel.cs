using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;
using Torlalor.JALNOTEC.HPCRFuelPumpPerformanceTest.Helper;

namespace Torlalor.JALNOTEC.HPCRFuelPumpPerformanceTest
{
    /// <summary>
    /// The logic of the HPCR fuel pump performance test: it starts the test on the ECM with the
    /// ignition on and the engine off, follows the status the ECM reports (active, engage the
    /// starter, the pass or fail result, or why it stopped) and the monitored parameters while the
    /// test runs, stops it, and reads the test's log and raw data from the ECM.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("FCD93F55-BCF8-4C3A-8F5F-FBAC405D7F01")]
    [ProgId("Torlalor.HPCRFuelPumpPerformanceTestModel.1")]
    public class TestModel : ECMTestHelper, ITestModel
    {
        private readonly object stateLock = new object();
        private readonly List<string> monitorParameters = new List<string> { TestTokens.EngineSpeed };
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

        /// <summary>
        /// The parameters the page follows while the test runs: the engine speed.
        /// </summary>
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
        /// The test starts with the ignition on (the ECM answers) and the engine off: Precondition
        /// when it may start, InvalidAppState while the engine runs, OperationFailed when the
        /// engine speed cannot be read (reported). A running test stays Running.
        /// </summary>
        public TestState CheckPrecondition()
        {
            lock (stateLock)
            {
                if (CurrentTestState == TestState.Running)
                {
                    return CurrentTestState;
                }

                int engineSpeed;
                if (!TryReadRawValue(ToId(TestTokens.EngineSpeed), out engineSpeed))
                {
                    OnErrorOccurred(TestError.FailedToReadParameterData);
                    CurrentTestState = TestState.OperationFailed;
                    return CurrentTestState;
                }

                CurrentTestState = engineSpeed == TestConstants.EngineOffSpeed ? TestState.Precondition : TestState.InvalidAppState;
                return CurrentTestState;
            }
        }

        /// <summary>
        /// Once the precondition is met, runs the operation with the start argument; when the ECM
        /// takes it, reports its status and follows it and the monitors. A start the ECM does not
        /// take is reported (ErrorOccurredInOperation) and leaves the test OperationFailed.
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
                    if (CurrentTestState == TestState.OperationFailed)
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

            TestState result = RunOperation(OperationInputArgument.Stop);
            if (result != TestState.Running)
            {
                OnErrorOccurred(TestError.StopOperationFailed);
                return result;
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
            int ecuType = GetECUType();
            return new ParameterDisplayInfo(metadata.GetParameterDisplayNameInEnglish(ToId(parameterId), ecuType), GetParameterDisplayUnit(parameterId));
        }

        /// <summary>
        /// The parameter's unit, from the metadata; empty for a parameter it does not define.
        /// </summary>
        public string GetParameterDisplayUnit(string parameterId)
        {
            IMetadataServices metadata = ECMServices.MetadataServices;
            IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(GetECUType(), ToId(parameterId));
            return definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId);
        }

        /// <summary>
        /// The token's value as the ECM gives it, for display; empty when it cannot be read (the
        /// failure is reported).
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            string value;
            if (TryReadDisplayValue(ToId(tokenId), out value))
            {
                return value;
            }

            OnErrorOccurred(TestError.FailedToReadParameterData);
            return string.Empty;
        }

        /// <summary>
        /// The raw values of the raw data log's entries, as the ECM holds them; none when the log
        /// is not the test's or an entry cannot be read (reported).
        /// </summary>
        public List<string> GetRawLogData(int logParameterToken)
        {
            var values = new List<string>();
            int[] entries;
            if (!TestTokens.LogEntries.TryGetValue(logParameterToken, out entries))
            {
                return values;
            }

            foreach (int entry in entries)
            {
                IParameter parameter = ReadParameter(entry);
                if (parameter == null)
                {
                    OnErrorOccurred(TestError.FailedToReadParameterData);
                    return new List<string>();
                }
                values.Add(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture));
            }
            return values;
        }

        /// <summary>
        /// The test log's entries by their order (from 1): each parameter with its display value
        /// and unit; none when the log is not the test's or an entry cannot be read (reported).
        /// </summary>
        public Dictionary<int, CSVFileParametersInfo> GetLogData(int TestLogToken)
        {
            var log = new Dictionary<int, CSVFileParametersInfo>();
            int[] entries;
            if (!TestTokens.LogEntries.TryGetValue(TestLogToken, out entries))
            {
                return log;
            }

            for (int index = 0; index < entries.Length; index++)
            {
                string value;
                if (!TryReadDisplayValue(entries[index], out value))
                {
                    OnErrorOccurred(TestError.FailedToReadParameterData);
                    return new Dictionary<int, CSVFileParametersInfo>();
                }
                log.Add(index + 1, new CSVFileParametersInfo
                {
                    ParameterId = entries[index],
                    ParameterValue = value,
                    ParameterUnit = GetParameterDisplayUnit(entries[index].ToString(CultureInfo.InvariantCulture))
                });
            }
            return log;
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
        /// Whether the ECM is still running the test at this status: active, or waiting for the
        /// starter to be engaged.
        /// </summary>
        private static bool IsRunningStatus(TestStatus status)
        {
            return status == TestStatus.Running || status == TestStatus.Active_Engage_Starter;
        }

        private int GetECUType()
        {
            return ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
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

        private bool TryReadDisplayValue(int id, out string value)
        {
            IParameter parameter = ReadParameter(id);
            value = parameter == null ? null : parameter.DisplayValue;
            return parameter != null;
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
        /// A status of the running test: reported; one at which the ECM no longer runs the test
        /// (its result, or why it stopped) ends it. A running status read before the test ended
        /// (on another thread) is not reported after its end.
        /// </summary>
        private void OnStatus(TestStatus status)
        {
            if (!IsRunningStatus(status))
            {
                EndTest(status);
                return;
            }

            lock (stateLock)
            {
                if (CurrentTestState == TestState.Running)
                {
                    TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(status));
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
        /// A new value while the test runs: the status is read as the data service gives it and
        /// followed; a monitor's value goes to the page. A value that cannot be read is reported
        /// and the test goes on. Values that come after the test ended are dropped.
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

            string value;
            if (TryReadDisplayValue(ToId(e.ParameterToken), out value))
            {
                MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(e.ParameterToken, value));
                return;
            }
            OnErrorOccurredInOperation(RunOperationEventError.ReadOperationFailed);
        }

        /// <summary>
        /// Reads the running test's status and follows it; a status that cannot be read is
        /// reported and the test goes on.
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
            OnStatus(TestStatus);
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
