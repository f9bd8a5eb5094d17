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
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.AftertreatmentDEFDoserAccuracyTest
{
    /// <summary>
    /// Model of the DEF doser accuracy test: runs the test's start and stop operations on the ECM
    /// through the helper's ECU data service, and while the test runs follows its status token and
    /// the monitored DEF values through the helper's monitor manager. The first start runs the
    /// preconditioning (the doser is primed); once the ECM reports it completed, a second start
    /// runs the dosing. A status that ends the test (completed, an abort, an unknown status) stops
    /// following it. The monitors' values are read on the monitor's thread; the events are raised
    /// on the page's.
    /// </summary>
    [Guid("F05EE88B-2F70-4B7B-9481-D514CA5AF94B")]
    [ComVisible(true)]
    [ProgId("Torlalor.AftertreatmentDEFDoserAccuracyTestModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TestModel : ECMTestHelper, ITestModel
    {
        #region Fields

        private readonly List<string> supportedMonitorParameters = new List<string>();

        private IDataService dataService;

        private IMonitorManager monitorManager;

        private IECMServices ecmServices;

        /// <summary>
        /// The last status reported, so that a status is reported when it changes.
        /// </summary>
        private TestStatus lastStatus = TestStatus.Unknown;

        private bool isMonitoring;

        /// <summary>
        /// A control of the page's thread, made in Load: the events are raised through it.
        /// </summary>
        private Control uiThread;

        #endregion

        #region Events

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler TestStopped;

        #endregion

        /// <summary>
        /// Parameterless constructor so the class can be created through COM by its ProgId.
        /// </summary>
        public TestModel()
        {
            CurrentTestState = TestState.Initialize;
        }

        #region Properties

        /// <summary>
        /// The monitors the ECM's metadata supports (set by SetMonitorParameters), in the grid's
        /// order.
        /// </summary>
        public List<string> SupportedMonitorParametersList
        {
            get { return supportedMonitorParameters; }
        }

        public TestState CurrentTestState { get; set; }

        #endregion

        #region Helper

        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                monitorManager = GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager,
                    new Version(1, 0), true) as IMonitorManager;
                dataService = GetSubSystem(typeof(IDataService), SubSystemIDs.DataService,
                    new Version(1, 1), true) as IDataService;
                ecmServices = GetSubSystem(typeof(IECMServices), SubSystemIDs.ECMServices,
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
                StopMonitoring();
                if (uiThread != null)
                {
                    uiThread.Dispose();
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        #endregion

        #region ITestModel

        /// <summary>
        /// Readies the test on the page's thread and reports the status the ECM holds.
        /// </summary>
        public void Load()
        {
            if (uiThread == null)
            {
                uiThread = new Control();
                uiThread.CreateControl();
            }
            CurrentTestState = TestState.Initialize;
            lastStatus = TestStatus.Unknown;
            ReportStatus(CheckTestStatus());
        }

        /// <summary>
        /// The monitors the ECM's metadata supports, of the test's candidates.
        /// </summary>
        public void SetMonitorParameters()
        {
            supportedMonitorParameters.Clear();
            int ecuType = GetECUType();
            foreach (string token in TestConstants.MonitorParameters)
            {
                if (ecmServices.MetadataServices.ParameterDefinitions.IsParameterSupported(ecuType, ToId(token)))
                {
                    supportedMonitorParameters.Add(token);
                }
            }
        }

        /// <summary>
        /// Starts the preconditioning, or, once the ECM has completed it, the dosing. A test under
        /// way otherwise is not started again (InvalidAppState); an operation the ECM refuses
        /// leaves the test as it was (InvalidArguments, InvalidAppState); one that fails is
        /// reported and ends the test (OperationFailed).
        /// </summary>
        public TestState StartTest()
        {
            TestState next;
            if (CurrentTestState == TestState.Precondition && lastStatus == TestStatus.PreconditioningCompleted)
            {
                next = TestState.Running;
            }
            else if (IsActive)
            {
                return TestState.InvalidAppState;
            }
            else
            {
                next = TestState.Precondition;
            }

            int response;
            if (!RunOperation(OperationInputArgument.Start, out response))
            {
                EndTest(TestState.OperationFailed);
                Raise(() => ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.StartOperationFailed)));
                return TestState.OperationFailed;
            }
            if (response == TestConstants.InvalidArg)
            {
                return TestState.InvalidArguments;
            }
            if (response == TestConstants.InvalidApplicationState)
            {
                return TestState.InvalidAppState;
            }

            CurrentTestState = next;
            if (next == TestState.Precondition)
            {
                ReportStatus(TestStatus.TestOperationInitiated);
                StartMonitoring();
            }
            ReportStatus(CheckTestStatus());
            return CurrentTestState;
        }

        /// <summary>
        /// Stops a test under way on the ECM; a test that does not run is left as it is. When the
        /// ECM does not stop it, that is reported and it stays under way.
        /// </summary>
        public TestState StopTest()
        {
            if (!IsActive)
            {
                return CurrentTestState;
            }

            int response;
            if (!RunOperation(OperationInputArgument.Stop, out response) || response != TestConstants.OperationSuccess)
            {
                Raise(() => ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.StopOperationFailed)));
                return TestState.OperationFailed;
            }

            EndTest(TestState.Stopped);
            ReportStatus(CheckTestStatus());
            return CurrentTestState;
        }

        /// <summary>
        /// The parameter's display name and units, from the metadata.
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            int ecuType = GetECUType();
            IParameterDefinition definition = ecmServices.MetadataServices.ParameterDefinitions.GetParameterDefinition(ecuType, ToId(parameterId));
            if (definition == null)
            {
                return new ParameterDisplayInfo(parameterId, string.Empty);
            }

            return new ParameterDisplayInfo(
                ecmServices.MetadataServices.GetParameterDisplayNameInEnglish(definition.Id, ecuType),
                ecmServices.MetadataServices.GetUnitShortNameInEnglish(definition.UnitId));
        }

        /// <summary>
        /// The token's value as the ECM gives it, for display; when it cannot be read, that is
        /// reported and NoValue shown.
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            try
            {
                IParameter parameter = dataService.ReadParameter(ToId(tokenId));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return parameter.DisplayValue;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }

            RaiseError(TestError.FailedToReadParameterData);
            return TestConstants.NoValue;
        }

        /// <summary>
        /// The test status the ECM reports; a number the test does not know is Unknown. When it
        /// cannot be read, that is reported and Unknown returned.
        /// </summary>
        public TestStatus CheckTestStatus()
        {
            try
            {
                IParameter parameter = dataService.ReadParameter(ToId(TestConstants.TestStatusToken));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    int value = Convert.ToInt32(parameter.RawValue, CultureInfo.InvariantCulture);
                    return Enum.IsDefined(typeof(TestStatus), value) ? (TestStatus)value : TestStatus.Unknown;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }

            RaiseError(TestError.FailedToReadTestStatusEnum);
            return TestStatus.Unknown;
        }

        #endregion

        #region Private Methods

        private bool IsActive
        {
            get { return CurrentTestState == TestState.Precondition || CurrentTestState == TestState.Running; }
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The type of the test's ECU, by which the metadata knows its parameters.
        /// </summary>
        private int GetECUType()
        {
            IConnection connection = ecmServices.Connections.Get(ConnectionId);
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
        /// Runs the start or the stop operation (neither takes an argument); false when it could
        /// not be run.
        /// </summary>
        private bool RunOperation(OperationInputArgument argument, out int response)
        {
            response = TestConstants.OperationSuccess;
            try
            {
                IGroup outParams;
                int operationId = argument == OperationInputArgument.Start ? TestConstants.StartOperationId : TestConstants.StopOperationId;
                response = dataService.ExecuteOperation(operationId, new ParameterValueGroup(), out outParams);
                return true;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Reports a status that has changed. While the test is under way, a status that ends it
        /// stops following the ECM.
        /// </summary>
        private void ReportStatus(TestStatus status)
        {
            if (status == lastStatus)
            {
                return;
            }

            lastStatus = status;
            Raise(() => TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(status)));
            if (IsActive && EndsTest(status))
            {
                EndTest(TestState.Stopped);
            }
        }

        private static bool EndsTest(TestStatus status)
        {
            switch (status)
            {
                case TestStatus.Inactive:
                case TestStatus.ActiveFault:
                case TestStatus.DoserLostPressure:
                case TestStatus.EngineStopped:
                case TestStatus.LowTankLevel:
                case TestStatus.LowTankTemperature:
                case TestStatus.RetryLimitReached:
                case TestStatus.TestCompleted:
                case TestStatus.Unknown:
                    return true;
                default:
                    return false;
            }
        }

        private void EndTest(TestState state)
        {
            bool wasActive = IsActive;
            StopMonitoring();
            CurrentTestState = state;
            if (wasActive)
            {
                Raise(() => TestStopped?.Invoke(this, EventArgs.Empty));
            }
        }

        private void StartMonitoring()
        {
            if (isMonitoring)
            {
                return;
            }

            isMonitoring = true;
            monitorManager.GetMonitor(TestConstants.TestStatusToken).Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
            foreach (string token in supportedMonitorParameters)
            {
                monitorManager.GetMonitor(token).Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
            }
            monitorManager.DataChanged += OnMonitorDataChanged;
        }

        private void StopMonitoring()
        {
            if (!isMonitoring || monitorManager == null)
            {
                return;
            }

            isMonitoring = false;
            monitorManager.DataChanged -= OnMonitorDataChanged;
            monitorManager.GetMonitor(TestConstants.TestStatusToken).Stop();
            foreach (string token in supportedMonitorParameters)
            {
                monitorManager.GetMonitor(token).Stop();
            }
        }

        /// <summary>
        /// A monitored token has a new value (on the monitor's thread): the status is read and
        /// reported on the page's thread when the test still runs, a monitor's value is shown.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            try
            {
                if (e.ParameterToken == TestConstants.TestStatusToken)
                {
                    TestStatus status = CheckTestStatus();
                    Raise(() =>
                    {
                        if (IsActive)
                        {
                            ReportStatus(status);
                        }
                    });
                }
                else
                {
                    string value = GetDisplayValue(e.ParameterToken);
                    Raise(() => MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(e.ParameterToken, value)));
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
            Raise(() => ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error)));
        }

        /// <summary>
        /// Runs on the page's thread: at once when called there (or before Load), else queued.
        /// </summary>
        private void Raise(Action raise)
        {
            Control control = uiThread;
            if (control == null || !control.InvokeRequired)
            {
                raise();
            }
            else if (!control.IsDisposed)
            {
                control.BeginInvoke(raise);
            }
        }

        #endregion
    }
}
