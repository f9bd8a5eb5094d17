using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.AftSCRSystemCleaningTest
{
    /// <summary>
    /// The test's logic: reads whether the ECM supports the test and its Test Status Enum, runs
    /// the cleaning operation to start or stop it, and while it runs reads the monitors and the
    /// status continually through the kernel's monitors (whose thread raises the events of those
    /// reads).
    /// </summary>
    [Guid("50ABFC73-0276-4043-866F-B01787337D4D")]
    [ComVisible(true)]
    [ProgId("Torlalor.AftSCRSystemCleaning2Model.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TestModel : ECMTestHelper, ITestModel
    {
        private readonly object stateLock = new object();
        private readonly List<string> monitorParameters = new List<string> { TestTokens.EngineSpeed, TestTokens.AftertreatmentSCRIntakeTemperature, TestTokens.TargetAftertreatmentSCRIntakeTemperature };
        private readonly List<IMonitor> runningMonitors = new List<IMonitor>();
        private IECUDataService dataService;
        private IMonitorManager monitorManager;

        public TestModel()
        {
            this.CurrentTestState = TestState.Initialize;
            this.TestStatus = TestStatus.Unknown;
        }

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler TestStopped;

        /// <summary>
        /// Engine speed, SCR intake temperature and its target: the rows of the monitor grid.
        /// </summary>
        public List<string> SupportedMonitorParametersList
        {
            get { return this.monitorParameters; }
        }

        public TestStatus TestStatus { get; set; }

        public TestState CurrentTestState { get; set; }

        /// <summary>
        /// Whether the test runs on the ECM: started, and its continual reads working or not.
        /// </summary>
        private bool IsRunning
        {
            get
            {
                return this.CurrentTestState == TestState.Running || this.CurrentTestState == TestState.operationsucces || this.CurrentTestState == TestState.InvlaidResponseCode;
            }
        }

        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                this.dataService = (IECUDataService)this.GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
                this.monitorManager = (IMonitorManager)this.GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
                this.monitorManager.DataChanged += this.OnMonitorDataChanged;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        protected override void UnLoad()
        {
            try
            {
                this.AbortSilmulatorThread();
                if (this.monitorManager != null)
                {
                    this.monitorManager.DataChanged -= this.OnMonitorDataChanged;
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }

            base.UnLoad();
        }

        /// <summary>
        /// Whether the ECM has the test enabled; false when it cannot be read.
        /// </summary>
        public bool IsTestSupported()
        {
            try
            {
                IParameter enable = this.dataService.ReadParameter(ToId(TestTokens.TestEnable));
                return enable.LastReadStatus == ECMServicesErrorCodes.NoError && Convert.ToInt32(enable.RawValue, CultureInfo.InvariantCulture) == TestConstants.TestIsEnabled;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Reads the status the ECM reports before the test starts (the conditions that keep it
        /// from running) and reports it.
        /// </summary>
        public void CheckPrecondition()
        {
            this.CurrentTestState = TestState.Precondition;
            this.TestStatus = this.ReadTestStatus();
            this.OnTestStatusUpdated();
        }

        /// <summary>
        /// Runs the operation with the start argument; once the ECM accepts it, monitors the
        /// parameters and the status.
        /// </summary>
        public void StartTest()
        {
            if (!this.RunOperation(OperationInputArgument.Start))
            {
                this.CurrentTestState = TestState.OperationFailed;
                this.OnErrorOccurredInOperation(RunOperationEventError.StartOperationFailed);
                return;
            }

            this.CurrentTestState = TestState.Running;
            foreach (string token in this.monitorParameters)
            {
                this.StartMonitor(token);
            }

            this.StartMonitor(TestTokens.TestStatus);
        }

        /// <summary>
        /// Ends the continual reads, runs the operation with the stop argument and reports the
        /// status the ECM then gives.
        /// </summary>
        public void StopTest()
        {
            lock (this.stateLock)
            {
                this.CurrentTestState = TestState.Stopped;
            }

            this.AbortSilmulatorThread();
            this.RunOperation(OperationInputArgument.Stop);
            this.TestStatus = this.ReadTestStatus();
            this.OnTestStopped();
        }

        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            IMetadataServices metadata = this.ECMServices.MetadataServices;
            int ecuType = this.ECMServices.Connections.Get(this.ConnectionId).Systems[0].GetECU(this.ModuleId).ECUType;
            IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, ToId(parameterId));
            return new ParameterDisplayInfo(metadata.GetParameterDisplayNameInEnglish(ToId(parameterId), ecuType),
                definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId));
        }

        public bool IsSimulatorConnection()
        {
            IConnection connection = this.ECMServices.Connections.Get(this.ConnectionId);
            return connection != null && connection.ConnectionType == ConnectionType.Simulator;
        }

        /// <summary>
        /// Ends the continual reads of the running test without running the stop operation (the
        /// page closes). Name kept as declared.
        /// </summary>
        public void AbortSilmulatorThread()
        {
            IMonitor[] monitors;
            lock (this.stateLock)
            {
                monitors = this.runningMonitors.ToArray();
                this.runningMonitors.Clear();
            }

            foreach (IMonitor monitor in monitors)
            {
                monitor.Stop();
            }
        }

        /// <summary>
        /// The token's value as the ECM gives it, for display; "-" when it cannot be read (the
        /// failure is reported).
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            string value;
            if (this.TryReadDisplayValue(tokenId, out value))
            {
                return value;
            }

            this.OnErrorOccurred(TestError.FailedToReadParameterData);
            return "-";
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private bool TryReadDisplayValue(string tokenId, out string value)
        {
            value = null;
            try
            {
                IParameter parameter = this.dataService.ReadParameter(ToId(tokenId));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    value = parameter.DisplayValue;
                    return true;
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }

            return false;
        }

        /// <summary>
        /// The Test Status Enum from the ECM; Unknown when it cannot be read (the failure is
        /// reported).
        /// </summary>
        private TestStatus ReadTestStatus()
        {
            try
            {
                IParameter status = this.dataService.ReadParameter(ToId(TestTokens.TestStatus));
                if (status.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return ToTestStatus(status.RawValue);
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }

            this.OnErrorOccurred(TestError.FailedToReadTestStatusEnum);
            return TestStatus.Unknown;
        }

        private static TestStatus ToTestStatus(object rawValue)
        {
            TestStatus status = (TestStatus)Convert.ToInt32(Convert.ToString(rawValue, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            return Enum.IsDefined(typeof(TestStatus), status) ? status : TestStatus.Unknown;
        }

        /// <summary>
        /// Runs the test's operation with its test state argument; true when the ECM accepted it.
        /// </summary>
        private bool RunOperation(OperationInputArgument argument)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(TestTokens.TestStateToken, (int)argument);
                IGroup outParams;
                return this.dataService.ExecuteOperation(TestConstants.OperationID, inputArgs, out outParams) == TestConstants.OperationSuccess;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return false;
            }
        }

        private void StartMonitor(string token)
        {
            IMonitor monitor = this.monitorManager.GetMonitor(token);
            lock (this.stateLock)
            {
                this.runningMonitors.Add(monitor);
            }

            monitor.Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
        }

        /// <summary>
        /// A status other than Active ends the test: the ECM completed or aborted it. A value that
        /// cannot be read leaves the test running and is reported. Values that come after the test
        /// ended are dropped.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            if (e.ParameterToken == TestTokens.TestStatus)
            {
                bool ended;
                lock (this.stateLock)
                {
                    if (!this.IsRunning)
                    {
                        return;
                    }

                    this.TestStatus = ToTestStatus(e.Value);
                    ended = this.TestStatus != TestStatus.Active;
                    if (ended)
                    {
                        this.CurrentTestState = TestState.Stopped;
                    }
                }

                this.OnTestStatusUpdated();
                if (ended)
                {
                    this.AbortSilmulatorThread();
                    this.OnTestStopped();
                }

                return;
            }

            string value;
            bool read = this.TryReadDisplayValue(e.ParameterToken, out value);
            lock (this.stateLock)
            {
                if (!this.IsRunning)
                {
                    return;
                }

                this.CurrentTestState = read ? TestState.operationsucces : TestState.InvlaidResponseCode;
            }

            if (read)
            {
                this.MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(e.ParameterToken, value));
            }
            else
            {
                this.OnErrorOccurredInOperation(RunOperationEventError.ReadOperationFailed);
            }
        }

        private void OnTestStatusUpdated()
        {
            this.TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(this.TestStatus));
        }

        private void OnTestStopped()
        {
            this.TestStopped?.Invoke(this, EventArgs.Empty);
        }

        private void OnErrorOccurred(TestError error)
        {
            this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
        }

        private void OnErrorOccurredInOperation(RunOperationEventError error)
        {
            this.ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(error));
        }
    }
}
