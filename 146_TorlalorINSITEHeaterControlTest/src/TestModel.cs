using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.HeaterControlTest
{
    /// <summary>
    /// The test's logic: runs the heater control test operation with the modes asked for the
    /// heater and the cabin heater (On or Off) to start and stop the test and, while it runs,
    /// follows the monitored parameters and the status the ECM reports through the kernel's
    /// monitors; a status other than active (a prohibiting or aborting condition) ends it. Its
    /// events are raised on the thread that loaded it (the page's).
    /// </summary>
    [Guid("5C0E7A3B-8F14-4D6A-9C52-1E6B2A9D4F71")]
    [ComVisible(true)]
    [ProgId("Torlalor.HeaterControlTestModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TestModel : ECMTestHelper, ITestModel
    {
        private readonly List<string> supportedMonitorParameters = new List<string>();
        private readonly List<IMonitor> runningMonitors = new List<IMonitor>();
        private IECUDataService dataService;
        private IMonitorManager monitorManager;
        private TestMode heaterMode = TestMode.NoTestSelected;
        private TestMode cabinHeaterMode = TestMode.NoTestSelected;

        /// <summary>
        /// A window of the thread that loaded the model (the page's): the monitors' values are
        /// handed to that thread through it.
        /// </summary>
        private Control invoker;

        public TestModel()
        {
            this.CurrentTestState = TestState.Initialize;
            this.TestStatus = TestStatus.INACTIVE;
        }

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler TestStopped;

        public TestStatus TestStatus { get; set; }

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
        /// Takes the monitor parameters the ECM's metadata has; an ECM whose metadata has no status
        /// of the test runs an application the test is not for (InvalidAppState), else the status
        /// the ECM reports is read and reported.
        /// </summary>
        public void CheckPrecondition()
        {
            this.supportedMonitorParameters.Clear();
            IParameterDefinitions definitions = this.ECMServices.MetadataServices.ParameterDefinitions;
            int ecuType = this.EcuType();
            this.supportedMonitorParameters.AddRange(TestTokens.MonitorParameters.Where(parameter => definitions.IsParameterSupported(ecuType, ToId(parameter))));
            this.CurrentTestState = definitions.IsParameterSupported(ecuType, ToId(TestTokens.TestStatus)) ? TestState.Precondition : TestState.InvalidAppState;
            if (this.CurrentTestState == TestState.Precondition)
            {
                this.CheckTestStatus();
            }
        }

        /// <summary>
        /// The helper's connection to the ECM is open.
        /// </summary>
        public bool CheckConnection()
        {
            IConnection connection = this.ECMServices == null ? null : this.ECMServices.Connections.Get(this.ConnectionId);
            return this.dataService != null && connection != null && connection.IsConnected;
        }

        /// <summary>
        /// Runs the test operation with the start argument and the modes asked for the heater and
        /// the cabin heater; once the ECM accepts it, the monitors and the status are followed, and
        /// the status it reports at once is taken (a prohibiting one ends the test). A test that
        /// runs already, or an application the test is not for, starts nothing; with no mode asked
        /// nothing is sent (InvalidArgState); without the connection nothing is sent and the start
        /// is reported failed.
        /// </summary>
        public TestState StartTest(List<TestMode> testModes)
        {
            if (this.CurrentTestState == TestState.Running || this.CurrentTestState == TestState.InvalidAppState)
            {
                return this.CurrentTestState;
            }

            if (testModes == null || testModes.Count < 2 || testModes.All(mode => mode == TestMode.NoTestSelected))
            {
                this.CurrentTestState = TestState.InvalidArgState;
                return this.CurrentTestState;
            }

            this.heaterMode = testModes[0];
            this.cabinHeaterMode = testModes[1];
            if (!this.CheckConnection() || !this.RunOperation(OperationInputArgument.Start))
            {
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
        /// Runs the test operation with the stop argument and the modes it was started with; the
        /// monitors end and the status the ECM then reports is taken. A stop the ECM does not take,
        /// or one without the connection, is reported and leaves the test running.
        /// </summary>
        public TestState StopTest()
        {
            if (this.CurrentTestState != TestState.Running)
            {
                return this.CurrentTestState;
            }

            if (!this.CheckConnection() || !this.RunOperation(OperationInputArgument.Stop))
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
        /// The parameter's display name and unit, from the metadata.
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            IMetadataServices metadata = this.ECMServices.MetadataServices;
            int ecuType = this.EcuType();
            IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, ToId(parameterId));
            return new ParameterDisplayInfo
            {
                DisplayName = metadata.GetParameterDisplayNameInEnglish(ToId(parameterId), ecuType),
                Unit = definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId)
            };
        }

        /// <summary>
        /// The token's value as the ECM gives it for display; null when it cannot be read (the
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
            return null;
        }

        /// <summary>
        /// Reads the status the ECM reports, keeps it and reports it; one that cannot be read is
        /// reported as such and the status kept stays.
        /// </summary>
        public TestStatus CheckTestStatus()
        {
            int value;
            if (!this.TryReadValue(TestTokens.TestStatus, out value))
            {
                this.OnErrorOccurred(TestError.FailedToReadTestStatusEnum);
                return this.TestStatus;
            }

            this.TestStatus = (TestStatus)value;
            this.OnTestStatusUpdated();
            return this.TestStatus;
        }

        private int EcuType()
        {
            return this.ECMServices.Connections.Get(this.ConnectionId).Systems[0].GetECU(this.ModuleId).ECUType;
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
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
        /// Runs the test operation with its test state argument and the modes asked for the heater
        /// and the cabin heater; true when the ECM accepted it.
        /// </summary>
        private bool RunOperation(OperationInputArgument argument)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(TestTokens.TestStateToken, (int)argument);
                inputArgs.Add(ToId(TestTokens.HeaterMode), (int)this.heaterMode);
                inputArgs.Add(ToId(TestTokens.CabinHeaterMode), (int)this.cabinHeaterMode);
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
        /// A status the ECM reports while the test runs: one other than active (a prohibiting or
        /// aborting condition, inactive) ends the test.
        /// </summary>
        private void FollowStatus(TestStatus reported)
        {
            if (this.CurrentTestState == TestState.Running && reported != TestStatus.ACTIVE)
            {
                this.StopMonitoring();
                this.CurrentTestState = TestState.Stopped;
                this.TestStopped?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A monitored value (read again for its display value) or the status, handed to the page's
        /// thread; values that come after the test ended are dropped.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            if (e.ParameterToken == TestTokens.TestStatus)
            {
                TestStatus reported = (TestStatus)ToInt(e.Value);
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
