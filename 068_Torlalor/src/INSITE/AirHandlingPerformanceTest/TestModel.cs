using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.AirHandlingPerformanceTest;

namespace Torlalor.INSITE.AirHandlingPerformanceTest
{
    /// <summary>
    /// The air handling performance test's logic: runs the test operation (249) to start and stop
    /// the test and, while it runs, follows the grid's parameters and the status the ECM reports
    /// through the kernel's monitors; a complete, aborted or not running status ends it. It reads
    /// the repair decision, abort reason, check logs and faults the ECM holds. Its events are
    /// raised on the thread that loaded it (the page's).
    /// </summary>
    [Guid("6A0B3F7E-2C55-4E1D-9B68-0D6803A11F42")]
    [ComVisible(true)]
    [ProgId("Torlalor.AirHandlingPerformanceTestModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TestModel : ECMTestHelper, ITestModel
    {
        /// <summary>
        /// The grid's 17 parameters in row order: the five the code names, then twelve sensor
        /// parameters the code names no ids for (the part's range 0x0068nnnn).
        /// </summary>
        private static readonly string[] GridParameters =
        {
            TestTokens.EngineSpeed, TestTokens.ExhaustGasPressure, TestTokens.VGT_Actuator_Position,
            TestTokens.EGRValvePositionMeasured_PercentOpen, TestTokens.IntakeAirThrottlePosition,
            "6815750", "6815751", "6815752", "6815753", "6815754", "6815755",
            "6815756", "6815757", "6815758", "6815759", "6815760", "6815761"
        };

        private const int MonitorPollingRate = 1000;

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

        public List<string> SupportedMonitorParametersList
        {
            get { return supportedMonitorParameters; }
        }

        public TestStatus TestStatus { get; set; }

        public TestState CurrentTestState { get; set; }

        public TestError TestError { get; private set; }

        public string TestName
        {
            get { return TestResources.ResourceManager.GetString(((int)MessageIDs.Title).ToString(CultureInfo.InvariantCulture)); }
        }

        private int EcuType
        {
            get { return ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType; }
        }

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
            Unload();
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
        /// An ECM whose metadata has no status of the test runs an application the test is not
        /// for (InvalidAppState); else the test waits for its start (Precondition).
        /// </summary>
        public void Load()
        {
            CurrentTestState = IsReadBlocked(ToId(TestTokens.TestStatus)) ? TestState.InvalidAppState : TestState.Precondition;
        }

        /// <summary>
        /// The grid's parameters, in row order.
        /// </summary>
        public void SetMonitorParameters()
        {
            supportedMonitorParameters.Clear();
            supportedMonitorParameters.AddRange(GridParameters);
        }

        /// <summary>
        /// Runs the test operation with the start argument; once the ECM takes it, the grid's
        /// parameters and the status are followed, and the status it reports at once is taken. A
        /// test that runs already, or an application the test is not for, starts nothing.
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
                ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.StartOperationFailed));
                return CurrentTestState;
            }

