using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.Insite.AftertreatmentDEFDoserAirValveOverrideTest
{
    /// <summary>
    /// Model of the AFT DEF Doser Air Valve Override Test: runs the test operation on the ECM with
    /// the chosen valve mode, reads the test's status and the monitored parameters through the
    /// helper's ECU data service and follows them through the helper's monitor manager while the
    /// test runs.
    /// </summary>
    [Guid("72811E1A-F9BB-451B-992D-E25714FA2772")]
    [ComVisible(true)]
    [ProgId("Torlalor.AftertreatmentDEFDoserAirValveOverrideTestModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TestModel : ECMTestHelper, ITestModel
    {
        #region Events

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler TestStopped;

        #endregion

        #region Members

        private IMonitorManager monitorManager;

        private IDataService dataService;

        private IECMServices ecmServices;

        private readonly object stateLock = new object();

        private readonly List<string> supportedMonitorParameters = new List<string>();

        /// <summary>
        /// The status last reported, so that a status is reported when it changes.
        /// </summary>
        private TestStatus? lastStatus;

        private bool isMonitoring;

        #endregion

        /// <summary>
        /// Parameterless constructor so the class can be created through COM by its ProgId.
        /// </summary>
        public TestModel()
        {
        }

        #region Helper

        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);

                this.monitorManager = GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager,
                    new Version(1, 0), true) as IMonitorManager;
                this.dataService = GetSubSystem(typeof(IDataService), SubSystemIDs.DataService,
                    new Version(1, 1), true) as IDataService;
                this.ecmServices = GetSubSystem(typeof(IECMServices), SubSystemIDs.ECMServices,
                    new Version(1, 2), true) as IECMServices;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        protected override void UnLoad()
        {
            try
            {
                lock (this.stateLock)
                {
                    this.StopMonitoring();
                }
                base.UnLoad();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        #endregion

        #region ITestModel

        public List<string> SupportedMonitorParametersList
        {
            get { return this.supportedMonitorParameters; }
        }

        public TestState CurrentTestState { get; set; }

        /// <summary>
        /// The valve mode the test commands; a running test takes a new one through
        /// ModeChangedResendOperation.
        /// </summary>
        public TestMode SetUserInput { get; set; }

        /// <summary>
        /// Readies the test: not started, the valve closed, and the ECM's test status reported.
        /// </summary>
        public void Load()
        {
            lock (this.stateLock)
            {
                this.CurrentTestState = TestState.Initialize;
                this.SetUserInput = TestMode.Closed;
                this.lastStatus = null;
                this.ReportStatus(this.CheckTestStatus());
            }
        }

        /// <summary>
        /// The monitor list: the test's monitor parameters that the ECM's metadata has.
        /// </summary>
        public void SetMonitorParameters()
        {
            this.supportedMonitorParameters.Clear();
            int ecuType = this.GetECUType();
            foreach (string parameter in TestTokens.MonitorParameters)
            {
                if (this.ecmServices.MetadataServices.ParameterDefinitions.IsParameterSupported(ecuType, ToId(parameter)))
                {
                    this.supportedMonitorParameters.Add(parameter);
                }
            }
        }

        /// <summary>
        /// Starts the test on the ECM with the chosen valve mode, then follows its status and the
        /// monitors. A running test is not started again.
        /// </summary>
        public TestState StartTest()
        {
            lock (this.stateLock)
            {
                if (this.CurrentTestState == TestState.Running)
                {
                    return this.CurrentTestState;
                }

                this.CurrentTestState = this.RunOperation(OperationInputArgument.Start);
                if (this.CurrentTestState == TestState.Running)
                {
                    this.StartMonitoring();
                    this.ReportStatus(this.CheckTestStatus());
                }
                else
                {
                    this.RaiseOperationError(RunOperationEventError.StartOperationFailed);
                }

                return this.CurrentTestState;
            }
        }

        /// <summary>
        /// Stops a running test on the ECM; a test that does not run is left as it is. When the
        /// ECM does not take the stop, the test goes on running.
        /// </summary>
        public TestState StopTest()
        {
            lock (this.stateLock)
            {
                if (this.CurrentTestState != TestState.Running)
                {
                    return this.CurrentTestState;
                }

                TestState result = this.RunOperation(OperationInputArgument.Stop);
                if (result != TestState.Running)
                {
                    this.RaiseError(TestError.StopOperationFailed);
                    return result;
                }

                this.StopMonitoring();
                this.CurrentTestState = TestState.Stopped;
                this.ReportStatus(this.CheckTestStatus());
                this.TestStopped?.Invoke(this, EventArgs.Empty);
                return this.CurrentTestState;
            }
        }

        /// <summary>
        /// Sends the start operation again with the new valve mode while the test runs.
        /// </summary>
        public void ModeChangedResendOperation()
        {
            lock (this.stateLock)
            {
                if (this.CurrentTestState != TestState.Running)
                {
                    return;
                }

                if (this.RunOperation(OperationInputArgument.Start) == TestState.Running)
                {
                    this.ReportStatus(this.CheckTestStatus());
                }
                else
                {
                    this.RaiseOperationError(RunOperationEventError.StartOperationFailed);
                }
            }
        }

        /// <summary>
        /// The parameter's display name and units, from the metadata.
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            int ecuType = this.GetECUType();
            IParameterDefinition definition = this.ecmServices.MetadataServices.ParameterDefinitions.GetParameterDefinition(ecuType, ToId(parameterId));
            if (definition == null)
            {
                return new ParameterDisplayInfo(parameterId, string.Empty);
            }

            return new ParameterDisplayInfo(
                this.ecmServices.MetadataServices.GetParameterDisplayNameInEnglish(definition.Id, ecuType),
                this.ecmServices.MetadataServices.GetUnitShortNameInEnglish(definition.UnitId));
        }

        /// <summary>
        /// The token's value as the ECM gives it, for display; the not-available text when it
        /// cannot be read (the failure is reported).
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            try
            {
                IParameter parameter = this.dataService.ReadParameter(ToId(tokenId));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return parameter.DisplayValue;
                }
            }
            catch (ECMServicesException ex)
            {
                HandleException(ex);
            }

            this.RaiseError(TestError.FailedToReadParameterData);
            return TestConstants.NotAvailable;
        }

        /// <summary>
        /// The test status the ECM reports; Unknown when it cannot be read (the failure is
        /// reported) or is none of the test's.
        /// </summary>
        public TestStatus CheckTestStatus()
        {
            try
            {
                IParameter parameter = this.dataService.ReadParameter(ToId(TestTokens.TestStatus));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    int value = Convert.ToInt32(parameter.RawValue, CultureInfo.InvariantCulture);
                    return Enum.IsDefined(typeof(TestStatus), value) ? (TestStatus)value : TestStatus.Unknown;
                }
            }
            catch (ECMServicesException ex)
            {
                HandleException(ex);
            }
            catch (FormatException ex)
            {
                HandleException(ex);
            }

            this.RaiseError(TestError.FailedToReadTestStatusEnum);
            return TestStatus.Unknown;
        }

        #endregion

        #region Private Methods

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The type of the test's ECU, by which the metadata knows its parameters.
        /// </summary>
        private int GetECUType()
        {
            IConnection connection = this.ecmServices.Connections.Get(ConnectionId);
            if (connection != null && connection.Systems != null)
            {
                foreach (ISystem system in connection.Systems)
                {
                    IECU ecu = system.GetECU(ModuleId);
                    if (ecu != null)
                    {
                        return ecu.ECUType;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Runs the test operation with its test state argument (start or stop) and the valve
        /// mode: Running when the ECM took it, else the state its answer means.
        /// </summary>
        private TestState RunOperation(OperationInputArgument argument)
        {
            IParameterValueGroup inputArgs = new Torlalor.INSITE.Kernel.DataServices.ParameterValueGroup();
            inputArgs.Add(TestTokens.TestStateToken, (int)argument);
            inputArgs.Add(TestTokens.TestMode, (int)this.SetUserInput);
            try
            {
                IGroup outParams;
                switch (this.dataService.ExecuteOperation(TestConstants.OperationID, inputArgs, out outParams))
                {
                    case TestConstants.OperationSuccess:
                        return TestState.Running;
                    case TestConstants.InvalidArguments:
                        return TestState.InvalidArguments;
                    case TestConstants.InvalidApplicationState:
                        return TestState.InvalidAppState;
                    default:
                        return TestState.OperationFailed;
                }
            }
            catch (ECMServicesException ex)
            {
                HandleException(ex);
                return TestState.OperationFailed;
            }
        }

        /// <summary>
        /// Reports a status when it differs from the last one reported.
        /// </summary>
        private void ReportStatus(TestStatus status)
        {
            if (this.lastStatus == status)
            {
                return;
            }

            this.lastStatus = status;
            this.TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(status));
        }

        private void StartMonitoring()
        {
            if (this.isMonitoring)
            {
                return;
            }

            this.isMonitoring = true;
            this.StartMonitor(TestTokens.TestStatus);
            foreach (string parameter in this.supportedMonitorParameters)
            {
                this.StartMonitor(parameter);
            }
        }

        private void StartMonitor(string token)
        {
            IMonitor monitor = this.monitorManager.GetMonitor(token);
            monitor.DataChanged += this.OnMonitorDataChanged;
            monitor.Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
        }

        private void StopMonitoring()
        {
            if (!this.isMonitoring || this.monitorManager == null)
            {
                return;
            }

            this.isMonitoring = false;
            this.StopMonitor(TestTokens.TestStatus);
            foreach (string parameter in this.supportedMonitorParameters)
            {
                this.StopMonitor(parameter);
            }
        }

        private void StopMonitor(string token)
        {
            IMonitor monitor = this.monitorManager.GetMonitor(token);
            monitor.Stop();
            monitor.DataChanged -= this.OnMonitorDataChanged;
        }

        /// <summary>
        /// A monitored token has a new value: the test status is read and reported when it
        /// changed, a monitor parameter's value is shown.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            try
            {
                if (e.ParameterToken == TestTokens.TestStatus)
                {
                    lock (this.stateLock)
                    {
                        if (this.isMonitoring)
                        {
                            this.ReportStatus(this.CheckTestStatus());
                        }
                    }
                }
                else
                {
                    this.MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(e.ParameterToken, this.GetDisplayValue(e.ParameterToken)));
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private void RaiseError(TestError error)
        {
            Logger.Log(MessageType.Error, GetType().Name + ": " + error);
            this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
        }

        private void RaiseOperationError(RunOperationEventError error)
        {
            Logger.Log(MessageType.Error, GetType().Name + ": " + error);
            this.ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(error));
        }

        #endregion
    }
}
