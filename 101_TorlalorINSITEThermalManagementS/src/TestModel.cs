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

namespace Torlalor.INSITE.ThermalManagementSystemManualDeaeration
{
    /// <summary>
    /// The test's logic: runs the deaeration operation with the test state and the speed commands
    /// of pumps 1, 2, 3 and 5 to start and stop the test, follows the pumps' speed feedbacks through
    /// the kernel's monitors from the page's load and, while the test runs, the status the ECM
    /// reports; a status other than running ends it. Its events are raised on the thread that
    /// loaded it (the page's).
    /// </summary>
    [Guid("54BBCF91-857D-46FA-90C0-3745E99812FA")]
    [ComVisible(true)]
    [ProgId("Torlalor.ThermalManagementSystemManualDeaerationTestModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TestModel : ECMTestHelper, ITestModel
    {
        /// <summary>
        /// How often the monitors poll the ECM (ms).
        /// </summary>
        private const int MonitorPollingRate = 1000;

        private static readonly string[] FeedbackTokens = { TestTokens.Pump1SpeedFeedback, TestTokens.Pump2SpeedFeedback, TestTokens.Pump3SpeedFeedback, TestTokens.Pump5SpeedFeedback };

        private readonly List<string> supportedMonitorParameters = new List<string>();
        private readonly List<IMonitor> feedbackMonitors = new List<IMonitor>();
        private IECUDataService dataService;
        private IMonitorManager monitorManager;
        private IMonitor statusMonitor;

        /// <summary>
        /// The speed commands of pumps 1, 2, 3 and 5 the test is started (and stopped) with.
        /// </summary>
        private int[] speedCommands = new int[4];

        /// <summary>
        /// A window of the thread that loaded the model (the page's): the monitors' values are
        /// handed to that thread through it.
        /// </summary>
        private Control invoker;

        public TestModel()
        {
            this.CurrentTestState = TestState.Idle;
        }

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler TestStopped;

        /// <summary>
        /// The pumps' speed feedbacks that the ECM's metadata has: the rows of the monitor grid.
        /// </summary>
        public List<string> SupportedMonitorParametersList
        {
            get { return this.supportedMonitorParameters; }
        }

        public TestState CurrentTestState { get; set; }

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
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        /// <summary>
        /// A running test is stopped and the monitors end.
        /// </summary>
        protected override void UnLoad()
        {
            this.StopTest();
            this.StopMonitor(this.statusMonitor);
            this.feedbackMonitors.ForEach(this.StopMonitor);
            this.feedbackMonitors.Clear();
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
        /// Takes the speed feedbacks the ECM's metadata has and follows them.
        /// </summary>
        public void SetMonitorParameters()
        {
            this.supportedMonitorParameters.Clear();
            int ecuType = this.ECMServices.Connections.Get(this.ConnectionId).Systems[0].GetECU(this.ModuleId).ECUType;
            foreach (string token in FeedbackTokens)
            {
                if (this.ECMServices.MetadataServices.ParameterDefinitions.IsParameterSupported(ecuType, ToId(token)))
                {
                    this.supportedMonitorParameters.Add(token);
                    IMonitor monitor = this.monitorManager.GetMonitor(token);
                    this.feedbackMonitors.Add(monitor);
                    monitor.Start(MonitorPollingRate, TestConstants.MonitorUpdateRate);
                }
            }
        }

        /// <summary>
        /// Runs the operation with the start argument and the speed commands; once the ECM accepts
        /// it the status it reports is taken: running is followed, any other (a condition that
        /// prohibits the test) ends it. A running test is not started again.
        /// </summary>
        public TestState StartTest()
        {
            if (this.CurrentTestState == TestState.Running)
            {
                return this.CurrentTestState;
            }

            if (!this.RunOperation(OperationInputArgument.Start))
            {
                this.CurrentTestState = TestState.OperationFailed;
                this.ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.StartOperationFailed));
                return this.CurrentTestState;
            }

            this.CurrentTestState = this.CheckTestStatus() == TestStatusEnum.Running ? TestState.Running : TestState.Stopped;
            if (this.CurrentTestState == TestState.Running)
            {
                this.statusMonitor = this.monitorManager.GetMonitor(TestTokens.TestStatus);
                this.statusMonitor.Start(MonitorPollingRate, TestConstants.MonitorUpdateRate);
            }

            return this.CurrentTestState;
        }

        /// <summary>
        /// Runs the operation with the stop argument (and the commands it was started with). A
        /// stop the ECM does not take is reported and leaves the test running.
        /// </summary>
        public TestState StopTest()
        {
            if (this.CurrentTestState != TestState.Running)
            {
                return this.CurrentTestState;
            }

            if (!this.RunOperation(OperationInputArgument.Stop))
            {
                this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.StopOperationFailed));
                return this.CurrentTestState;
            }

            this.EndTest();
            return this.CurrentTestState;
        }