            CurrentTestState = TestState.Running;
            StartMonitoring();
            CheckTestStatus();
            return CurrentTestState;
        }

        public bool OpenConnectionAndStartTest()
        {
            return StartTest() == TestState.Running;
        }

        /// <summary>
        /// Runs the test operation with the stop argument; the monitors end and the status the
        /// ECM then reports is taken. A stop the ECM does not take is reported and leaves the
        /// test running.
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

        public void Unload()
        {
            StopTest();
            StopMonitoring();
        }

        /// <summary>
        /// The parameter's display name and unit from the metadata.
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            IMetadataServices metadata = ECMServices.MetadataServices;
            IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(EcuType, ToId(parameterId));
            return new ParameterDisplayInfo(metadata.GetParameterDisplayNameInEnglish(ToId(parameterId), EcuType), definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId));
        }

        /// <summary>
        /// The value the ECM gives (-1 when it cannot be read: the failure is reported).
        /// </summary>
        public int GetParameterRawValue(int parameterId)
        {
            IParameter parameter = Read(parameterId);
            if (parameter == null)
            {
                OnErrorOccurred(TestError.FailedToReadParameterData);
                return -1;
            }

            return Convert.ToInt32(Convert.ToDouble(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The value the ECM gives, as it is shown ("-" when it cannot be read: the failure is reported).
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            IParameter parameter = Read(ToId(tokenId));
            if (parameter == null)
            {
                OnErrorOccurred(TestError.FailedToReadParameterData);
                return "-";
            }

            return parameter.DisplayValue;
        }

        /// <summary>
        /// Reads the status the ECM reports and keeps it; a complete, aborted or not running status
        /// ends a running test before it is reported. Unknown when it cannot be read (the failure
        /// is reported) or is none of the test's.
        /// </summary>
        public TestStatus CheckTestStatus()
        {
            IParameter parameter = Read(ToId(TestTokens.TestStatus));
            if (parameter == null)
            {
                TestStatus = TestStatus.Unknown;
                OnErrorOccurred(TestError.FailedToReadTestStatusEnum);
                return TestStatus;
            }

            FollowStatus(ToEnum(parameter.RawValue, TestStatus.Unknown));
            return TestStatus;
        }

        public RepairDecisionStatus ReadRepairDecisionResults()
        {
            return ToEnum(ReadRaw(TestTokens.RepairDecision), RepairDecisionStatus.Unknown);
        }

        public AbortReasonStatus ReadAbortReasonResults()
        {
            return ToEnum(ReadRaw(TestTokens.AbortReason), AbortReasonStatus.Unknown);
        }

        /// <summary>
        /// The export file: APT-(ECM code)-(date)-(time).csv in the Intelect APT folder of the
        /// export target, a path relative to the current folder.
        /// </summary>
        public string GetExternalFileName()
        {
            return TestConstants.TargetPath + TestConstants.APTfolderPath + TestConstants.backSlash + TestConstants.CSVFilePrefix + TestConstants.hypen
                + GetDisplayValue(TestTokens.ECMCode) + TestConstants.hypen + DateTime.Now.ToString("yyyyMMdd-HHmmss", CultureInfo.InvariantCulture) + TestConstants.CSVFormat;
        }

        public Dictionary<int, CSVFileParametersInfo> GetAPTRationalityCheckLogData()
        {
            return ReadLog(LogParameters.RationalityCheck);
        }

        public Dictionary<int, CSVFileParametersInfo> GetAPTBoostSystemCheckLogData()
        {
            return ReadLog(LogParameters.BoostSystemCheck);
        }

        public Dictionary<int, CSVFileParametersInfo> GetAPTEGRSystemCheckLogData()
        {
            return ReadLog(LogParameters.EGRSystemCheck);
        }

        public Dictionary<int, CSVFileParametersInfo> GetAPTExhaustSystemCheckLogData()
        {
            return ReadLog(LogParameters.ExhaustSystemCheck);
        }

        /// <summary>
        /// The ECM's faults: when it counts any, the fault its fault code, counts and active
        /// state describe.
        /// </summary>
        public List<ECMFaultInfo> GetECMFaultCodeData()
        {
            List<ECMFaultInfo> faults = new List<ECMFaultInfo>();
            if (ReadRaw(TestTokens.ECMFaults) > 0)
            {
                faults.Add(new ECMFaultInfo
                {
                    FaultCode = ReadRaw(TestTokens.Faultcode).ToString(CultureInfo.InvariantCulture),
                    FaultCounts = ReadRaw(TestTokens.Faultcounts).ToString(CultureInfo.InvariantCulture),
                    FaultActive = ReadRaw(TestTokens.FaultActive).ToString(CultureInfo.InvariantCulture)
                });
            }

            return faults;
        }

        public bool IsSimulatorConnection()
        {
            return ECMServices.Connections.Get(ConnectionId).ConnectionType == ConnectionType.Simulator;
        }

        public string GetCurrentToolVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// A parameter the ECM's metadata does not have cannot be read.
        /// </summary>
        public bool IsReadBlocked(int parameterId)
        {
            return !ECMServices.MetadataServices.ParameterDefinitions.IsParameterSupported(EcuType, parameterId);
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private static T ToEnum<T>(object rawValue, T unknown)
        {
            int value = Convert.ToInt32(Convert.ToDouble(Convert.ToString(rawValue, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
            return Enum.IsDefined(typeof(T), value) ? (T)Enum.ToObject(typeof(T), value) : unknown;
        }

        private IParameter Read(int parameterId)
        {
            try
            {
                IParameter parameter = dataService.ReadParameter(parameterId);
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

        private int ReadRaw(int parameterId)
        {
            return GetParameterRawValue(parameterId);
        }

        /// <summary>
        /// A check log's results, keyed by their row, each with its value and unit.
        /// </summary>
        private Dictionary<int, CSVFileParametersInfo> ReadLog(int[] parameterIds)
        {
            Dictionary<int, CSVFileParametersInfo> log = new Dictionary<int, CSVFileParametersInfo>();
            for (int row = 0; row < parameterIds.Length; row++)
            {
                string id = parameterIds[row].ToString(CultureInfo.InvariantCulture);
                log.Add(row, new CSVFileParametersInfo
                {
                    ParameterId = parameterIds[row],
                    ParameterValue = GetDisplayValue(id),
                    ParameterUnit = GetParameterDisplayInfo(id).DisplayUnit
                });
            }

            return log;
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

        private void StartMonitoring()
        {
            List<string> tokens = new List<string>(supportedMonitorParameters) { TestTokens.TestStatus };
            foreach (string token in tokens)
            {
                if (IsReadBlocked(ToId(token)))
                {
                    continue;
                }

                IMonitor monitor = monitorManager.GetMonitor(token);
                runningMonitors.Add(monitor);
                monitor.Start(MonitorPollingRate, TestConstants.MonitorUpdateRate);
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

        private void EndTest()
        {
            StopMonitoring();
            CurrentTestState = TestState.Stopped;
            TestStopped?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Keeps a status the ECM reports; one that ends a running test (complete, aborted, not
        /// running) ends it first. Then the status is reported.
        /// </summary>
        private void FollowStatus(TestStatus reported)
        {
            TestStatus = reported;
            if (CurrentTestState == TestState.Running && (reported == TestStatus.Complete || reported == TestStatus.Abort || reported == TestStatus.NotRunning))
            {
                EndTest();
            }

            TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(TestStatus));
        }

        /// <summary>
        /// A monitored value (read again for its display value) or the status, handed to the page's
        /// thread; values that come after the test ended are dropped.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            if (e.ParameterToken == TestTokens.TestStatus)
            {
                TestStatus reported = ToEnum(e.Value, TestStatus.Unknown);
                Post(() =>
                {
                    if (CurrentTestState == TestState.Running)
                    {
                        FollowStatus(reported);
                    }
                });
                return;
            }

            IParameter parameter = Read(ToId(e.ParameterToken));
            Post(() =>
            {
                if (CurrentTestState != TestState.Running)
                {
                    return;
                }

                if (parameter != null)
                {
                    MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(e.ParameterToken, parameter.DisplayValue));
                }
                else
                {
                    ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.ReadOperationFailed));
                }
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
            TestError = error;
            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
        }
    }
}
