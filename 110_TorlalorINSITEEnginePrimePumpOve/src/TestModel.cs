using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.EnginePrimePumpOverrideTest
{
    /// <summary>
    /// The test's logic: checks the precondition (the ECM's application enables the test and lets
    /// the user select it, and the status it reports), runs the override operation to start and
    /// stop the priming pump and, while it runs, follows the monitored parameters and the status
    /// through the kernel's monitors. Its events are raised on the thread that loaded it (the page's).
    /// </summary>
    [Guid("9014DE14-530E-4FD7-8ADA-B9C5D6D2571E")]
    [ComVisible(true)]
    [ProgId("Torlalor.EnginePrimePumpOverrideTestModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TestModel : ECMTestHelper, ITestModel
    {
        /// <summary>
        /// The monitored parameters, in the rows of the monitor grid; the status is the last.
        /// </summary>
        private static readonly string[] MonitorParameters =
        {
            TestTokens.FuelRegulatorIntakePressure,
            TestTokens.PrimingPumpCurrFeedbackCapability,
            TestTokens.PrimingPumpCurrent,
            TestTokens.PrimingPumpDutyCycle,
            TestTokens.PrimingPumpState,
            TestTokens.TestTimeRemaining,
            TestTokens.PrimingPumpCommandedState,
            TestTokens.PrimingPumpTestLowBatteryVolThreshold,
            TestTokens.TestStatus
        };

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
            this.CurrentTestState = TestState.Initialize;
            this.TestStatus = TestStatus.Unknown;
        }

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler TestStopped;

        /// <summary>
        /// The test's monitor parameters that the ECM's metadata has.
        /// </summary>
        public List<string> SupportedMonitorParametersList
        {
            get { return this.supportedMonitorParameters; }
        }

        public TestStatus TestStatus { get; set; }

        public TestState CurrentTestState { get; set; }

        private int EcuType
        {
            get { return this.ECMServices.Connections.Get(this.ConnectionId).Systems[0].GetECU(this.ModuleId).ECUType; }
        }

        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                this.invoker = new Control();
                this.invoker.CreateControl();
                this.dataService = (IECUDataService)this.GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
                this.monitorManager = (IMonitorManager)this.GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
                this.monitorManager.DataChanged += this.OnMonitorDataChanged;
                foreach (string parameter in MonitorParameters)
                {
                    if (this.ECMServices.MetadataServices.ParameterDefinitions.IsParameterSupported(this.EcuType, ToId(parameter)))
                    {
                        this.supportedMonitorParameters.Add(parameter);
                    }
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        protected override void UnLoad()
        {
            this.StopMonitoring();
            if (this.monitorManager != null)
            {
                this.monitorManager.DataChanged -= this.OnMonitorDataChanged;
            }

            if (this.invoker != null)
            {
                this.invoker.Dispose();
            }

            base.UnLoad();
        }

        /// <summary>
        /// The ECM's application must enable the test and let the user select it (else it is not
        /// valid for the test); then the status it reports is read and reported. A token that
        /// cannot be read is reported and fails the check.
        /// </summary>
        public TestState CheckPrecondition()
        {
            int enable;
            int userSelective;
            if (!this.TryReadValue(TestTokens.TestEnable, out enable) || !this.TryReadValue(TestTokens.TestUserSelective, out userSelective))
            {
                this.OnErrorOccurred(TestError.FailedToReadParameterData);
                this.CurrentTestState = TestState.OperationFailed;
                return this.CurrentTestState;
            }

            if (enable != TestConstants.TestIsEnabled || userSelective != TestConstants.TestIsEnabled)
            {
                this.CurrentTestState = TestState.InvalidAppState;
                return this.CurrentTestState;
            }

            this.CurrentTestState = this.CheckTestStatus() == TestStatus.Unknown ? TestState.OperationFailed : TestState.Precondition;
            return this.CurrentTestState;
        }

        /// <summary>
        /// Runs the override operation with the start argument and the pump requested on; once the
        /// ECM accepts it, the monitors and the status are followed, and the status it reports at
        /// once is taken. The ECM's result codes for an application or an argument it does not
        /// take give their states.
        /// </summary>
        public TestState StartTest()
        {
            switch (this.RunOperation(OperationInputArgument.Start, RequestedStateArgument.On))
            {
                case TestConstants.OperationSuccess:
                    break;
                case TestConstants.InvalidApplicationState:
                    this.CurrentTestState = TestState.InvalidAppState;
                    return this.CurrentTestState;
                case TestConstants.InvalidArg:
                    this.CurrentTestState = TestState.InvalidArg;
                    return this.CurrentTestState;
                default:
                    this.CurrentTestState = TestState.OperationFailed;
                    this.OnErrorOccurredInOperation(RunOperationEventError.StartOperationFailed);
                    return this.CurrentTestState;
            }

            this.CurrentTestState = TestState.Running;
            this.StartMonitoring();
            this.FollowStatus(this.CheckTestStatus());
            return this.CurrentTestState;
        }

        /// <summary>
        /// Runs the override operation with the stop argument and the pump requested off; the
        /// monitors end and the status the ECM then reports is taken. A stop the ECM does not take
        /// is reported and leaves the test running.
        /// </summary>
        public TestState StopTest()
        {
            if (this.CurrentTestState != TestState.Running)
            {
                return this.CurrentTestState;
            }

            if (this.RunOperation(OperationInputArgument.Stop, RequestedStateArgument.Off) != TestConstants.OperationSuccess)
            {
                this.OnErrorOccurred(TestError.StopOperationFailed);
                return this.CurrentTestState;
            }

            this.StopMonitoring();
            this.CurrentTestState = TestState.Stopped;
            this.CheckTestStatus();
            this.TestStopped?.Invoke(this, EventArgs.Empty);
            return this.CurrentTestState;
        }

        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            IMetadataServices metadata = this.ECMServices.MetadataServices;
            IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(this.EcuType, ToId(parameterId));
            return new ParameterDisplayInfo(metadata.GetParameterDisplayNameInEnglish(ToId(parameterId), this.EcuType),
                definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId));
        }

        /// <summary>
        /// The parameter's value as the ECM gives it, for display; "-" when it cannot be read (the
        /// failure is reported).
        /// </summary>
        public string GetParameterValue(int parameterId)
        {
            string value;
            if (this.TryReadDisplayValue(parameterId, out value))
            {
                return value;
            }

            this.OnErrorOccurred(TestError.FailedToReadParameterData);
            return "-";
        }

        /// <summary>
        /// Reads the status the ECM reports, keeps it and reports it; Unknown when it cannot be
        /// read (the failure is reported) or is none of the test's.
        /// </summary>
        public TestStatus CheckTestStatus()
        {
            int value;
            if (!this.TryReadValue(TestTokens.TestStatus, out value))
            {
                this.TestStatus = TestStatus.Unknown;
                this.OnErrorOccurred(TestError.FailedToReadTestStatusEnum);
                return this.TestStatus;
            }

            this.TestStatus = ToTestStatus(value);
            this.OnTestStatusUpdated();
            return this.TestStatus;
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private static TestStatus ToTestStatus(int value)
        {
            return Enum.IsDefined(typeof(TestStatus), value) ? (TestStatus)value : TestStatus.Unknown;
        }

        private static int ToInt(object rawValue)
        {
            return Convert.ToInt32(Convert.ToDouble(Convert.ToString(rawValue, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
        }

        private bool TryReadValue(string token, out int value)
        {
            value = 0;
            try
            {
                IParameter parameter = this.dataService.ReadParameter(ToId(token));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    value = ToInt(parameter.RawValue);
                    return true;
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }

            return false;
        }

        private bool TryReadDisplayValue(int parameterId, out string value)
        {
            value = null;
            try
            {
                IParameter parameter = this.dataService.ReadParameter(parameterId);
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
        /// Runs the override operation with the test state and the pump's requested state; gives
        /// the ECM's result code, or -1 when the operation did not reach it.
        /// </summary>
        private int RunOperation(OperationInputArgument argument, RequestedStateArgument requestedState)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(TestTokens.TestStateToken, (int)argument);
                inputArgs.Add(TestTokens.EnginePrimingPumpStateRequested, (int)requestedState);
                IGroup outParams;
                return this.dataService.ExecuteOperation(TestConstants.OperationID, inputArgs, out outParams);
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return -1;
            }
        }

        /// <summary>
        /// Starts the monitors of the supported monitor parameters (the status among them).
        /// </summary>
        private void StartMonitoring()
        {
            foreach (string token in this.supportedMonitorParameters)
            {
                IMonitor monitor = this.monitorManager.GetMonitor(token);
                this.runningMonitors.Add(monitor);
                monitor.Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
            }
        }

        private void StopMonitoring()
        {
            foreach (IMonitor monitor in this.runningMonitors)
            {
                try
                {
                    monitor.Stop();
                }
                catch (Exception ex)
                {
                    this.HandleException(ex);
                }
            }

            this.runningMonitors.Clear();
        }

        /// <summary>
        /// A status the ECM reports while the test runs: one other than active (inactive when its
        /// time is up, an active fault, engine speed detected, battery voltage low) means the ECM
        /// ended the override. A status that could not be told leaves the test running.
        /// </summary>
        private void FollowStatus(TestStatus reported)
        {
            if (this.CurrentTestState == TestState.Running && reported != TestStatus.Active && reported != TestStatus.Unknown)
            {
                this.StopMonitoring();
                this.CurrentTestState = TestState.Stopped;
                this.TestStopped?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A monitored value (read again for its display value), handed to the page's thread; the
        /// status also goes to the status while the test runs. A read that fails while the test
        /// runs is reported.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            string value;
            bool read = this.TryReadDisplayValue(ToId(e.ParameterToken), out value);
            TestStatus reported = e.ParameterToken == TestTokens.TestStatus && e.Value != null ? ToTestStatus(ToInt(e.Value)) : TestStatus.Unknown;
            this.Post(() =>
            {
                if (read)
                {
                    this.MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(e.ParameterToken, value));
                }
                else if (this.CurrentTestState == TestState.Running)
                {
                    this.OnErrorOccurredInOperation(RunOperationEventError.ReadOperationFailed);
                }

                if (e.ParameterToken == TestTokens.TestStatus && this.CurrentTestState == TestState.Running && reported != TestStatus.Unknown)
                {
                    this.TestStatus = reported;
                    this.OnTestStatusUpdated();
                    this.FollowStatus(reported);
                }
            });
        }

        private void Post(Action action)
        {
            Control target = this.invoker;
            if (target != null && target.IsHandleCreated && !target.IsDisposed)
            {
                target.BeginInvoke((MethodInvoker)delegate { action(); });
            }
        }

        private void OnTestStatusUpdated()
        {
            this.TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(this.TestStatus));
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
