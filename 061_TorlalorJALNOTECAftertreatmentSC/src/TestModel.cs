using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;

namespace Torlalor.JALNOTEC.AftertreatmentSCRAirSupplyValveClickTestRightBank
{
    /// <summary>
    /// The logic of the aftertreatment SCR air supply valve click test (right bank): it runs the
    /// click test operation on the ECM with the click time the user chose, follows the test status
    /// the ECM reports (initiated, priming, dosing, purging, or why it did not run) and the
    /// monitor parameters while the test runs, and ends the test when the ECM does.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("6E3AF579-EC74-4233-A690-604CB78DE3B1")]
    [ProgId("Torlalor.AftertreatmentSCRAirSupplyValveClickTestRightBankModel.1")]
    public class TestModel : ECMTestHelper, ITestModel
    {
        #region Fields

        private readonly object stateLock = new object();
        private readonly List<string> supportedMonitorParameters = new List<string>();
        private IDataService dataService;
        private IMonitorManager monitorManager;
        private IECMServices ecmServices;
        private TestState currentTestState = TestState.Initialize;
        private TestStatus testStatus = TestStatus.Unknown;

        // The click time, in seconds: the ECM's until the user picks one
        private int clickTime;

        #endregion

        public TestModel()
        {
        }

        #region Events

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler TestStopped;

        #endregion

        #region Properties

        public List<string> SupportedMonitorParametersList
        {
            get { return supportedMonitorParameters; }
        }

        public TestStatus TestStatus
        {
            get { return testStatus; }
            set { testStatus = value; }
        }

        public TestState CurrentTestState
        {
            get { return currentTestState; }
            set { currentTestState = value; }
        }

        #endregion

        #region Helper overrides

        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                dataService = GetSubSystem(typeof(IDataService), SubSystemIDs.DataService, new Version(1, 1), true) as IDataService;
                monitorManager = GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true) as IMonitorManager;
                ecmServices = GetSubSystem(typeof(IECMServices), SubSystemIDs.ECMServices, new Version(1, 2), true) as IECMServices;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        protected override void UnLoad()
        {
            StopMonitors();
            dataService = null;
            monitorManager = null;
            ecmServices = null;
            base.UnLoad();
        }

        #endregion

        #region ITestModel

        /// <summary>
        /// The parameters the monitor grid shows while the test runs: the click time and the
        /// engine speed.
        /// </summary>
        public void SetMonitorParameters()
        {
            supportedMonitorParameters.Clear();
            supportedMonitorParameters.Add(TestTokens.ClickTime);
            supportedMonitorParameters.Add(TestTokens.EngineSpeed);
        }

