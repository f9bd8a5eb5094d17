using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.CoolantThermostatActuatorTest
{
    /// <summary>
    /// The test's logic: runs the coolant thermostat actuator test operation to start and stop the
    /// test and, while it runs, follows the monitored parameters and the status the ECM reports
    /// through the kernel's monitors; a status other than active ends it. Its events are raised on
    /// the thread that loaded it (the page's).
    /// </summary>
    [Guid("D48149E7-5A6E-4B7B-B8EC-90E51E052487")]
    [ComVisible(true)]
    [ProgId("Torlalor.CoolantThermostatActuatorTestModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TestModel : ECMTestHelper, ITestModel
    {
        private readonly List<string> supportedMonitorParameters = new List<string>();
        private readonly List<IMonitor> runningMonitors = new List<IMonitor>();
        private IECUDataService dataService;
        private IMonitorManager monitorManager;
        private TestState currentTestState = TestState.Initialize;

        /// <summary>
        /// A window of the thread that loaded the model (the page's): the monitors' values are
        /// handed to that thread through it.
        /// </summary>
        private Control invoker;

        public TestModel()
        {
            this.TestStatus = TestStatus.Unknown;
        }

        public event EventHandler<TestStatusUpdatedEventArgs> CoolantThermostatActuatorTestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler TestStopped;

        public TestStatus TestStatus { get; set; }

        /// <summary>
        /// The test's monitor parameters that the ECM's metadata has: the rows of the monitor
        /// grid, taken when first asked for.
        /// </summary>
        public List<string> SupportedMonitorParametersList
        {
            get
            {
                if (this.supportedMonitorParameters.Count == 0)
                {
                    IParameterDefinitions definitions = this.ECMServices.MetadataServices.ParameterDefinitions;
                    int ecuType = this.EcuType();
                    foreach (string parameter in TestTokens.MonitorParameters)
                    {
                        if (definitions.IsParameterSupported(ecuType, ToId(parameter)))
                        {
                            this.supportedMonitorParameters.Add(parameter);
                        }
                    }
                }

                return this.supportedMonitorParameters;
            }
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

        public TestState GetCurrentTestState()
        {
            return this.currentTestState;
        }

        /// <summary>
        /// Whether the ECM's connection is up.
        /// </summary>
        public bool CheckConnection()
        {
            try
            {
                return this.ECMServices.Connections.Get(this.ConnectionId).IsConnected;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Runs the test operation with the start argument, unless the ECM is not connected; once
        /// the ECM accepts it, the monitors and the status are followed, and the status it reports
        /// at once is taken. A start not taken is reported and leaves the test OperationFailed; a
        /// test that runs already starts nothing.
        /// </summary>
        public TestState StartTest()
        {
            if (this.currentTestState == TestState.Running)
            {
                return this.currentTestState;
            }

            if (!this.CheckConnection() || !this.RunOperation(OperationInputArgument.Start))
            {
                this.currentTestState = TestState.OperationFailed;
                this.OnErrorOccurredInOperation(RunOperationEventError.StartOperationFailed);
                return this.currentTestState;
            }

            this.currentTestState = TestState.Running;
            this.StartMonitoring();
            this.FollowStatus(this.CheckTestStatus());
            return this.currentTestState;
        }

        /// <summary>
        /// Runs the test operation with the stop argument; the monitors end, the status the ECM
        /// then reports is taken and the end reported. A stop the ECM does not take is reported
        /// and leaves the test running.
        /// </summary>
        public TestState StopTest()
        {
            if (this.currentTestState != TestState.Running)
            {
                return this.currentTestState;
            }

            if (!this.RunOperation(OperationInputArgument.Stop))
            {
                this.OnErrorOccurredInOperation(RunOperationEventError.StopOperationFailed);
                return this.currentTestState;
            }

            this.StopMonitoring();
            this.currentTestState = TestState.Stopped;
            this.CheckTestStatus();
            this.TestStopped?.Invoke(this, EventArgs.Empty);
            return this.currentTestState;
        }

        /// <summary>
        /// The parameter's display name and unit from the metadata.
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
        /// The parameter's value as the ECM gives it and the metadata shows it; null when it
        /// cannot be read (reported).
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            IParameter parameter = this.ReadParameter(tokenId);
            if (parameter == null)
            {
                this.OnErrorOccurred(CoolantThermostatActuatorTestError.FailedToReadParameterData);
                return null;
            }

            return parameter.DisplayValue;
        }

        /// <summary>
        /// Whether the ECM's dependencies block reading the parameter; a parameter the data
        /// service cannot tell of counts as blocked.
        /// </summary>
        public bool IsReadBlocked(int parameterId)
        {
            try
            {
                return this.dataService.IsReadBlocked(parameterId);
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return true;
            }
        }

        /// <summary>
        /// The file the test's results are written to when it ends: in the export folder under the
        /// application data folder, named after the time it is asked for.
        /// </summary>
        public string GetExternalFileName()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            foreach (string part in TestConstants.ExportFolder)
            {
                folder = Path.Combine(folder, part);
            }

            return Path.Combine(folder, TestConstants.FilePrefix + DateTime.Now.ToString(TestConstants.FileTimeFormat, CultureInfo.InvariantCulture) + TestConstants.CSVFormat);
        }

        /// <summary>
        /// The version of the tool the test runs in (this library's).
        /// </summary>
        public string GetCurrentToolVersion()
        {
            return typeof(TestModel).Assembly.GetName().Version.ToString();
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
                this.OnErrorOccurred(CoolantThermostatActuatorTestError.FailedToReadTestStatusEnum);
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

        private int EcuType()
        {
            return this.ECMServices.Connections.Get(this.ConnectionId).Systems[0].GetECU(this.ModuleId).ECUType;
        }

        private bool TryReadValue(string token, out int value)
        {
            value = 0;
            IParameter parameter = this.ReadParameter(token);
            return parameter != null && int.TryParse(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// The parameter as the ECM gives it; null when it cannot be read.
        /// </summary>
        private IParameter ReadParameter(string token)
        {
            try
            {
                IParameter parameter = this.dataService.ReadParameter(ToId(token));
                return parameter.LastReadStatus == ECMServicesErrorCodes.NoError ? parameter : null;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return null;
            }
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
            List<string> tokens = new List<string>(this.SupportedMonitorParametersList) { TestTokens.TestStatus };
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
        /// A status the ECM reports while the test runs: one other than active (passed, a
        /// response, overshoot or stability failure, engine speed, faults, low battery, inactive)
        /// ends the test. A status that could not be told leaves the test running.
        /// </summary>
        private void FollowStatus(TestStatus reported)
        {
            if (this.currentTestState == TestState.Running && reported != TestStatus.ACTIVE && reported != TestStatus.Unknown)
            {
                this.StopMonitoring();
                this.currentTestState = TestState.Stopped;
                this.TestStopped?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A monitored value (read again for its display value) or the status, handed to the page's
        /// thread; values that come after the test ended are dropped.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            string token = e.ParameterToken;
            if (token != TestTokens.TestStatus && !this.supportedMonitorParameters.Contains(token))
            {
                return;
            }

            IParameter parameter = this.ReadParameter(token);
            this.Post(() =>
            {
                if (this.currentTestState != TestState.Running)
                {
                    return;
                }

                if (parameter == null)
                {
                    this.OnErrorOccurred(CoolantThermostatActuatorTestError.FailedToReadParameterData);
                }
                else if (token == TestTokens.TestStatus)
                {
                    int value;
                    this.TestStatus = int.TryParse(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture), out value) ? ToTestStatus(value) : TestStatus.Unknown;
                    this.OnTestStatusUpdated();
                    this.FollowStatus(this.TestStatus);
                }
                else
                {
                    this.MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(token, parameter.DisplayValue));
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
            this.CoolantThermostatActuatorTestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(this.TestStatus));
        }

        private void OnErrorOccurred(CoolantThermostatActuatorTestError error)
        {
            this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
        }

        private void OnErrorOccurredInOperation(RunOperationEventError error)
        {
            this.ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(error));
        }
    }
}
