using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using Torlalor.CNL.Events;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.K2.Automation.Common;
using Torlalor.K2.Unified;
using Torlalor.K2.Utilities.DataStructures;
using Torlalor.SI.Error;

namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    /// <summary>
    /// The model of the exhaust throttle actuator test (its other half, TestModel.cs, reads the
    /// results of its K2 operations). The ECM must enable the test (its enable and user-selective
    /// tokens); a start puts the ECM in the J1939 protocol mode, runs the precondition operations
    /// (the service port unlock and the precondition check: a result other than 0 is the status
    /// that keeps the test from running) and then the test's operation with the start argument,
    /// which the ECM answers with the test in its precondition state. While the test runs the ECM's
    /// status and the throttle positions are followed; a status other than active ends the test.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("3F0C6D1E-9B2A-4E57-8C41-136E7A0C1D01")]
    [ProgId("Torlalor.ExhaustThrottleActuatorTestModel.1")]
    public partial class TestModel : ECMTestHelper, ITestModel
    {
        // The output items the K2 operations give, by the names (their types') they come under
        private const string INITIALIZE_STATE_SUCCESS = "EcmGetSensorSupplyVoltageDcResultSuccess";
        private const string PRECONDITION_STATE_SUCCESS = "EcmGetPreconditionTestStatusResultSuccess";
        private const string PROTO_OPERATION_MODE_SUCCESS = nameof(source);
        private const string SERVICE_PORT_UNLOCK_OPERATION = "ServicePortUnlockR4155";
        private const string START_OPERATION_SUCCESS = "AtsStartR5855OutputSuccess";
        private const string MAIN_STATE_SUCCESS = "ExhaustThrottleSpeedFeedback";
        private const string TEST_STATE_SUCCESS = "AtsGetStatusR5856OutputSuccess";

        /// <summary>
        /// The ECM's test status while it checks the test's preconditions, the answer to a start
        /// it takes (TestStatusEnum has no name for it).
        /// </summary>
        private const int TEST_PRECONDIITON_STATE = 2;

        private const string SUCCESS_OPERATION_RESULT_PRECONDITION = "0";

        private const string FAIL_OPERATION_RESULT = "65533";

        /// <summary>
        /// The ECM's service port unlock and precondition check (sample-only ids of the part's
        /// range: the part names none).
        /// </summary>
        private const int ServicePortUnlockOperation = 0x01360012;
        private const int PreconditionTestStatusOperation = 0x01360013;

        /// <summary>
        /// The test's K2 operations by stage, each the ECM's operation and the item its success
        /// gives; the main stage is the test's own operation.
        /// </summary>
        private static readonly Dictionary<OperationPrefix, OperationKey[]> Operations = new Dictionary<OperationPrefix, OperationKey[]>
        {
            { OperationPrefix.Precondition, new[]
                {
                    new OperationKey(ServicePortUnlockOperation, typeof(CnlServicePortUnlockR4155ResultSuccess)),
                    new OperationKey(PreconditionTestStatusOperation, typeof(CnlEcmGetPreconditionTestStatusResultSuccess))
                }
            },
            { OperationPrefix.Main, new[] { new OperationKey(TestConstants.OperationID, typeof(CnlAtsStartR5855OutputSuccess)) } }
        };

        private readonly object stateLock = new object();

        private readonly List<IMonitor> runningMonitors = new List<IMonitor>();

        private IECUDataService dataService;

        private IMonitorManager monitorManager;

        private IInsite insite;

        /// <summary>
        /// The result of the last K2 operation, as the result checks of TestModel.cs give it.
        /// </summary>
        private string operationResult;

        /// <summary>
        /// The error of the last K2 operation; null when it succeeded.
        /// </summary>
        private IError operationError;

        public TestModel()
        {
            CurrentTestState = TestState.Initialize;
            TestStatus = TestStatusEnum.Unknown;
        }

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler TestStopped;

        public TestStatusEnum TestStatus { get; set; }

        public TestState CurrentTestState { get; set; }

        public List<string> SupportedMonitorParametersList { get; } = new List<string>();

        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                dataService = (IECUDataService)GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
                monitorManager = (IMonitorManager)GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
                insite = new InsiteKernel(dataService);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        protected override void UnLoad()
        {
            StopMonitors();
            base.UnLoad();
        }

        /// <summary>
        /// The test can run when the ECM enables it and lets the user select it; else it is in an
        /// invalid application state.
        /// </summary>
        public void Load()
        {
            lock (stateLock)
            {
                CurrentTestState = IsTestEnabled() ? TestState.Initialize : TestState.InvalidAppState;
            }
        }

        /// <summary>
        /// The grid's parameters: the exhaust air throttle's position and its commanded position.
        /// </summary>
        public void SetMonitorParameters()
        {
            SupportedMonitorParametersList.Clear();
            SupportedMonitorParametersList.Add(TestTokens.ExhaustAirThrottlePosition);
            SupportedMonitorParametersList.Add(TestTokens.ExhaustAirThrottlePositionCommanded);
        }

        /// <summary>
        /// The parameter's name and unit from the metadata of the helper's ECU and its value read
        /// from the ECM (empty when it cannot be read, which is reported).
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            int id = int.Parse(parameterId, CultureInfo.InvariantCulture);
            var info = new ParameterDisplayInfo { DisplayName = parameterId, Unit = string.Empty, ValueText = string.Empty };
            try
            {
                int ecuType = ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
                IParameterDefinition definition = ECMServices.MetadataServices.ParameterDefinitions.GetParameterDefinition(ecuType, id);
                if (definition != null)
                {
                    info.DisplayName = ECMServices.MetadataServices.GetParameterDisplayNameInEnglish(id, ecuType);
                    info.Unit = ECMServices.MetadataServices.GetUnitShortNameInEnglish(definition.UnitId);
                }
                IParameter parameter = dataService.ReadParameter(id);
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    info.ValueText = parameter.DisplayValue;
                    return info;
                }
                OnErrorOccurred(TestError.FailedToReadParameterData, parameter.LastReadStatus.ToString());
            }
            catch (Exception ex)
            {
                HandleException(ex);
                OnErrorOccurred(TestError.FailedToReadParameterData, ex.Message);
            }
            return info;
        }

        /// <summary>
        /// The test status the ECM reports; Unknown when it cannot be read (reported).
        /// </summary>
        public TestStatusEnum CheckTestStatus()
        {
            try
            {
                IParameter status = dataService.ReadParameter(int.Parse(TestTokens.ETATestStatus, CultureInfo.InvariantCulture));
                if (status.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    TestStatus = checkTestStatus(Convert.ToInt32(status.RawValue, CultureInfo.InvariantCulture));
                    return TestStatus;
                }
                OnErrorOccurred(TestError.FailedToReadTestStatusEnum, status.LastReadStatus.ToString());
            }
            catch (Exception ex)
            {
                HandleException(ex);
                OnErrorOccurred(TestError.FailedToReadTestStatusEnum, ex.Message);
            }
            TestStatus = TestStatusEnum.Unknown;
            return TestStatus;
        }

        /// <summary>
        /// Starts the test: a test the ECM does not enable is not started (an invalid application
        /// state), nor one that runs already. The ECM is put in the protocol mode, then the
        /// precondition operations run: a status that keeps the test from running is reported and
        /// the test stays where it was; then the test's operation starts it. An operation that
        /// fails is reported; the protocol mode is left whenever the test does not start.
        /// </summary>
        public TestState StartTest()
        {
            lock (stateLock)
            {
                if (CurrentTestState == TestState.Running)
                {
                    return CurrentTestState;
                }
                if (!IsTestEnabled())
                {
                    CurrentTestState = TestState.InvalidAppState;
                    return CurrentTestState;
                }

                CurrentTestState = TestState.Precondition;
                new ProtoOperation(insite, OperationInputArgument.Start);
                if (!RunStage(OperationPrefix.Precondition, checkPreconditionOperationResult))
                {
                    return EndStart();
                }
                if (operationResult != SUCCESS_OPERATION_RESULT_PRECONDITION)
                {
                    // The precondition check's result is the status that keeps the test from running.
                    CurrentTestState = TestState.Initialize;
                    OnTestStatusUpdated(checkTestStatus(int.Parse(operationResult, CultureInfo.InvariantCulture)));
                    return EndStart();
                }

                if (!RunStage(OperationPrefix.Main, checkMainOperationResult, new OperationParameter(TestTokens.TestStateToken, (int)OperationInputArgument.Start)))
                {
                    return EndStart();
                }
                if (operationResult != SUCCESS_OPERATION_RESULT_PRECONDITION)
                {
                    CurrentTestState = TestState.InvalidAppState;
                    OnErrorOccurredInOperation(new OperationError(TestConstants.InvalidApplicationState,
                        "The ECM did not take the test into its precondition state."));
                    return EndStart();
                }

                CurrentTestState = TestState.Running;
                OnTestStatusUpdated(CheckTestStatus());
                StartMonitor(TestTokens.ETATestStatus);
                foreach (string parameter in SupportedMonitorParametersList)
                {
                    StartMonitor(parameter);
                }
                return CurrentTestState;
            }
        }

        /// <summary>
        /// Stops a running test on the ECM (the test's operation with the stop argument) and leaves
        /// the protocol mode; a test that does not run is left as it is. A stop the ECM does not
        /// take is reported and the test goes on running.
        /// </summary>
        public TestState StopTest()
        {
            lock (stateLock)
            {
                if (CurrentTestState != TestState.Running)
                {
                    return CurrentTestState;
                }
                if (!RunStage(OperationPrefix.Main, checkMainOperationResult, new OperationParameter(TestTokens.TestStateToken, (int)OperationInputArgument.Stop)))
                {
                    OnErrorOccurred(TestError.StopOperationFailed, operationError.Message);
                    return CurrentTestState;
                }
                EndTest(TestState.Stopped);
                OnTestStatusUpdated(CheckTestStatus());
                return CurrentTestState;
            }
        }

        /// <summary>
        /// Runs the stage's operations in their order with the parameters; false at the first that
        /// fails (its error reported, the test's state the one its answer means) or whose result
        /// is not the success.
        /// </summary>
        private bool RunStage(OperationPrefix stage, Func<Dictionary<string, object>, bool> checkResult, params OperationParameter[] parameters)
        {
            foreach (OperationKey operation in Operations[stage])
            {
                operationResult = null;
                operationError = null;
                new OperationBase(insite, operation, checkResult, handleOperationError, parameters);
                if (operationError != null)
                {
                    if (CurrentTestState != TestState.Running)
                    {
                        CurrentTestState = ToTestState(operationError.Code);
                        OnErrorOccurredInOperation(operationError);
                    }
                    return false;
                }
                if (operationResult != SUCCESS_OPERATION_RESULT_PRECONDITION)
                {
                    return true;
                }
            }
            return true;
        }

        private bool handleOperationError(Dictionary<string, object> error)
        {
            operationError = error.Values.OfType<IError>().First();
            return false;
        }

        private static TestState ToTestState(int result)
        {
            switch (result)
            {
                case TestConstants.InvalidArg:
                    return TestState.InvalidArg;
                case TestConstants.InvalidApplicationState:
                    return TestState.InvalidAppState;
                default:
                    return TestState.OperationFailed;
            }
        }

        /// <summary>
        /// A start that did not start the test leaves the protocol mode.
        /// </summary>
        private TestState EndStart()
        {
            new ProtoOperation(insite, OperationInputArgument.Stop);
            return CurrentTestState;
        }

        /// <summary>
        /// The test has ended: the monitors stop, the ECM leaves the protocol mode.
        /// </summary>
        private void EndTest(TestState state)
        {
            StopMonitors();
            new ProtoOperation(insite, OperationInputArgument.Stop);
            CurrentTestState = state;
            TestStopped?.Invoke(this, EventArgs.Empty);
        }

        private bool IsTestEnabled()
        {
            return ReadsOne(TestTokens.TestEnable) && ReadsOne(TestTokens.TestUserSelective);
        }

        /// <summary>
        /// Whether the token reads 1; a token that cannot be read is reported.
        /// </summary>
        private bool ReadsOne(string token)
        {
            try
            {
                IParameter parameter = dataService.ReadParameter(int.Parse(token, CultureInfo.InvariantCulture));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return Convert.ToInt32(parameter.RawValue, CultureInfo.InvariantCulture) == 1;
                }
                OnErrorOccurred(TestError.FailedToReadParameterData, parameter.LastReadStatus.ToString());
            }
            catch (Exception ex)
            {
                HandleException(ex);
                OnErrorOccurred(TestError.FailedToReadParameterData, ex.Message);
            }
            return false;
        }

        private void StartMonitor(string token)
        {
            IMonitor monitor = monitorManager.GetMonitor(token);
            monitor.DataChanged += OnMonitorDataChanged;
            runningMonitors.Add(monitor);
            monitor.Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
        }

        private void StopMonitors()
        {
            foreach (IMonitor monitor in runningMonitors)
            {
                monitor.Stop();
                monitor.DataChanged -= OnMonitorDataChanged;
            }
            runningMonitors.Clear();
        }

        /// <summary>
        /// While the test runs: a throttle position goes to the grid; the ECM's status is shown,
        /// and one other than active (or its precondition state, which has no name) ends the test.
        /// A status that cannot be read is reported and the test goes on. Values that come after
        /// the test ended are dropped.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            lock (stateLock)
            {
                if (CurrentTestState != TestState.Running)
                {
                    return;
                }
                if (e.ParameterToken != TestTokens.ETATestStatus)
                {
                    MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(e.ParameterToken, Convert.ToString(e.Value, CultureInfo.InvariantCulture)));
                    return;
                }

                int status;
                if (!int.TryParse(Convert.ToString(e.Value, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out status))
                {
                    ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.ReadOperationFailed, null, Convert.ToString(e.Value, CultureInfo.InvariantCulture)));
                    return;
                }
                TestStatus = checkTestStatus(status);
                OnTestStatusUpdated(TestStatus);
                if (TestStatus != TestStatusEnum.ACTIVE && TestStatus != TestStatusEnum.Unknown)
                {
                    EndTest(TestState.Stopped);
                }
            }
        }

        private void OnTestStatusUpdated(TestStatusEnum status)
        {
            TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(status));
        }

        private void OnErrorOccurred(TestError error, string text)
        {
            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error, null, text));
        }

        private void OnErrorOccurredInOperation(IError error)
        {
            ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.StartOperationFailed, error, error.Message));
        }
    }
}