        /// <summary>
        /// Reads the ECM's click time (the one the test runs with until the user picks another)
        /// and its test status.
        /// </summary>
        public void Load()
        {
            CurrentTestState = TestState.Initialize;
            try
            {
                clickTime = Convert.ToInt32(ReadParameter(TestTokens.ClickTime).RawValue, CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                RaiseErrorOccurred(TestError.FailedToReadParameterData, ex);
            }
            CheckTestStatus();
        }

        /// <summary>
        /// The click length is the minutes and seconds of the picked time; the hours and the date
        /// are not part of it.
        /// </summary>
        public void SetClickTime(DateTime dtpClicktTime)
        {
            clickTime = dtpClicktTime.Minute * 60 + dtpClicktTime.Second;
        }

        /// <summary>
        /// Runs the click test on the ECM. A click time the ECM does not take is refused
        /// (InvalidArg) and nothing is sent; an ECM that refuses the operation leaves the test in
        /// OperationFailed and is reported through ErrorOccurredInOperation.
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
            }
            if (dataService == null || monitorManager == null)
            {
                CurrentTestState = TestState.InvalidAppState;
                return CurrentTestState;
            }
            if (clickTime < TestConstants.MinimumClickTime || clickTime > TestConstants.MaximumClickTime)
            {
                CurrentTestState = TestState.InvalidArg;
                return CurrentTestState;
            }
            try
            {
                RunOperation(OperationInputArgument.Start);
            }
            catch (Exception ex)
            {
                CurrentTestState = TestState.OperationFailed;
                RaiseErrorOccurredInOperation(RunOperationEventError.StartOperationFailed, ex);
                return CurrentTestState;
            }
            lock (stateLock)
            {
                CurrentTestState = TestState.Running;
            }
            StartMonitors();
            return TestState.Running;
        }

        /// <summary>
        /// Stops the click test on the ECM and reports the status it then gives.
        /// </summary>
        public TestState StopTest()
        {
            lock (stateLock)
            {
                CurrentTestState = TestState.Stopped;
            }
            StopMonitors();
            if (dataService == null)
            {
                CurrentTestState = TestState.InvalidAppState;
                return CurrentTestState;
            }
            try
            {
                RunOperation(OperationInputArgument.Stop);
            }
            catch (Exception ex)
            {
                CurrentTestState = TestState.OperationFailed;
                RaiseErrorOccurred(TestError.StopOperationFailed, ex);
                return CurrentTestState;
            }
            RaiseTestStatusUpdated(CheckTestStatus());
            TestStopped?.Invoke(this, EventArgs.Empty);
            return TestState.Stopped;
        }

        /// <summary>
        /// The parameter's display name and unit, from the metadata of the connected ECU.
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            int id = int.Parse(parameterId, CultureInfo.InvariantCulture);
            int ecuType = GetECUType();
            IParameterDefinition definition = ecmServices.MetadataServices.ParameterDefinitions.GetParameterDefinition(ecuType, id);
            return new ParameterDisplayInfo(ecmServices.MetadataServices.GetParameterDisplayNameInEnglish(id, ecuType),
                definition == null ? string.Empty : ecmServices.MetadataServices.GetUnitShortNameInEnglish(definition.UnitId));
        }

        /// <summary>
        /// The parameter's value as the ECM gives it and the metadata shows it; empty when it
        /// cannot be read (reported through ErrorOccurred).
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            try
            {
                return ReadParameter(tokenId).DisplayValue;
            }
            catch (Exception ex)
            {
                RaiseErrorOccurred(TestError.FailedToReadParameterData, ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads the test status from the ECM; Unknown for a value that is no TestStatus or a
        /// status that cannot be read (reported through ErrorOccurred).
        /// </summary>
        public TestStatus CheckTestStatus()
        {
            try
            {
                TestStatus = ToTestStatus(ReadParameter(TestTokens.TestStatus).RawValue);
            }
            catch (Exception ex)
            {
                TestStatus = TestStatus.Unknown;
                RaiseErrorOccurred(TestError.FailedToReadTestStatusEnum, ex);
            }
            return TestStatus;
        }

        #endregion

        #region Private methods

        private IParameter ReadParameter(string tokenId)
        {
            IParameter parameter = dataService.ReadParameter(int.Parse(tokenId, CultureInfo.InvariantCulture));
            if (parameter.LastReadStatus != ECMServicesErrorCodes.NoError)
            {
                throw new ECMServicesException(parameter.LastReadStatus, "Parameter " + tokenId + " could not be read");
            }
            return parameter;
        }

        private int GetECUType()
        {
            return ecmServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
        }

        /// <summary>
        /// Runs the click test operation: its test state argument starts or stops the test, and
        /// the click time goes with it.
        /// </summary>
        private void RunOperation(OperationInputArgument argument)
        {
            IParameterValueGroup inputArgs = new ParameterValueGroup();
            inputArgs.Add(TestTokens.TestStateToken, (int)argument);
            inputArgs.Add(int.Parse(TestTokens.ClickTime, CultureInfo.InvariantCulture), clickTime);
            IGroup outParams;
            dataService.ExecuteOperation(TestConstants.OperationID, inputArgs, out outParams);
        }

        private static TestStatus ToTestStatus(object rawValue)
        {
            int value = Convert.ToInt32(rawValue, CultureInfo.InvariantCulture);
            return Enum.IsDefined(typeof(TestStatus), value) ? (TestStatus)value : TestStatus.Unknown;
        }

        private void StartMonitors()
        {
            foreach (string token in MonitoredTokens())
            {
                IMonitor monitor = monitorManager.GetMonitor(token);
                monitor.DataChanged += OnMonitorDataChanged;
                monitor.Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
            }
        }

        private void StopMonitors()
        {
            if (monitorManager == null)
            {
                return;
            }
            foreach (string token in MonitoredTokens())
            {
                IMonitor monitor = monitorManager.GetMonitor(token);
                monitor.Stop();
                monitor.DataChanged -= OnMonitorDataChanged;
            }
        }

        private IEnumerable<string> MonitoredTokens()
        {
            yield return TestTokens.TestStatus;
            foreach (string token in supportedMonitorParameters)
            {
                yield return token;
            }
        }

        /// <summary>
        /// A new value while the test runs: a monitor parameter's goes to the grid; the status
        /// is reported, and a status that says the test is not running (it ended, or the ECM did
        /// not run it because the engine runs or a fault is active) ends the test.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            if (e.ParameterToken != TestTokens.TestStatus)
            {
                MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(e.ParameterToken, GetDisplayValue(e.ParameterToken)));
                return;
            }

            // The monitor's value is the kernel's; the status is read as the data service gives it.
            TestStatus status = CheckTestStatus();
            bool ended;
            lock (stateLock)
            {
                if (CurrentTestState != TestState.Running)
                {
                    return;
                }
                ended = status == TestStatus.NotRunning || status == TestStatus.EngineRunning || status == TestStatus.ActiveFault;
                if (ended)
                {
                    CurrentTestState = TestState.Stopped;
                }
            }
            if (ended)
            {
                StopMonitors();
            }
            RaiseTestStatusUpdated(status);
            if (ended)
            {
                TestStopped?.Invoke(this, EventArgs.Empty);
            }
        }

        private void RaiseTestStatusUpdated(TestStatus status)
        {
            TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(status));
        }

        private void RaiseErrorOccurred(TestError error, Exception ex)
        {
            HandleException(ex);
            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error, ex));
        }

        private void RaiseErrorOccurredInOperation(RunOperationEventError error, Exception ex)
        {
            HandleException(ex);
            ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(error, ex));
        }

        #endregion
    }
}
