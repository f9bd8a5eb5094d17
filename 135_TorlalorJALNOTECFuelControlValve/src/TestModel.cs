using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;

namespace Torlalor.JALNOTEC.FuelControlValveTest
{
    /// <summary>
    /// The test's logic: runs the fuel control valve test operation to start and stop the test,
    /// reads the status the ECM reports and Battery Conservation, and follows the monitored
    /// parameters through the kernel's monitors while the page is open, and the status while the
    /// test runs. Its events are raised on the thread that loaded it (the page's).
    /// </summary>
    [Guid("D5ADB1A7-E1C8-462E-BE05-F7411E35698E")]
    [ComVisible(true)]
    [ProgId("Torlalor.FuelControlValveTestModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TestModel : ECMTestHelper, ITestModel
    {
        private readonly List<string> supportedMonitorParameters = new List<string>();
        private readonly List<IMonitor> runningMonitors = new List<IMonitor>();
        private IMonitor statusMonitor;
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
            this.TestStatus = TestStatusEnum.Unknown;
        }

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler TestStopped;

        /// <summary>
        /// The test's monitor parameters that the ECM's metadata has: the rows of the monitor grid.
        /// </summary>
        public List<string> SupportedMonitorParametersList
        {
            get { return this.supportedMonitorParameters; }
        }

        public TestStatusEnum TestStatus { get; set; }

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
        /// Runs the test operation with the start argument and takes the status the ECM then
        /// reports. A start while the test runs sends nothing (InvalidAppState); a start the ECM
        /// does not take is reported (OperationFailed).
        /// </summary>
        public TestState StartTest()
        {
            if (this.CurrentTestState == TestState.Running)
            {
                return TestState.InvalidAppState;
            }

            if (!this.RunOperation(OperationInputArgument.Start))
            {
                this.CurrentTestState = TestState.OperationFailed;
                this.OnErrorOccurredInOperation(RunOperationEventError.StartOperationFailed);
                return this.CurrentTestState;
            }

            this.CurrentTestState = TestState.Running;
            this.statusMonitor = this.monitorManager.GetMonitor(TestTokens.TestStatus);
            this.statusMonitor.Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
            this.FollowStatus(this.CheckTestStatus());
            return this.CurrentTestState;
        }

        /// <summary>
        /// Runs the test operation with the stop argument and takes the status the ECM then
        /// reports. A stop the ECM does not take is reported and leaves the test running.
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

            this.EndTest();
            this.CheckTestStatus();
            return this.CurrentTestState;
        }

        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            IMetadataServices metadata = this.ECMServices.MetadataServices;
            int ecuType = this.EcuType;
            IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, ToId(parameterId));
            return new ParameterDisplayInfo(metadata.GetParameterDisplayNameInEnglish(ToId(parameterId), ecuType),
                definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId));
        }

        /// <summary>
        /// Reads the status the ECM reports, keeps it and reports it; a number none of the named
        /// statuses has is kept as it is. Unknown when it cannot be read (the failure is reported).
        /// </summary>
        public TestStatusEnum CheckTestStatus()
        {
            IParameter parameter = this.Read(TestTokens.TestStatus);
            if (parameter == null)
            {
                this.TestStatus = TestStatusEnum.Unknown;
                this.OnErrorOccurred(TestError.FailedToReadTestStatusEnum);
                return this.TestStatus;
            }

            this.TestStatus = (TestStatusEnum)ToInt(parameter.RawValue);
            this.OnTestStatusUpdated();
            return this.TestStatus;
        }

        /// <summary>
        /// Keeps the test's monitor parameters that the ECM's metadata has.
        /// </summary>
        public void SetMonitorParameters()
        {
            this.supportedMonitorParameters.Clear();
            int ecuType = this.EcuType;
            foreach (string parameter in TestTokens.MonitorParameters)
            {
                if (this.ECMServices.MetadataServices.ParameterDefinitions.IsParameterSupported(ecuType, ToId(parameter)))
                {
                    this.supportedMonitorParameters.Add(parameter);
                }
            }
        }

        /// <summary>
        /// Starts the monitors of the supported monitor parameters; they run until the model
        /// unloads.
        /// </summary>
        public void AddParametersToMonitorManager()
        {
            this.StopMonitoring();
            foreach (string token in this.supportedMonitorParameters)
            {
                IMonitor monitor = this.monitorManager.GetMonitor(token);
                this.runningMonitors.Add(monitor);
                monitor.Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
            }
        }

        /// <summary>
        /// The status as the metadata shows it (its enumeration's text); null when it cannot be
        /// read (the failure is reported).
        /// </summary>
        public string GetStatusParameterDisplayValue()
        {
            IParameter parameter = this.Read(TestTokens.TestStatus);
            if (parameter == null)
            {
                this.OnErrorOccurred(TestError.FailedToReadTestStatusEnum);
                return null;
            }

            return parameter.DisplayValue;
        }

        /// <summary>
        /// Whether the ECM's Battery Conservation is enabled; false when it cannot be read (the
        /// failure is reported).
        /// </summary>
        public bool IsBatteryConservationEnabled()
        {
            IParameter parameter = this.Read(TestTokens.BatteryConservation);
            if (parameter == null)
            {
                this.OnErrorOccurred(TestError.FailedToReadParameterData);
                return false;
            }

            return ToInt(parameter.RawValue) == TestConstants.BatteryConservationEnabled;
        }

        private int EcuType
        {
            get { return this.ECMServices.Connections.Get(this.ConnectionId).Systems[0].GetECU(this.ModuleId).ECUType; }
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private static int ToInt(object rawValue)
        {
            return Convert.ToInt32(Convert.ToDouble(Convert.ToString(rawValue, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
        }

        private void StopMonitoring()
        {
            if (this.statusMonitor != null)
            {
                this.runningMonitors.Add(this.statusMonitor);
                this.statusMonitor = null;
            }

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
        /// The parameter as the ECM gives it; null when it cannot be read.
        /// </summary>
        private IParameter Read(string token)
        {
            try
            {
                IParameter parameter = this.dataService.ReadParameter(ToId(token));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return parameter;
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }

            return null;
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
        /// A status the ECM reports while the test runs: one other than active (a result, engine
        /// speed detected, fault conditions, inactive or one the test does not name) means the ECM
        /// ended the test.
        /// </summary>
        private void FollowStatus(TestStatusEnum reported)
        {
            if (this.CurrentTestState == TestState.Running && reported != TestStatusEnum.Active)
            {
                this.EndTest();
            }
        }

        /// <summary>
        /// The test no longer runs: the status is no longer followed.
        /// </summary>
        private void EndTest()
        {
            if (this.statusMonitor != null)
            {
                this.statusMonitor.Stop();
                this.statusMonitor = null;
            }

            this.CurrentTestState = TestState.Stopped;
            this.TestStopped?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A monitored value (read again for its display value) or the status, handed to the page's
        /// thread; the status is taken while the test runs, when it changes.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            if (e.ParameterToken == TestTokens.TestStatus)
            {
                TestStatusEnum reported = (TestStatusEnum)ToInt(e.Value);
                this.Post(() =>
                {
                    if (this.CurrentTestState == TestState.Running && reported != this.TestStatus)
                    {
                        this.TestStatus = reported;
                        this.OnTestStatusUpdated();
                        this.FollowStatus(reported);
                    }
                });
                return;
            }

            IParameter parameter = this.Read(e.ParameterToken);
            this.Post(() =>
            {
                if (parameter != null)
                {
                    this.MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(e.ParameterToken, parameter.DisplayValue));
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
