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

namespace Torlalor.JALNOTEC.ExhaustThrottleHysteresisTest
{
    /// <summary>
    /// The logic of the exhaust throttle service hysteresis test: it starts and stops the test on
    /// the ECM, follows the status the ECM reports (active, passed, failed, an error, or the
    /// condition that prohibits the test) and the monitor parameter while the test runs. Its
    /// events are raised on the thread that loaded it (the page's).
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("E3E85613-66EE-4065-8029-E741DFC6B31F")]
    [ProgId("Torlalor.ExhaustThrottleHysteresisTestModel.1")]
    public class TestModel : ECMTestHelper, ITestModel
    {
        private readonly List<IMonitor> runningMonitors = new List<IMonitor>();
        private IECUDataService dataService;
        private IMonitorManager monitorManager;
        private string monitorDisplayName;
        private string monitorUnit;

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

        /// <summary>
        /// The parameter the page follows, once SetMonitorParameters found the ECM supports it:
        /// the exhaust throttle position; null before, or when it does not.
        /// </summary>
        public string SupportedMonitorParameter { get; private set; }

        public TestStatus TestStatus { get; set; }

        public TestState CurrentTestState { get; set; }

        /// <summary>
        /// Whether the last status the ECM reported is a condition that prohibits the test
        /// (coolant temperature, engine speed, battery voltage, external J1939).
        /// </summary>
        public bool ProhibitiveCondition { get; set; }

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
            StopMonitors();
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
        /// Takes the exhaust throttle position as the monitor parameter when the ECM's metadata
        /// has it (with its display name and unit) and reports the value the ECM holds.
        /// </summary>
        public void SetMonitorParameters()
        {
            SupportedMonitorParameter = null;
            try
            {
                IMetadataServices metadata = ECMServices.MetadataServices;
                int ecuType = ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
                int id = ToId(TestTokens.ExhaustThrottlePosition);
                if (!metadata.ParameterDefinitions.IsParameterSupported(ecuType, id))
                {
                    return;
                }

                IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, id);
                monitorDisplayName = metadata.GetParameterDisplayNameInEnglish(id, ecuType);
                monitorUnit = definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId);
                SupportedMonitorParameter = TestTokens.ExhaustThrottlePosition;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return;
            }

            string value;
            if (TryReadDisplayValue(SupportedMonitorParameter, out value))
            {
                OnMonitorUpdated(value);
            }
            else
            {
                OnErrorOccurredInOperation(RunOperationEventError.ReadOperationFailed);
            }
        }

        /// <summary>
        /// Runs the test operation with the start argument. Once the ECM takes it, the status it
        /// then reports is taken: active, the status and the monitor parameter are followed; any
        /// other (the condition that prohibits the test) ends the test at once. A start the ECM
        /// does not take is reported and leaves the test OperationFailed; an application state
        /// that does not allow the test leaves it InvalidAppState. A running test is not started
        /// again.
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
            if (SupportedMonitorParameter != null)
            {
                StartMonitor(SupportedMonitorParameter);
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

            EndTest();
            CheckTestStatus();
            return CurrentTestState;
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

        private static bool IsProhibited(TestStatus status)
        {
            return status == TestStatus.SERVICE_HYST_COOLANT_TEMP_PROHIBITED || status == TestStatus.SERVICE_HYST_ENGINE_SPEED_PROHIBITED
                || status == TestStatus.SERVICE_HYST_BATTERY_VOLTAGE_PROHIBITED || status == TestStatus.SERVICE_HYST_EXT_J1939_PROHIBITED;
        }

        private bool TryReadValue(string token, out int value)
        {
            value = 0;
            IParameter parameter = ReadParameter(token);
            return parameter != null && int.TryParse(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        private bool TryReadDisplayValue(string token, out string value)
        {
            IParameter parameter = ReadParameter(token);
            value = parameter == null ? null : parameter.DisplayValue;
            return parameter != null;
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

        private void StopMonitors()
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

        /// <summary>
        /// A status the ECM reports: kept, with whether it prohibits the test, and reported.
        /// </summary>
        private void OnStatus(TestStatus status)
        {
            TestStatus = status;
            ProhibitiveCondition = IsProhibited(status);
            TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(status));
        }

        /// <summary>
        /// A status of the running test other than active (its result, an error, the condition
        /// that prohibits it, or inactive) means the ECM no longer runs it: the test ends. A
        /// status that could not be told leaves it running.
        /// </summary>
        private void FollowStatus(TestStatus status)
        {
            if (CurrentTestState == TestState.Running && status != TestStatus.SERVICE_HYST_ACTIVE && status != TestStatus.Unknown)
            {
                EndTest();
            }
        }

        private void EndTest()
        {
            StopMonitors();
            CurrentTestState = TestState.Stopped;
            TestStopped?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A new value while the test runs, handed to the page's thread and read there again
        /// through the data service (so a value that comes late is never an old one): the status
        /// is followed, the monitor parameter's value goes to the page. A value that cannot be
        /// read is reported and the test goes on. Values that come after the test ended are
        /// dropped.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            string token = e.ParameterToken;
            if (token != TestTokens.TestStatus && token != SupportedMonitorParameter)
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
                    string value;
                    if (TryReadDisplayValue(token, out value))
                    {
                        OnMonitorUpdated(value);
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

        private void OnMonitorUpdated(string value)
        {
            MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(SupportedMonitorParameter, monitorDisplayName, value, monitorUnit));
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
