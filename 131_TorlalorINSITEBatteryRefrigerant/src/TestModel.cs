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

namespace Torlalor.INSITE.BatteryRefrigerantCompressorOverrideTest
{
    /// <summary>
    /// The test's logic: runs the battery refrigerant compressor override test operation to start
    /// and stop the test and, while it runs, follows the monitored parameters and the status the
    /// ECM reports through the kernel's monitors; a status other than running (a prohibit or abort
    /// reason) ends it. Its events are raised on the thread that loaded it (the page's).
    /// </summary>
    [Guid("7F0D1FDA-D881-4C27-B3F2-5C8DC20D8CAA")]
    [ComVisible(true)]
    [ProgId("Torlalor.BatteryRefrigerantCompressorOverrideTestModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TestModel : ECMTestHelper, ITestModel
    {
        private readonly List<string> supportedMonitorParameters = new List<string>();
        private readonly List<IMonitor> runningMonitors = new List<IMonitor>();
        private IECUDataService dataService;
        private IMonitorManager monitorManager;

        /// <summary>
        /// A window of the thread that loaded the model (the page's): the monitors' values are
        /// handed to that thread through it.
        /// </summary>
        private Control invoker;

        /// <summary>
        /// The number of the test's run: a value handed on in one run is dropped in a later one.
        /// </summary>
        private int run;

        public TestModel()
        {
            this.CurrentTestState = TestState.Initialize;
            this.TestStatus = TestStatusEnum.Unknown;
        }

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler TestStopped;

        public TestStatusEnum TestStatus { get; set; }

        /// <summary>
        /// The test's monitor parameters that the ECM's metadata has: the rows of the monitor grid.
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
        /// Takes the monitor parameters the ECM's metadata has: the rows of the monitor grid.
        /// </summary>
        public void SetMonitorParameters()
        {
            this.supportedMonitorParameters.Clear();
            int ecuType = this.ECMServices.Connections.Get(this.ConnectionId).Systems[0].GetECU(this.ModuleId).ECUType;
            IParameterDefinitions definitions = this.ECMServices.MetadataServices.ParameterDefinitions;
            foreach (string parameter in TestTokens.MonitorParameters)
            {
                if (definitions.IsParameterSupported(ecuType, ToId(parameter)))
                {
                    this.supportedMonitorParameters.Add(parameter);
                }
            }
        }

        /// <summary>
        /// Runs the test operation with the start argument; once the ECM accepts it, the
        /// monitors and the status are followed, and the status it reports at once (running, or a
        /// prohibit reason) is taken. A test that runs already starts nothing.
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
                this.OnErrorOccurredInOperation(RunOperationEventError.StartOperationFailed);
                return this.CurrentTestState;
            }

            this.CurrentTestState = TestState.Running;
            this.run++;
            this.StartMonitoring();
            this.FollowStatus(this.CheckTestStatus());
            return this.CurrentTestState;
        }

        /// <summary>
        /// Runs the test operation with the stop argument; the monitors end and the status
        /// the ECM then reports is taken. A stop the ECM does not take is reported and leaves the
        /// test running.
        /// </summary>
        public TestState StopTest()
        {
            if (this.CurrentTestState != TestState.Running)
            {
                return this.CurrentTestState;
            }

            if (!this.RunOperation(OperationInputArgument.Stop))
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

        /// <summary>
        /// The parameter's display name and unit from the metadata, and its value as the ECM
        /// gives it ("-" when it cannot be read: the failure is reported).
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            IMetadataServices metadata = this.ECMServices.MetadataServices;
            int ecuType = this.ECMServices.Connections.Get(this.ConnectionId).Systems[0].GetECU(this.ModuleId).ECUType;
            IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, ToId(parameterId));
            string value;
            if (!this.TryReadDisplayValue(parameterId, out value))
            {
                value = TestConstants.NotAvailable;
                this.OnErrorOccurred(TestError.FailedToReadParameterData);
            }

            return new ParameterDisplayInfo
            {
                ValueText = value,
                DisplayName = metadata.GetParameterDisplayNameInEnglish(ToId(parameterId), ecuType),
                Unit = definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId)
            };
        }

        /// <summary>
        /// Reads the status the ECM reports, keeps it and reports it; Unknown when it cannot be
        /// read (the failure is reported) or is none of the test's.
        /// </summary>
        public TestStatusEnum CheckTestStatus()
        {
            int value;
            if (!this.TryReadValue(TestTokens.TestStatus, out value))
            {
                this.TestStatus = TestStatusEnum.Unknown;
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

        private static TestStatusEnum ToTestStatus(int value)
        {
            return Enum.IsDefined(typeof(TestStatusEnum), value) ? (TestStatusEnum)value : TestStatusEnum.Unknown;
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

        private bool TryReadDisplayValue(string token, out string value)
        {
            value = null;
            try
            {
                IParameter parameter = this.dataService.ReadParameter(ToId(token));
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
        /// Runs the test operation with its test state argument; true when the ECM accepted it.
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

        /// <summary>
        /// Starts the monitors of the supported monitor parameters and of the status.
        /// </summary>
        private void StartMonitoring()
        {
            List<string> tokens = new List<string>(this.supportedMonitorParameters) { TestTokens.TestStatus };
            foreach (string token in tokens)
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
        /// A status the ECM reports while the test runs: one other than running (a prohibit or abort
        /// reason, not running) ends the test. A status that could not be told leaves the test running.
        /// </summary>
        private void FollowStatus(TestStatusEnum reported)
        {
            if (this.CurrentTestState == TestState.Running && reported != TestStatusEnum.Running && reported != TestStatusEnum.Unknown)
            {
                this.StopMonitoring();
                this.CurrentTestState = TestState.Stopped;
                this.TestStopped?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A monitored value (read again for its display value) or the status, handed to the page's
        /// thread; values that come after the test's run ended are dropped.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            if (e.ParameterToken == TestTokens.TestStatus)
            {
                TestStatusEnum reported = ToTestStatus(ToInt(e.Value));
                this.Post(() =>
                {
                    if (this.CurrentTestState == TestState.Running)
                    {
                        this.TestStatus = reported;
                        this.OnTestStatusUpdated();
                        this.FollowStatus(reported);
                    }
                });
                return;
            }

            string value;
            bool read = this.TryReadDisplayValue(e.ParameterToken, out value);
            this.Post(() =>
            {
                if (this.CurrentTestState != TestState.Running)
                {
                    return;
                }

                if (read)
                {
                    this.MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(e.ParameterToken, value));
                }
                else
                {
                    this.OnErrorOccurredInOperation(RunOperationEventError.ReadOperationFailed);
                }
            });
        }

        private void Post(Action action)
        {
            Control target = this.invoker;
            int posted = this.run;
            if (target != null && target.IsHandleCreated && !target.IsDisposed)
            {
                target.BeginInvoke((MethodInvoker)delegate
                {
                    if (posted == this.run)
                    {
                        action();
                    }
                });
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
