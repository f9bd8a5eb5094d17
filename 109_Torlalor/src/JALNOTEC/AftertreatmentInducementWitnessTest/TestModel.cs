using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.AftertreatmentInducementWitnessTest;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;

namespace Torlalor.JALNOTEC.AftertreatmentInducementWitnessTest
{
    /// <summary>
    /// The logic of the aftertreatment inducement witness test: it keeps the inputs chosen (test
    /// mode, test time, inducement type and severity), starts and stops the test on the ECM with
    /// them, and while it runs follows the inducement response the ECM reports and the monitored
    /// parameters; a status other than a response ends it, as does the test timer reaching zero.
    /// Its events are raised on the thread that loaded it (the page's).
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("ABC260BA-E0F1-4F42-A78E-0A9C8BBDE11E")]
    [ProgId("Torlalor.AftertreatmentInducementWitnessTestModel.1")]
    public class TestModel : ECMTestHelper, ITestModel
    {
        /// <summary>
        /// How often (ms) the monitors read the ECM; the code's MonitorUpdateRate (0) hands on
        /// every value read.
        /// </summary>
        private const int MonitorPollingRate = 1000;

        /// <summary>
        /// Shown for a value that cannot be read.
        /// </summary>
        private const string NotAvailable = "-";

        /// <summary>
        /// The tool option the operation takes; the code names no value: the service tool's (1).
        /// </summary>
        private const int ToolOption = 1;

        /// <summary>
        /// The test's monitor parameters, in the rows of the monitor grid: the test timer and the
        /// inducement (channel element) and severity the ECM witnesses.
        /// </summary>
        private static readonly string[] MonitorParameters = { TestTokens.TestTimer, TestTokens.WitnessTestChannelElementToken, TestTokens.WitnessTestSeverityToken };

        private readonly List<string> supportedMonitorParameters = new List<string>();
        private readonly List<IMonitor> runningMonitors = new List<IMonitor>();
        private IECUDataService dataService;
        private IMonitorManager monitorManager;
        private Control invoker;

        // The inputs chosen: -1 none
        private int testMode = -1;
        private int testTime = -1;
        private int inducementType = -1;
        private int inducementSeverity = -1;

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
        /// The monitor parameters that the ECM's metadata has (after CheckPrecondition).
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
        /// Takes the monitor parameters the ECM's metadata has; an ECM whose metadata has no status
        /// of the test runs an application the test is not for (InvalidAppState), else the test
        /// may be set up (Precondition).
        /// </summary>
        public TestState CheckPrecondition()
        {
            supportedMonitorParameters.Clear();
            IParameterDefinitions definitions = ECMServices.MetadataServices.ParameterDefinitions;
            int ecuType = EcuType();
            supportedMonitorParameters.AddRange(MonitorParameters.Where(token => definitions.IsParameterSupported(ecuType, ToId(token))));
            CurrentTestState = definitions.IsParameterSupported(ecuType, ToId(TestTokens.TestStatus)) ? TestState.Precondition : TestState.InvalidAppState;
            return CurrentTestState;
        }

        /// <summary>
        /// Runs the test operation with the start argument and the inputs chosen. A test mode not
        /// chosen, or a manual test without its inducement type and severity, or no test time,
        /// starts nothing (InvalidArg). Once the ECM takes it, the monitors and the status are
        /// followed and the response it reports at once is taken. A start the ECM does not take
        /// is reported and leaves the test OperationFailed. A running test is not started again.
        /// </summary>
        public TestState StartTest()
        {
            if (CurrentTestState == TestState.Running || CurrentTestState == TestState.InvalidAppState)
            {
                return CurrentTestState;
            }

            bool manual = testMode == (int)TestModes.Manual;
            if (testMode < 0 || testTime <= 0 || (manual && (inducementType < 0 || inducementSeverity < 0)))
            {
                CurrentTestState = TestState.InvalidArg;
                return CurrentTestState;
            }

            int answer = RunOperation(OperationInputArgument.Start, manual);
            if (answer == TestConstants.InvalidApplicationState || answer == TestConstants.InvalidArg)
            {
                CurrentTestState = answer == TestConstants.InvalidArg ? TestState.InvalidArg : TestState.InvalidAppState;
                return CurrentTestState;
            }

            if (answer != TestConstants.OperationSuccess)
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

            if (RunOperation(OperationInputArgument.Stop, testMode == (int)TestModes.Manual) != TestConstants.OperationSuccess)
            {
                OnErrorOccurred(TestError.StopOperationFailed);
                return CurrentTestState;
            }

            EndTest();
            CheckTestStatus();
            return CurrentTestState;
        }

        /// <summary>
        /// The parameter's display name and unit from the metadata, and its value as the page
        /// shows it ("-" when it cannot be read: the failure is reported).
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            IMetadataServices metadata = ECMServices.MetadataServices;
            int ecuType = EcuType();
            IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, ToId(parameterId));
            return new ParameterDisplayInfo
            {
                ValueText = GetDisplayValue(parameterId),
                DisplayName = metadata.GetParameterDisplayNameInEnglish(ToId(parameterId), ecuType),
                Unit = definition == null || parameterId == TestTokens.TestTimer ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId)
            };
        }

        /// <summary>
        /// The value as the ECM gives it for display; the test timer as hh:mm:ss. "-" when it
        /// cannot be read (the failure is reported).
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            string value;
            if (TryReadDisplayValue(tokenId, out value))
            {
                return value;
            }

            OnErrorOccurred(TestError.FailedToReadParameterData);
            return NotAvailable;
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

            OnStatus(Enum.IsDefined(typeof(TestStatus), value) ? (TestStatus)value : TestStatus.Unknown);
            return TestStatus;
        }

        /// <summary>
        /// The test mode by its number as text (0 manual, 1 full); anything else is none.
        /// </summary>
        public void SetTestMode(string cmbTestMode)
        {
            int mode;
            testMode = int.TryParse(cmbTestMode, NumberStyles.Integer, CultureInfo.InvariantCulture, out mode) && Enum.IsDefined(typeof(TestModes), mode) ? mode : -1;
        }

        /// <summary>
        /// The test time: the time of day of the picker's value, in seconds.
        /// </summary>
        public void SetTestTime(DateTime dtpTestTime)
        {
            testTime = (int)dtpTestTime.TimeOfDay.TotalSeconds;
        }

        /// <summary>
        /// The inducement type by its display text in the metadata's enumeration; none for a text
        /// it does not have.
        /// </summary>
        public void SetInducementType(string cmbInducementType)
        {
            IEnumeration types = GetEnumeration(TestConstants.InducementTypeEnumID);
            inducementType = types == null ? -1 : types.GetRawValue(cmbInducementType);
        }

        public void SetInducementSeverity(int cmbInducementSeverity)
        {
            inducementSeverity = cmbInducementSeverity;
        }

        /// <summary>
        /// The inducements the metadata names, by inducement type: its display text and the
        /// severities (raw values) it may be witnessed at.
        /// </summary>
        public Dictionary<int, Dictionary<string, List<int>>> ReadParameterLogArray()
        {
            var log = new Dictionary<int, Dictionary<string, List<int>>>();
            IEnumeration types = GetEnumeration(TestConstants.InducementTypeEnumID);
            IEnumeration severities = GetEnumeration(TestConstants.InducementSeverityEnumID);
            if (types == null || severities == null)
            {
                OnErrorOccurred(TestError.FailedToReadParameterData);
                return log;
            }

            for (int index = 0; index < types.RawValues.Count; index++)
            {
                log[types.RawValues[index]] = new Dictionary<string, List<int>> { { types.DisplayValues[index], new List<int>(severities.RawValues) } };
            }
            return log;
        }

        /// <summary>
        /// The display text of a severity in the metadata's enumeration; "-" when it has none.
        /// </summary>
        public string SeverityValues(int severityEnumValue)
        {
            IEnumeration severities = GetEnumeration(TestConstants.InducementSeverityEnumID);
            string text = severities == null ? null : severities.GetDisplayValueForEnum(severityEnumValue);
            return string.IsNullOrEmpty(text) ? NotAvailable : text;
        }

        /// <summary>
        /// The longest test time the ECM allows (s); -1 when it cannot be read (reported).
        /// </summary>
        public int ReadMaxTestTime()
        {
            int value;
            if (TryReadValue(TestTokens.TestMaxDuration, out value))
            {
                return value;
            }

            OnErrorOccurred(TestError.FailedToReadParameterData);
            return -1;
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private static bool IsResponse(TestStatus status)
        {
            return status >= TestStatus.MostSevereResponse && status <= TestStatus.CriticalResponse;
        }

        private int EcuType()
        {
            return ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
        }

        private IEnumeration GetEnumeration(int enumerationId)
        {
            try
            {
                return ECMServices.MetadataServices.Enumerations.GetEnumeration(enumerationId, ConnectionId, ModuleId);
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return null;
            }
        }

        private bool TryReadValue(string token, out int value)
        {
            value = 0;
            IParameter parameter = ReadParameter(token);
            return parameter != null && int.TryParse(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// The value as the page shows it: the test timer's seconds as hh:mm:ss (the form its end,
        /// TimeLimitReached, is told by), any other as the ECM gives it for display.
        /// </summary>
        private bool TryReadDisplayValue(string token, out string value)
        {
            int seconds;
            if (token == TestTokens.TestTimer)
            {
                bool read = TryReadValue(token, out seconds);
                value = read ? TimeSpan.FromSeconds(Math.Max(seconds, 0)).ToString(@"hh\:mm\:ss", CultureInfo.InvariantCulture) : null;
                return read;
            }

            IParameter parameter = ReadParameter(token);
            value = parameter == null ? null : parameter.DisplayValue;
            return parameter != null;
        }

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
        /// Runs the test operation with the test state and the inputs (a full test's inducement
        /// type and severity are 0: the ECM goes through them itself): the ECM's answer, -1 when
        /// it could not be asked.
        /// </summary>
        private int RunOperation(OperationInputArgument argument, bool manual)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(TestTokens.TestStateToken, (int)argument);
                inputArgs.Add(TestTokens.TestModeToken, testMode);
                inputArgs.Add(TestTokens.TestTimeToken, testTime);
                inputArgs.Add(TestTokens.InducementTypeToken, manual ? inducementType : 0);
                inputArgs.Add(TestTokens.InducementSeverityToken, manual ? inducementSeverity : 0);
                inputArgs.Add(TestTokens.WitnessTestToolOptionToken, ToolOption);
                IGroup outParams;
                return dataService.ExecuteOperation(TestConstants.OperationID, inputArgs, out outParams);
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return -1;
            }
        }

        private void StartMonitoring()
        {
            foreach (string token in new List<string>(supportedMonitorParameters) { TestTokens.TestStatus })
            {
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

        private void OnStatus(TestStatus status)
        {
            TestStatus = status;
            TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(status));
        }

        /// <summary>
        /// A status of the running test other than an inducement response (inactive, ECM faults,
        /// timer expired, no engine speed) means the ECM no longer runs it: the test ends. A status
        /// that could not be told leaves it running.
        /// </summary>
        private void FollowStatus(TestStatus status)
        {
            if (CurrentTestState == TestState.Running && !IsResponse(status) && status != TestStatus.Unknown)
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
        /// A new value while the test runs, handed to the page's thread and read there again: the
        /// status is followed, a monitored value goes to the grid, and the timer at zero ends the
        /// test (the status the ECM then reports is taken). A value that cannot be read is reported and the test goes on. Values that come
        /// after the test ended are dropped.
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

                int status;
                string value;
                if (token == TestTokens.TestStatus && TryReadValue(token, out status))
                {
                    OnStatus(Enum.IsDefined(typeof(TestStatus), status) ? (TestStatus)status : TestStatus.Unknown);
                    FollowStatus(TestStatus);
                }
                else if (token != TestTokens.TestStatus && TryReadDisplayValue(token, out value))
                {
                    MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(token, value));
                    if (token == TestTokens.TestTimer && value == TestConstants.TimeLimitReached)
                    {
                        EndTest();
                        CheckTestStatus();
                    }
                }
                else
                {
                    OnErrorOccurredInOperation(RunOperationEventError.ReadOperationFailed);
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
            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
        }

        private void OnErrorOccurredInOperation(RunOperationEventError error)
        {
            ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(error));
        }
    }

    /// <summary>
    /// The test modes, in the order of the page's choice and as the ECM takes them.
    /// </summary>
    internal enum TestModes
    {
        Manual = 0,
        Full
    }
}
