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
using Torlalor.JALNOTEC.ECMICT;
using Torlalor.JALNOTEC.Modules.Services;
using ECMTestHelper = Torlalor.JALNOTEC.CNL.SpecialFeatures.ECMTestHelper;
using OperationInputArgument = Torlalor.INSITE.StarterIntakeAirHeaterOverrideTest.OperationInputArgument;

namespace Torlalor.JALNOTEC.StarterIntakeAirHeaterOverrideTest
{
    /// <summary>
    /// The logic of the starter intake air heater override test: it runs the override on the ECM
    /// with the heater command chosen (on or off), follows the test status the ECM reports, the
    /// smart-starter test timer and the intake air heater relay state while the test runs, and
    /// sends a changed command to the running test. What it reports goes to the handlers
    /// subscribed, on the thread that initialized it (the page's); what the ECM answers a start
    /// comes after the start returns.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("69998DE8-EFCC-40BC-8216-ABC4D6D67DE0")]
    [ProgId("Torlalor.StarterIntakeAirHeaterOverrideTestModel.1")]
    public class TestModel : ECMTestHelper, ITestModel
    {
        private readonly object syncRoot = new object();
        private readonly List<IMonitor> runningMonitors = new List<IMonitor>();
        private IECUDataService dataService;
        private IMonitorManager monitorManager;
        private TestIds testId;
        private Operation runningOperation;

        /// <summary>
        /// A window of the thread that initialized the model (the page's): what the monitors read
        /// is handed to that thread through it.
        /// </summary>
        private Control invoker;

        private EventHandler<RunOperationEventArgs> operationComplete;
        private EventHandler<MonitorUpdatedEventArgs> monitorUpdate;
        private EventHandler<TestStatusUpdatedEventArgs> statusUpdate;
        private EventHandler<ErrorOccurredEventArgs> errors;

        public bool IsECMConnected
        {
            get
            {
                IConnection connection = ECMServices == null ? null : ECMServices.Connections.Get(ConnectionId);
                return connection != null && connection.IsConnected;
            }
        }

        public OnOffInputArgument TestInput { get; set; }

        private bool IsRunning
        {
            get { return runningOperation != null; }
        }

