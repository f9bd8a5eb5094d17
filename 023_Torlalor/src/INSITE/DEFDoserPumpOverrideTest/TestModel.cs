using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using Torlalor.JALNOTEC.DEFDoserPumpOverrideTest;

namespace Torlalor.INSITE.DEFDoserPumpOverrideTest
{
    /// <summary>
    /// Model of the DEF doser pump override test: each TIS test (a dosing valve, by its leg and
    /// doser index) is supported when the ECU knows its TIS and enabled when its feature-active
    /// parameter reads TestIsEnabled. The test's operation runs on the ECM with the test state
    /// (start or stop) and the leg and doser index; while a TIS test runs, its DEF pressure, timer,
    /// dosing rate and volume and its status are monitored through the helper's monitor manager.
    /// The events are raised on the thread that initialized the model (the page's).
    /// </summary>
    [Guid("9866060E-FD47-48B6-BC5F-519F0B972543")]
    [ComVisible(true)]
    [ProgId("Torlalor.DEFDoserPumpOverrideTestModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TestModel : ECMTestHelper, ITestModel
    {
        /// <summary>
        /// The statuses of a TIS test that runs; any other ends it.
        /// </summary>
        private static readonly DEFDoserPumpOverrideTestStatus[] RunningStatuses =
        {
            DEFDoserPumpOverrideTestStatus.ACTIVE,
            DEFDoserPumpOverrideTestStatus.TIS_OPERATION_INITIATED,
            DEFDoserPumpOverrideTestStatus.DOSER_PURGING,
            DEFDoserPumpOverrideTestStatus.DOSER_PRIMED,
            DEFDoserPumpOverrideTestStatus.DOSING_STATE
        };

        /// <summary>
        /// The display value of the status of a TIS test the ECU does not support.
        /// </summary>
        private const string NotSupported = "!";

        private readonly object stateLock = new object();
        private readonly List<string> monitoredTokens = new List<string>();
        private Dictionary<int, TestTisInformation> testTisInfo = new Dictionary<int, TestTisInformation>();
        private IECUDataService dataService;
        private IMonitorManager monitorManager;
        private ILocalizedStringProvider strings;
        private Control uiThread;

        public TestModel()
        {
            this.ParameterNameUnitInfo = new Dictionary<int, string>();
            this.CurrentTestState = new Dictionary<int, TestState>();
            this.TestStatus = new Dictionary<int, DEFDoserPumpOverrideTestStatus>();
        }

        public event EventHandler<TestStatusUpdatedEventArgs> DEFDoserPumpOverrideTestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler TestStopped;

        /// <summary>
        /// The unit of each monitor column of the grid (by its column).
        /// </summary>
        public Dictionary<int, string> ParameterNameUnitInfo { get; set; }

        public Dictionary<int, TestState> CurrentTestState { get; set; }

        public Dictionary<int, DEFDoserPumpOverrideTestStatus> TestStatus { get; set; }

        /// <summary>
        /// The TIS tests, by TIS id; each gets the helper's ECU and its source address, and starts
        /// in the Initialize state.
        /// </summary>
        public Dictionary<int, TestTisInformation> TestTisInfo
        {
            get
            {
                return this.testTisInfo;
            }
            set
            {
                lock (this.stateLock)
                {
                    this.testTisInfo = value;
                    this.CurrentTestState.Clear();
                    this.TestStatus.Clear();
                    foreach (KeyValuePair<int, TestTisInformation> tis in value)
                    {
                        tis.Value.ModuleID = this.ModuleId;
                        tis.Value.SourceAddress = this.GetSourceAddress();
                        this.CurrentTestState[tis.Key] = TestState.Initialize;
                    }
                }
            }
        }

        /// <summary>
        /// True when no TIS test is both supported and enabled (as GetTestTISData found them).
        /// </summary>
        public bool AllTISDisabled { get; set; }

        #region Helper

        protected override void Init(string regKeyPath)
        {
            base.Init(regKeyPath);
            this.uiThread = new Control();
            this.uiThread.CreateControl();
            this.dataService = (IECUDataService)this.GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
            this.monitorManager = (IMonitorManager)this.GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
            this.monitorManager.DataChanged += this.OnMonitorDataChanged;
            this.strings = (ILocalizedStringProvider)CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0));
            this.strings.StringTable = TestResources.ResourceManager;
        }

        protected override void UnLoad()
        {
            try
            {
                lock (this.stateLock)
                {
                    this.StopMonitors(new List<string>());
                }
                if (this.monitorManager != null)
                {
                    this.monitorManager.DataChanged -= this.OnMonitorDataChanged;
                }
                this.uiThread?.Dispose();
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }

            base.UnLoad();
        }

        #endregion

        #region ITestModel

        /// <summary>
        /// A chosen TIS test that is supported and enabled is ready to test (Precondition); another
        /// is not (Initialize). The status of each supported one is read and reported.
        /// </summary>
        public void CheckPrecondition(List<int> tisIds)
        {
            lock (this.stateLock)
            {
                foreach (int tisId in tisIds)
                {
                    if (this.CurrentTestState[tisId] == TestState.Running)
                    {
                        continue;
                    }

                    bool supported = this.IsSupported(tisId);
                    this.CurrentTestState[tisId] = supported && this.IsEnabled(this.testTisInfo[tisId]) ? TestState.Precondition : TestState.Initialize;
                    if (supported)
                    {
                        this.CheckStatus(tisId);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the status of a TIS test and reports it. A running test whose status is no longer
        /// one of a running test has ended on the ECM.
        /// </summary>
        public void CheckStatus(int tisId)
        {
            lock (this.stateLock)
            {
                int rawValue;
                if (!this.TryReadValue(this.testTisInfo[tisId], this.testTisInfo[tisId].StatusId, out rawValue))
                {
                    this.RaiseError(DEFDoserPumpOverrideTestError.FailedToReadTestStatusEnum);
                    return;
                }

                var status = (DEFDoserPumpOverrideTestStatus)rawValue;
                this.TestStatus[tisId] = status;
                var args = new TestStatusUpdatedEventArgs(new Dictionary<int, DEFDoserPumpOverrideTestStatus> { { tisId, status } });
                this.Raise(() => this.DEFDoserPumpOverrideTestStatusUpdated?.Invoke(this, args));
                if (this.CurrentTestState[tisId] == TestState.Running && Array.IndexOf(RunningStatuses, status) < 0)
                {
                    this.CurrentTestState[tisId] = TestState.Stopped;
                    Logger.Log(MessageType.Info, "DEF doser pump override test ended on the ECM for TIS " + tisId + ": " + status);
                    this.EndMonitoring();
                }
            }
        }

        /// <summary>
        /// Starts the operation of each chosen TIS test that is ready; one the ECM refuses is
        /// reported through ErrorOccurredInOperation.
        /// </summary>
        public void StartTest(List<int> tisIds)
        {
            lock (this.stateLock)
            {
                foreach (int tisId in tisIds)
                {
                    if (this.CurrentTestState[tisId] != TestState.Precondition)
                    {
                        continue;
                    }

                    if (this.RunOperation(this.testTisInfo[tisId], OperationInputArgument.Start))
                    {
                        this.CurrentTestState[tisId] = TestState.Running;
                        Logger.Log(MessageType.Info, "DEF doser pump override test started for TIS " + tisId);
                        this.CheckStatus(tisId);
                    }
                    else
                    {
                        this.CurrentTestState[tisId] = TestState.OperationFailed;
                        this.RaiseOperationError(RunOperationEventError.StartOperationFailed);
                    }
                }

                this.StartMonitors();
            }
        }

        /// <summary>
        /// Stops the operation of each chosen TIS test that runs; the end of the last one ends the
        /// test (TestStopped).
        /// </summary>
        public void StopTest(List<int> tisIds)
        {
            lock (this.stateLock)
            {
                foreach (int tisId in tisIds)
                {
                    if (this.CurrentTestState[tisId] != TestState.Running)
                    {
                        continue;
                    }

                    if (this.RunOperation(this.testTisInfo[tisId], OperationInputArgument.Stop))
                    {
                        this.CurrentTestState[tisId] = TestState.Stopped;
                        Logger.Log(MessageType.Info, "DEF doser pump override test stopped for TIS " + tisId);
                        this.CheckStatus(tisId);
                    }
                    else
                    {
                        this.CurrentTestState[tisId] = TestState.OperationFailed;
                        this.RaiseOperationError(RunOperationEventError.StopOperationFailed);
                    }
                }

                this.EndMonitoring();
            }
        }

        public Dictionary<int, TestState> GetCurrentTestState()
        {
            lock (this.stateLock)
            {
                return new Dictionary<int, TestState>(this.CurrentTestState);
            }
        }

        /// <summary>
        /// The grid's data of each TIS test: its leg and doser index ("leg.doser" as its dosing
        /// valve) and, when the ECU supports it, the values the ECM holds; the unit of each monitor
        /// column is kept in ParameterNameUnitInfo.
        /// </summary>
        public List<TestParameterDisplayInfo> GetTestTISData()
        {
            lock (this.stateLock)
            {
                var data = new List<TestParameterDisplayInfo>();
                bool anyEnabled = false;
                foreach (KeyValuePair<int, TestTisInformation> tis in this.testTisInfo)
                {
                    TestTisInformation information = tis.Value;
                    var row = new TestParameterDisplayInfo
                    {
                        TISId = tis.Key,
                        SourceAddress = information.SourceAddress,
                        LegVal = information.LegValue,
                        DosingVal = information.DoserValue,
                        SupportedDosingValve = information.LegValue + "." + information.DoserValue
                    };
                    int status = 0;
                    if (this.IsSupported(tis.Key))
                    {
                        anyEnabled |= this.IsEnabled(information);
                        row.DEFPressure = this.ReadDisplayValue(information, information.DEFPressureId, TestConstants.column2);
                        row.Timer = this.ReadDisplayValue(information, information.TimerId, TestConstants.column3);
                        row.DosingRate = this.ReadDisplayValue(information, information.DosingRateId, TestConstants.column4);
                        row.DosingVolume = this.ReadDisplayValue(information, information.DosingVolumeId, TestConstants.column5);
                        if (this.TryReadValue(information, information.StatusId, out status))
                        {
                            this.TestStatus[tis.Key] = (DEFDoserPumpOverrideTestStatus)status;
                        }
                        else
                        {
                            this.RaiseError(DEFDoserPumpOverrideTestError.FailedToReadTestStatusEnum);
                        }
                    }
                    row.Status = this.GetDisplayValueForStatusParameter(tis.Key, status);
                    data.Add(row);
                }

                this.AllTISDisabled = !anyEnabled;
                return data;
            }
        }

        /// <summary>
        /// The text of a status of a TIS test; "!" for a TIS test the ECU does not support.
        /// </summary>
        public string GetDisplayValueForStatusParameter(int tisId, int rawValue)
        {
            if (!this.IsSupported(tisId))
            {
                return NotSupported;
            }
            return this.strings.GetLocalizedString(TestResources.GetStatusString((DEFDoserPumpOverrideTestStatus)rawValue).ToString());
        }

        #endregion

        #region Private Methods

        private bool IsSupported(int tisId)
        {
            TestTisInformation information = this.testTisInfo[tisId];
            return information.ECUDataService != null && information.ECUDataService.IsTISSupported(tisId);
        }

        private bool IsEnabled(TestTisInformation information)
        {
            int enabled;
            return this.TryReadValue(information, information.FeatureActiveId, out enabled) && enabled == TestConstants.TestIsEnabled;
        }

        private int GetSourceAddress()
        {
            IConnection connection = this.ECMServices == null ? null : this.ECMServices.Connections.Get(this.ConnectionId);
            if (connection != null && connection.Systems != null)
            {
                foreach (ISystem system in connection.Systems)
                {
                    IECU ecu = system.GetECU(this.ModuleId);
                    if (ecu != null)
                    {
                        return ecu.SourceAddress;
                    }
                }
            }
            return 0;
        }

        private IParameter Read(TestTisInformation information, string parameterId)
        {
            IParameter parameter = information.ECUDataService.ReadParameter(int.Parse(parameterId, CultureInfo.InvariantCulture));
            if (parameter.LastReadStatus != ECMServicesErrorCodes.NoError)
            {
                throw new ECMServicesException(parameter.LastReadStatus);
            }
            return parameter;
        }

        private bool TryReadValue(TestTisInformation information, string parameterId, out int value)
        {
            value = 0;
            try
            {
                value = Convert.ToInt32(this.Read(information, parameterId).RawValue, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// The parameter's value as it is displayed; its unit is the column's. A value that cannot
        /// be read is reported and shown empty.
        /// </summary>
        private string ReadDisplayValue(TestTisInformation information, string parameterId, int column)
        {
            try
            {
                IParameter parameter = this.Read(information, parameterId);
                if (!this.ParameterNameUnitInfo.ContainsKey(column))
                {
                    this.ParameterNameUnitInfo[column] = this.ECMServices.MetadataServices.GetUnitShortNameInEnglish(parameter.UnitId);
                }
                return parameter.DisplayValue;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                this.RaiseError(DEFDoserPumpOverrideTestError.FailedToReadParameterData);
                return string.Empty;
            }
        }

        /// <summary>
        /// Runs the TIS test's operation with the test state (start or stop) and its leg and doser
        /// index.
        /// </summary>
        private bool RunOperation(TestTisInformation information, OperationInputArgument argument)
        {
            IParameterValueGroup inputArgs = new Torlalor.INSITE.Kernel.DataServices.ParameterValueGroup();
            inputArgs.Add(TestTokens.TestStateToken, (int)argument);
            inputArgs.Add(TestTokens.LegNumber, information.LegIndex);
            inputArgs.Add(TestTokens.DoserNumber, information.DoserIndex);
            try
            {
                IGroup outParams;
                return information.ECUDataService.ExecuteOperation(int.Parse(information.OperationId, CultureInfo.InvariantCulture), inputArgs, out outParams) == TestConstants.OperationSuccess;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// The parameters of the running TIS tests.
        /// </summary>
        private List<string> RunningTokens()
        {
            var tokens = new List<string>();
            foreach (KeyValuePair<int, TestTisInformation> tis in this.testTisInfo)
            {
                if (this.CurrentTestState[tis.Key] == TestState.Running)
                {
                    TestTisInformation information = tis.Value;
                    tokens.AddRange(new[] { information.DEFPressureId, information.TimerId, information.DosingRateId, information.DosingVolumeId, information.StatusId });
                }
            }
            return tokens.Distinct().ToList();
        }

        private void StartMonitors()
        {
            foreach (string token in this.RunningTokens().Except(this.monitoredTokens).ToList())
            {
                this.monitorManager.GetMonitor(token).Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
                this.monitoredTokens.Add(token);
            }
        }

        private void StopMonitors(List<string> keep)
        {
            foreach (string token in this.monitoredTokens.Except(keep).ToList())
            {
                this.monitorManager.GetMonitor(token).Stop();
                this.monitoredTokens.Remove(token);
            }
        }

        /// <summary>
        /// Stops the monitors no running TIS test needs; when none runs any more, the test has
        /// ended.
        /// </summary>
        private void EndMonitoring()
        {
            bool wasMonitoring = this.monitoredTokens.Count > 0;
            List<string> running = this.RunningTokens();
            this.StopMonitors(running);
            if (wasMonitoring && running.Count == 0)
            {
                this.Raise(() => this.TestStopped?.Invoke(this, EventArgs.Empty));
            }
        }

        /// <summary>
        /// A monitored value has changed: a running TIS test's status is checked, any other value
        /// is reported.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            try
            {
                lock (this.stateLock)
                {
                    if (!this.monitoredTokens.Contains(e.ParameterToken))
                    {
                        return;
                    }

                    bool isStatus = false;
                    foreach (KeyValuePair<int, TestTisInformation> tis in this.testTisInfo)
                    {
                        if (tis.Value.StatusId == e.ParameterToken && this.CurrentTestState[tis.Key] == TestState.Running)
                        {
                            isStatus = true;
                            this.CheckStatus(tis.Key);
                        }
                    }
                    if (!isStatus)
                    {
                        var args = new MonitorUpdatedEventArgs(e.ParameterToken, this.dataService.ReadParameter(int.Parse(e.ParameterToken, CultureInfo.InvariantCulture)).DisplayValue);
                        this.Raise(() => this.MonitorUpdated?.Invoke(this, args));
                    }
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        private void RaiseError(DEFDoserPumpOverrideTestError error)
        {
            Logger.Log(MessageType.Error, this.GetType().Name + ": " + error);
            var args = new ErrorOccurredEventArgs(error);
            this.Raise(() => this.ErrorOccurred?.Invoke(this, args));
        }

        private void RaiseOperationError(RunOperationEventError error)
        {
            Logger.Log(MessageType.Error, this.GetType().Name + ": " + error);
            var args = new RunOperationEventArgs(error);
            this.Raise(() => this.ErrorOccurredInOperation?.Invoke(this, args));
        }

        /// <summary>
        /// Raises an event on the page's thread.
        /// </summary>
        private void Raise(Action raise)
        {
            if (this.uiThread != null && this.uiThread.InvokeRequired)
            {
                if (!this.uiThread.IsDisposed)
                {
                    this.uiThread.BeginInvoke(raise);
                }
                return;
            }
            raise();
        }

        #endregion
    }
}
