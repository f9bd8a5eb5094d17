using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.AppFrameWork;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;

namespace Torlalor.JALNOTEC.VGT2HysteresisTest
{
    /// <summary>
    /// The logic of the VGT2 hysteresis test: it starts and stops the test on the ECM, follows the
    /// status the ECM reports (active, the pass or fail result, an error, or what prohibits the
    /// test) and the monitored parameters while the test runs.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("6B0C9E61-3F4A-4E0B-9A7E-0D2C5B19A019")]
    [ProgId("Torlalor.VGT2HysteresisTestModel.1")]
    public class TestModel : ECMTestHelper, ITestModel
    {
        private readonly object stateLock = new object();
        private readonly List<string> monitorParameters = new List<string>();
        private readonly Dictionary<string, KeyValuePair<string, string>> displayInfos = new Dictionary<string, KeyValuePair<string, string>>();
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

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler TestStopped;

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
        /// Runs the operation with the start argument; when the ECM takes it, follows its status
        /// and the monitors. A start while the test runs sends nothing (InvalidAppState); a start
        /// the ECM does not take leaves the test OperationFailed.
        /// </summary>
        public TestState StartTest()
        {
            lock (stateLock)
            {
                if (CurrentTestState == TestState.Running)
                {
                    return TestState.InvalidAppState;
                }

                CurrentTestState = RunOperation(OperationInputArgument.Start) ? TestState.Running : TestState.OperationFailed;
                if (CurrentTestState != TestState.Running)
                {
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

            if (!RunOperation(OperationInputArgument.Stop))
            {
                OnErrorOccurred(TestError.StopOperationFailed);
                return CurrentTestState;
            }

            EndTest(CheckTestStatus());
            return CurrentTestState;
        }

        /// <summary>
        /// Reads the test status from the ECM; Unknown for a value that is no TestStatus or a
        /// status that cannot be read (reported).
        /// </summary>
        public TestStatus CheckTestStatus()
        {
            int status;
            if (TryReadRawValue(TestTokens.TestStatus, out status))
            {
                TestStatus = Enum.IsDefined(typeof(TestStatus), status) ? (TestStatus)status : TestStatus.Unknown;
            }
            else
            {
                TestStatus = TestStatus.Unknown;
                OnErrorOccurred(TestError.FailedToReadTestStatusEnum);
            }
            return TestStatus;
        }

        /// <summary>
        /// Keeps the test's monitor parameters that the ECM's metadata has, with their display names
        /// and units, and reports their values now; they are followed while the test runs.
        /// </summary>
        public void SetMonitorParameters()
        {
            monitorParameters.Clear();
            displayInfos.Clear();
            IMetadataServices metadata = ECMServices.MetadataServices;
            int ecuType = GetECUType();
            foreach (string token in TestTokens.MonitorParameters)
            {
                int id = ToId(token);
                if (!metadata.ParameterDefinitions.IsParameterSupported(ecuType, id))
                {
                    continue;
                }

                IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, id);
                monitorParameters.Add(token);
                displayInfos[token] = new KeyValuePair<string, string>(metadata.GetParameterDisplayNameInEnglish(id, ecuType),
                    definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId));
            }

            ReportMonitorValues();
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private int GetECUType()
        {
            return ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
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

        private bool TryReadRawValue(string token, out int value)
        {
            value = 0;
            IParameter parameter = ReadParameter(token);
            return parameter != null && int.TryParse(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// Reads each monitored parameter and reports its value; one that cannot be read is
        /// reported as an error.
        /// </summary>
        private void ReportMonitorValues()
        {
            foreach (string token in monitorParameters)
            {
                ReportMonitorValue(token);
            }
        }

        private void ReportMonitorValue(string token)
        {
            IParameter parameter = ReadParameter(token);
            if (parameter == null)
            {
                OnErrorOccurred(TestError.FailedToReadParameterData);
                return;
            }

            KeyValuePair<string, string> info = displayInfos[token];
            MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(token, info.Key, parameter.DisplayValue, info.Value));
        }

        /// <summary>
        /// Runs the test operation with its argument; true when the ECM took it.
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
        /// Reads the running test's status and reports it; a status other than active (the
        /// result, an error, or what prohibits the test) means the ECM ended it. A status that
        /// cannot be read is reported and the test goes on.
        /// </summary>
        private void FollowStatus()
        {
            int status;
            if (!TryReadRawValue(TestTokens.TestStatus, out status))
            {
                OnErrorOccurred(TestError.FailedToReadTestStatusEnum);
                return;
            }

            TestStatus = Enum.IsDefined(typeof(TestStatus), status) ? (TestStatus)status : TestStatus.Unknown;
            if (TestStatus != TestStatus.Active)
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
        /// Ends the running test at its last status: the monitors stop, the status and the
        /// monitored values as they are now are reported, then the end. A test that has already
        /// ended is left as it is.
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
            ReportMonitorValues();
            TestStopped?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A new value while the test runs: the status is followed, a monitor's value goes to the
        /// page. Values that come after the test ended are dropped.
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

            if (displayInfos.ContainsKey(e.ParameterToken))
            {
                ReportMonitorValue(e.ParameterToken);
            }
        }

        private void OnErrorOccurred(TestError error)
        {
            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
        }
    }
}
