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

namespace Torlalor.INSITE.FuelLevelOverrideTest
{
    /// <summary>
    /// The test's logic: follows the manual and the actual fuel level the ECM reports from the
    /// time it is loaded; once the test is started, sends the manual fuel level (0-100 %) the user
    /// applies to the ECM with the test operation, and stopping the test ends the override there.
    /// Its events are raised on the thread that loaded it (the page's).
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B250B8BF-F1D3-48F1-8212-E3E6B1538810")]
    [ProgId("Torlalor.FuelLevelOverrideTestModel.1")]
    public class FuelLevelOverrideTestModel : ECMTestHelper, ITestModel
    {
        /// <summary>
        /// The rows of the monitor grid: the manual fuel level the ECM holds, then the actual one.
        /// </summary>
        private readonly List<string> supportedMonitorParameters = new List<string>
        {
            TestTokens.Fuel_Level_Override.ToString(CultureInfo.InvariantCulture),
            TestTokens.Fuel_Level
        };

        private readonly List<IMonitor> runningMonitors = new List<IMonitor>();
        private IECUDataService dataService;
        private IMonitorManager monitorManager;

        /// <summary>
        /// A window of the thread that loaded the model (the page's): the monitors' values are
        /// handed to that thread through it.
        /// </summary>
        private Control invoker;

        /// <summary>
        /// A monitor's read failed and no read has succeeded since: the failure is reported once.
        /// </summary>
        private bool readFailed;

        public FuelLevelOverrideTestModel()
        {
            CurrentTestState = TestState.Initialize;
            TestStatus = TestStatus.Unknown;
        }

        public event EventHandler<TestStatus> TestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler<MessageIDs> StatusMessageUpdated;

        public event EventHandler TestStopped;

        public event EventHandler<bool> ApplyButtonEnable;

        public List<string> SupportedMonitorParametersList
        {
            get { return supportedMonitorParameters; }
        }

        public TestStatus TestStatus { get; set; }

        public int SetUserInput { get; set; }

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
                foreach (string token in supportedMonitorParameters)
                {
                    IMonitor monitor = monitorManager.GetMonitor(token);
                    runningMonitors.Add(monitor);
                    monitor.Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        protected override void UnLoad()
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
        /// Starts the test: the manual fuel level may be applied from now on. A running test is
        /// not started again.
        /// </summary>
        public TestState StartTest()
        {
            if (CurrentTestState != TestState.Running)
            {
                CurrentTestState = TestState.Running;
                ApplyButtonEnable?.Invoke(this, true);
            }

            return CurrentTestState;
        }

        /// <summary>
        /// Ends the override on the ECM (the test operation with the stop argument) and takes the
        /// status it then reports. A stop the ECM does not take is reported and leaves the test
        /// running.
        /// </summary>
        public TestState StopTest()
        {
            if (CurrentTestState != TestState.Running)
            {
                return CurrentTestState;
            }

            if (!RunOperation(OperationInputArgument.Stop))
            {
                ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.StopOperationFailed));
                return CurrentTestState;
            }

            CurrentTestState = TestState.Stopped;
            ApplyButtonEnable?.Invoke(this, false);
            CheckTestStatus();
            TestStopped?.Invoke(this, EventArgs.Empty);
            return CurrentTestState;
        }

        /// <summary>
        /// Sends SetUserInput to the ECM as the manual fuel level (the test operation with the
        /// start argument) and takes the status it then reports. A level outside 0-100 % is refused
        /// and sends nothing; the apply button waits while the ECM answers.
        /// </summary>
        public void SendOperationForNewValue()
        {
            if (0.0 > SetUserInput || 100.0 < SetUserInput)
            {
                StatusMessageUpdated?.Invoke(this, MessageIDs.MsgID3104);
                return;
            }

            ApplyButtonEnable?.Invoke(this, false);
            if (RunOperation(OperationInputArgument.Start))
            {
                CheckTestStatus();
                StatusMessageUpdated?.Invoke(this, MessageIDs.MsgID3103);
            }
            else
            {
                ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.StartOperationFailed));
            }

            ApplyButtonEnable?.Invoke(this, true);
        }

        /// <summary>
        /// The parameter's display name and unit from the metadata (blank when it has none: the
        /// failure is reported).
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            try
            {
                IMetadataServices metadata = ECMServices.MetadataServices;
                int ecuType = ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
                IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, ToId(parameterId));
                return new ParameterDisplayInfo(metadata.GetParameterDisplayNameInEnglish(ToId(parameterId), ecuType), metadata.GetUnitShortNameInEnglish(definition.UnitId));
            }
            catch (Exception ex)
            {
                HandleException(ex);
                ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.FailedToReadParameterData));
                return new ParameterDisplayInfo();
            }
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the status the ECM reports, keeps it and reports it; Unknown when it cannot be
        /// read (the failure is reported) or is none of the test's.
        /// </summary>
        private void CheckTestStatus()
        {
            TestStatus = TestStatus.Unknown;
            try
            {
                IParameter parameter = dataService.ReadParameter(ToId(TestTokens.Fuel_Level_Override_Test_Status));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    int value = Convert.ToInt32(Convert.ToDouble(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
                    TestStatus = Enum.IsDefined(typeof(TestStatus), value) ? (TestStatus)value : TestStatus.Unknown;
                    TestStatusUpdated?.Invoke(this, TestStatus);
                    return;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }

            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.FailedToReadTestStatusEnum));
        }

        /// <summary>
        /// Runs the test operation with the test state and the manual fuel level; true when the
        /// ECM accepted it.
        /// </summary>
        private bool RunOperation(OperationInputArgument argument)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(TestTokens.TestStateToken, (int)argument);
                inputArgs.Add(TestTokens.Fuel_Level_Override, SetUserInput);
                IGroup outParams;
                return dataService.ExecuteOperation(TestConstants.OperationID, inputArgs, out outParams) == TestConstants.OperationSuccess;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// A monitored value, read again for its display value and handed to the page's thread; a
        /// read that fails is reported, once until a read succeeds again.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            string value = null;
            try
            {
                IParameter parameter = dataService.ReadParameter(ToId(e.ParameterToken));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    value = parameter.DisplayValue;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }

            Control target = invoker;
            if (target == null || !target.IsHandleCreated || target.IsDisposed)
            {
                return;
            }

            target.BeginInvoke((MethodInvoker)delegate
            {
                if (value != null)
                {
                    readFailed = false;
                    MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(e.ParameterToken, value));
                }
                else if (!readFailed)
                {
                    readFailed = true;
                    ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.ReadOperationFailed));
                }
            });
        }
    }
}