        /// <summary>
        /// Takes the data service and monitor manager of the helper's connection (the kernel is
        /// the one the host gave the helper).
        /// </summary>
        public void Initialize(object kernel, TestIds testId, string regKeyPath)
        {
            this.testId = testId;
            RegistryKeyPath = regKeyPath;
            try
            {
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

        public object GetSyncRoot()
        {
            return syncRoot;
        }

        /// <summary>
        /// Runs the test operation with the start state and the heater command; once the ECM takes
        /// it, its status, timer and relay state are followed. A test the ECM does not enable
        /// (EnableZeroMode), or a start it does not take (the error, then Stopped), is reported.
        /// A running test is not started again.
        /// </summary>
        public void StartTest()
        {
            if (IsRunning)
            {
                return;
            }

            int enable;
            if (TryReadValue(TestTokens.StarterIntakeAirHeaterOverrideTestEnable, out enable) && enable != TestConstants.TestIsEnabled)
            {
                Post(() => OnStatus(TestStatus.EnableZeroMode));
                return;
            }

            int answer = RunOperation(OperationInputArgument.Start, TestInput);
            if (answer != TestConstants.OperationSuccess)
            {
                Post(() =>
                {
                    OnOperationComplete(answer);
                    OnStatus(TestStatus.Stopped);
                });
                return;
            }

            runningOperation = EventLog.BeginOperation(testId + " " + TestInput);
            StartMonitor(TestTokens.TestStatus);
            foreach (string token in LoadMonitorGridParameters().Keys)
            {
                StartMonitor(token);
            }
            Post(UpdateTestStatus);
        }

        /// <summary>
        /// Ends a running test and runs the test operation with the stop state; the status the ECM
        /// then reports is taken. A stop the ECM does not take throws.
        /// </summary>
        public void StopTest()
        {
            if (!IsRunning)
            {
                return;
            }

            EndTest();
            int answer = RunOperation(OperationInputArgument.Stop, OnOffInputArgument.Off);
            if (answer != TestConstants.OperationSuccess)
            {
                throw new InvalidOperationException("The ECM did not take the stop of the test (" + answer + ").");
            }
            UpdateTestStatus();
        }

        /// <summary>
        /// Keeps the heater command; the running test gets it at once, a test not running when it
        /// starts. A command the ECM does not take is reported.
        /// </summary>
        public void SetOperation(OnOffInputArgument testInput)
        {
            TestInput = testInput;
            if (!IsRunning)
            {
                return;
            }

            int answer = RunOperation(OperationInputArgument.Start, testInput);
            if (answer != TestConstants.OperationSuccess)
            {
                OnOperationComplete(answer);
            }
        }

        /// <summary>
        /// Reads the ECM's test status and reports it (Unknown when it cannot be read); a status
        /// other than active ends the running test.
        /// </summary>
        public void UpdateTestStatus()
        {
            int value;
            TestStatus status = TestStatus.Unknown;
            if (TryReadValue(TestTokens.TestStatus, out value) && Enum.IsDefined(typeof(TestStatus), value) && value <= (int)TestStatus.Unknown)
            {
                status = (TestStatus)value;
            }

            OnStatus(status);
            if (IsRunning && status != TestStatus.Active && status != TestStatus.Unknown)
            {
                EndTest();
            }
        }

        /// <summary>
        /// The intake air heater relay state (0 off, 1 on): NotSupported when the ECM has no such
        /// parameter, NotAvailable when it does not answer.
        /// </summary>
        public string RetrieveTestStatus(out int dataValue)
        {
            dataValue = 0;
            if (!IsSupported(TestTokens.MonitorIntakeAirHeaterRelayState))
            {
                return ResultStrings.NotSupported;
            }
            return TryReadValue(TestTokens.MonitorIntakeAirHeaterRelayState, out dataValue) ? ResultStrings.Success : ResultStrings.NotAvailable;
        }

        public Dictionary<string, int> LoadMonitorGridParameters()
        {
            Dictionary<string, int> supported = new Dictionary<string, int>();
            foreach (KeyValuePair<string, int> column in MonitorGrid.Columns)
            {
                if (IsSupported(column.Key))
                {
                    supported.Add(column.Key, column.Value);
                }
            }
            return supported;
        }

        public bool GetParameterInformation(string[] ids, out string displayName, out string displayUnits)
        {
            displayName = null;
            displayUnits = null;
            try
            {
                IMetadataServices metadata = ECMServices.MetadataServices;
                int id = ToId(ids[0]);
                IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(EcuType, id);
                displayName = metadata.GetParameterDisplayNameInEnglish(id, EcuType);
                displayUnits = definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId);
                return !string.IsNullOrEmpty(displayName);
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return false;
            }
        }

        public void SubscribeToOperationComplete(EventHandler<RunOperationEventArgs> handler)
        {
            operationComplete += handler;
        }

        public void SubscribeToMonitorUpdate(EventHandler<MonitorUpdatedEventArgs> handler)
        {
            monitorUpdate += handler;
        }

        public void SubscribeToStatusUpdate(EventHandler<TestStatusUpdatedEventArgs> handler)
        {
            statusUpdate += handler;
        }

        public void SubscribeToErrors(EventHandler<ErrorOccurredEventArgs> handler)
        {
            errors += handler;
        }

        public void UnSubscribeToRefreshStatus()
        {
            StopMonitors();
        }

        public void UnSubscribeToOperationComplete()
        {
            operationComplete = null;
        }

        public void UnSubscribeToMonitorUpdate()
        {
            monitorUpdate = null;
        }

        public void UnSubscribeToStatusUpdate()
        {
            statusUpdate = null;
        }

        public void UnSubscribeToErrors()
        {
            errors = null;
        }

        /// <summary>
        /// The page closes, or the test failed: a running test is stopped on the ECM (its answer
        /// no longer matters).
        /// </summary>
        public void Dispose()
        {
            if (IsRunning)
            {
                EndTest();
                RunOperation(OperationInputArgument.Stop, OnOffInputArgument.Off);
            }
        }

        protected override void UnLoad()
        {
            Dispose();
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

        private int EcuType
        {
            get { return ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType; }
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private bool IsSupported(string token)
        {
            try
            {
                return ECMServices.MetadataServices.ParameterDefinitions.IsParameterSupported(EcuType, ToId(token));
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return false;
            }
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
        /// Runs the test operation with the test state and the heater command (Input_On or
        /// Input_Off): the ECM's answer, -1 when it could not be asked.
        /// </summary>
        private int RunOperation(OperationInputArgument state, OnOffInputArgument command)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(TestTokens.TestState, (int)state);
                inputArgs.Add(TestTokens.TestStateToken, command == OnOffInputArgument.On ? TestConstants.Input_On : TestConstants.Input_Off);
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

        private void EndTest()
        {
            StopMonitors();
            EventLog.CommitOperation(runningOperation);
            runningOperation = null;
        }

        /// <summary>
        /// A new value while the test runs, handed to the page's thread and read there again
        /// through the data service: the status is followed, a monitor parameter's display value
        /// reported. A value that cannot be read is reported as an error. Values that come after
        /// the test ended are dropped.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            string token = e.ParameterToken;
            if (token != TestTokens.TestStatus && !MonitorGrid.Columns.ContainsKey(token))
            {
                return;
            }

            Post(() =>
            {
                lock (syncRoot)
                {
                    if (!IsRunning)
                    {
                        return;
                    }

                    if (token == TestTokens.TestStatus)
                    {
                        UpdateTestStatus();
                        return;
                    }

                    IParameter parameter = ReadParameter(token);
                    if (parameter == null)
                    {
                        errors?.Invoke(this, new ErrorOccurredEventArgs(TestError.FailedToReadParameterData));
                        return;
                    }
                    monitorUpdate?.Invoke(this, new MonitorUpdatedEventArgs(token, parameter.DisplayValue));
                }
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

        private void OnStatus(TestStatus status)
        {
            statusUpdate?.Invoke(this, new TestStatusUpdatedEventArgs(status));
        }

        /// <summary>
        /// An operation the ECM did not take: its answer, and what the page says of it.
        /// </summary>
        private void OnOperationComplete(int answer)
        {
            string description = answer == TestConstants.InvalidApplicationState ? TestErrorDescriptions.InvalidApplicationState : TestErrorDescriptions.OperationFailed;
            operationComplete?.Invoke(this, new RunOperationEventArgs(new RunOperationEventError(answer, description)));
        }
    }
}
