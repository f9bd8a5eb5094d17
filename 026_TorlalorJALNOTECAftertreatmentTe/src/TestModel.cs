using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;

namespace Torlalor.JALNOTEC.AftertreatmentTemperatureSensorTest
{
    /// <summary>
    /// The logic of the aftertreatment temperature sensor test: it starts and stops the test on the
    /// ECM, follows the status the ECM reports (running, the result, or the reason that prohibits
    /// or ends the test) and the aftertreatment temperatures while the test runs. Its events are
    /// raised on the thread that loaded it (the page's).
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("4D20A657-6B0E-436D-8CB9-0BC61CABD9C5")]
    [ProgId("Torlalor.AftertreatmentTemperatureSensorTestModel.1")]
    public class TestModel : ECMTestHelper, ITestModel
    {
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
            CurrentTestState = TestState.Initialize;
            TestStatus = TestStatus.Unknown;
        }

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler TestStopped;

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
        /// Readies the test (not started) and reports the status the ECM holds.
        /// </summary>
        public void Load()
        {
            CurrentTestState = TestState.Initialize;
            CheckTestStatus();
        }

        /// <summary>
        /// Whether the ECM is the simulator.
        /// </summary>
        public bool IsSimulatorConnection()
        {
            IConnection connection = ECMServices.Connections.Get(ConnectionId);
            return connection != null && connection.ConnectionType == ConnectionType.Simulator;
        }

        /// <summary>
        /// Runs the test operation with the start argument. Once the ECM takes it, the status it
        /// then reports is taken: running (or initiated), the status and the temperatures are
        /// followed; any other (the reason that prohibits the test) ends the test at once. A start
        /// the ECM does not take is reported and leaves the test OperationFailed; an application
        /// state that does not allow the test leaves it InvalidAppState. A running test is not
        /// started again.
        /// </summary>
        public TestState StartTest()
        {
            if (CurrentTestState == TestState.Running)
            {
                return CurrentTestState;
            }

            int answer = RunOperation(OperationInputArgument.Start);
            if (answer == TestConstants.InvalidApplicationState)
            {
                CurrentTestState = TestState.InvalidAppState;
                return CurrentTestState;
            }

            if (answer != TestConstants.OperationSuccess)
            {
                CurrentTestState = TestState.OperationFailed;
                OnErrorOccurredInOperation(RunOperationEventError.StartOperationFailed);
                return CurrentTestState;
            }

            CurrentTestState = TestState.Running;
            StartMonitor(TestTokens.TestStatus);
            foreach (string token in TestTokens.MonitorParameters)
            {
                StartMonitor(token);
            }
            FollowStatus(CheckTestStatus());
            return CurrentTestState;
        }

        /// <summary>
        /// Runs the test operation with the stop argument; the monitors end, the status the ECM
        /// then reports is taken and the end reported. A stop the ECM does not take is reported
        /// and leaves the test running. A test that does not run is left as it is.
        /// </summary>
        public TestState StopTest()
        {
            if (CurrentTestState != TestState.Running)
            {
                return CurrentTestState;
            }

            if (RunOperation(OperationInputArgument.Stop) != TestConstants.OperationSuccess)
            {
                OnErrorOccurred(TestError.StopOperationFailed);
                return CurrentTestState;
            }

            StopMonitoring();
            CurrentTestState = TestState.Stopped;
            CheckTestStatus();
            TestStopped?.Invoke(this, EventArgs.Empty);
            return CurrentTestState;
        }

        /// <summary>
        /// The parameter's display name and unit, from the metadata of the connected ECU; empty
        /// when the metadata has none.
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            try
            {
                IMetadataServices metadata = ECMServices.MetadataServices;
                int ecuType = ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
                int id = ToId(parameterId);
                IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, id);
                return new ParameterDisplayInfo(metadata.GetParameterDisplayNameInEnglish(id, ecuType),
                    definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId));
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return new ParameterDisplayInfo(string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Whether the ECM's dependencies block reading the parameter; a parameter the data
        /// service cannot tell of counts as blocked.
        /// </summary>
        public bool IsReadBlocked(string token)
        {
            try
            {
                return dataService.IsReadBlocked(ToId(token));
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return true;
            }
        }

        /// <summary>
        /// The parameter's value as the ECM gives it and the metadata shows it; empty when it
        /// cannot be read (reported).
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            IParameter parameter = ReadParameter(tokenId);
            if (parameter == null)
            {
                OnErrorOccurred(TestError.FailedToReadParameterData);
                return string.Empty;
            }
            return parameter.DisplayValue;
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

            OnStatus(ToTestStatus(value));
            return TestStatus;
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private static TestStatus ToTestStatus(int value)
        {
            return Enum.IsDefined(typeof(TestStatus), value) ? (TestStatus)value : TestStatus.Unknown;
        }

        private bool TryReadValue(string token, out int value)
        {
            value = 0;
            IParameter parameter = ReadParameter(token);
            return parameter != null && int.TryParse(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// The parameter as the ECM gives it; null when it cannot be read.
        /// </summary>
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
        /// Runs the test operation with its test state argument: the ECM's answer (-1 when it
        /// could not be asked).
        /// </summary>
        private int RunOperation(OperationInputArgument argument)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(TestTokens.TestStateToken, (int)argument);
                IGroup outParams;
                return dataService.ExecuteOperation(TestConstants.OperationID, inputArgs, out outParams);
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return -1;
            }
        }

        private void StartMonitor(string token)
        {
            IMonitor monitor = monitorManager.GetMonitor(token);
            runningMonitors.Add(monitor);
            monitor.Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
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
        /// A status of the running test other than running or initiated (its result, the reason
        /// that prohibits or ends it, or not running) means the ECM no longer runs it: the test
        /// ends. A status that could not be told leaves it running.
        /// </summary>
        private void FollowStatus(TestStatus status)
        {
            if (CurrentTestState == TestState.Running && status != TestStatus.Running && status != TestStatus.Initiated && status != TestStatus.Unknown)
            {
                StopMonitoring();
                CurrentTestState = TestState.Stopped;
                TestStopped?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A new value while the test runs, handed to the page's thread and read there again
        /// through the data service (so a value that comes late is never an old one): the status
        /// is followed, a temperature's value goes to the page. A value that cannot be read is
        /// reported and the test goes on. Values that come after the test ended are dropped.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            string token = e.ParameterToken;
            if (token != TestTokens.TestStatus && Array.IndexOf(TestTokens.MonitorParameters, token) < 0)
            {
                return;
            }

            Post(() =>
            {
                if (CurrentTestState != TestState.Running)
                {
                    return;
                }

                if (token == TestTokens.TestStatus)
                {
                    int status;
                    if (TryReadValue(token, out status))
                    {
                        OnStatus(ToTestStatus(status));
                        FollowStatus(TestStatus);
                        return;
                    }
                }
                else
                {
                    IParameter parameter = ReadParameter(token);
                    if (parameter != null)
                    {
                        MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(token, parameter.DisplayValue));
                        return;
                    }
                }
                OnErrorOccurredInOperation(RunOperationEventError.ReadOperationFailed);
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
}