        public void StartExecution()
        {
            this.StartTest();
        }

        public void StopExecution()
        {
            this.StopTest();
        }

        public TestState GetTestState()
        {
            return this.CurrentTestState == TestState.Running ? TestState.Running : TestState.Idle;
        }

        /// <summary>
        /// Keeps the speed commands (whole numbers, checked by the presenter).
        /// </summary>
        public void SetSelectedInputs(string pump1, string pump2, string pump3, string pump5)
        {
            this.speedCommands = Array.ConvertAll(new[] { pump1, pump2, pump3, pump5 }, command => int.Parse(command, NumberStyles.Integer, CultureInfo.CurrentCulture));
        }

        /// <summary>
        /// The parameter's display name and unit from the ECM's metadata; empty when the metadata
        /// does not have it (the failure is reported).
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            try
            {
                IMetadataServices metadata = this.ECMServices.MetadataServices;
                int ecuType = this.ECMServices.Connections.Get(this.ConnectionId).Systems[0].GetECU(this.ModuleId).ECUType;
                IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, ToId(parameterId));
                if (definition != null)
                {
                    return new ParameterDisplayInfo(metadata.GetParameterDisplayNameInEnglish(ToId(parameterId), ecuType), metadata.GetUnitShortNameInEnglish(definition.UnitId));
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }

            this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.FailedToReadParameterData));
            return new ParameterDisplayInfo(string.Empty, string.Empty);
        }

        /// <summary>
        /// Reads the status the ECM reports; Unknown when it cannot be read (the failure is
        /// reported) or is none of the test's.
        /// </summary>
        public TestStatusEnum CheckTestStatus()
        {
            try
            {
                IParameter parameter = this.dataService.ReadParameter(ToId(TestTokens.TestStatus));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return ToStatus(ToInt(parameter.RawValue));
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }

            this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.FailedToReadTestStatusEnum));
            return TestStatusEnum.Unknown;
        }

        /// <summary>
        /// An operation's failure is reported as the test's error.
        /// </summary>
        public void HandleRunOperationError(RunOperationEventError error)
        {
            TestError reported = error == RunOperationEventError.StartOperationFailed ? TestError.StartOperationFailed : TestError.FailedToReadParameterData;
            this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(reported));
        }

        /// <summary>
        /// The status monitored while the test runs: reported, and one other than running ends the
        /// test. Other values need nothing of the model.
        /// </summary>
        public void UpdateMonitorValue(string parameterId, string value)
        {
            if (parameterId != TestTokens.TestStatus || this.CurrentTestState != TestState.Running)
            {
                return;
            }

            TestStatusEnum status = ToStatus(int.Parse(value, CultureInfo.InvariantCulture));
            this.TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(status));
            if (status != TestStatusEnum.Running)
            {
                this.EndTest();
                this.TestStopped?.Invoke(this, EventArgs.Empty);
            }
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private static int ToInt(object rawValue)
        {
            return Convert.ToInt32(Convert.ToDouble(Convert.ToString(rawValue, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
        }

        private static TestStatusEnum ToStatus(int value)
        {
            return Enum.IsDefined(typeof(TestStatusEnum), value) ? (TestStatusEnum)value : TestStatusEnum.Unknown;
        }

        /// <summary>
        /// Runs the test's operation with the test state and the speed commands; true when the ECM
        /// accepted it.
        /// </summary>
        private bool RunOperation(OperationInputArgument argument)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(TestTokens.TestStateToken, (int)argument);
                inputArgs.Add(TestTokens.Pump1SpeedCommand, this.speedCommands[0]);
                inputArgs.Add(TestTokens.Pump2SpeedCommand, this.speedCommands[1]);
                inputArgs.Add(TestTokens.Pump3SpeedCommand, this.speedCommands[2]);
                inputArgs.Add(TestTokens.Pump5SpeedCommand, this.speedCommands[3]);
                IGroup outParams;
                return this.dataService.ExecuteOperation(TestConstants.OperationID, inputArgs, out outParams) == TestConstants.OperationSuccess;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return false;
            }
        }

        private void EndTest()
        {
            this.StopMonitor(this.statusMonitor);
            this.statusMonitor = null;
            this.CurrentTestState = TestState.Stopped;
        }

        private void StopMonitor(IMonitor monitor)
        {
            try
            {
                monitor?.Stop();
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        /// <summary>
        /// A monitored value, handed to the page's thread as the value's text.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            string value = ToInt(e.Value).ToString(CultureInfo.InvariantCulture);
            Control target = this.invoker;
            if (target != null && target.IsHandleCreated && !target.IsDisposed)
            {
                target.BeginInvoke((MethodInvoker)delegate { this.MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(e.ParameterToken, value)); });
            }
        }
    }
}
