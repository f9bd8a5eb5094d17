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

namespace Torlalor.INSITE.CoolingFansControlTest
{
    /// <summary>
    /// The test's logic: runs the cooling fans control operation with the test state and the modes
    /// picked for cooling fan set 1 and set 2 to start and stop the override and, while it runs,
    /// follows the status the ECM reports through the kernel's monitors; a status other than active
    /// ends it. Its events are raised on the thread that loaded it (the page's).
    /// </summary>
    [Guid("446521AC-223D-44DD-B11F-6A9B5AD293C5")]
    [ComVisible(true)]
    [ProgId("Torlalor.CoolingFansControlTestModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TestModel : ECMTestHelper, ITestModel
    {
        /// <summary>
        /// How often the status monitor polls (0: the monitor's own rate) and reports (ms).
        /// </summary>
        private const int MonitorPollingRate = 0;
        private const int MonitorUpdateRate = 1000;

        private IECUDataService dataService;
        private IMonitorManager monitorManager;
        private IMonitor statusMonitor;

        /// <summary>
        /// The modes the running override was started with; the stop sends them again.
        /// </summary>
        private List<TestMode> runningModes;

        /// <summary>
        /// A window of the thread that loaded the model (the page's): the monitor's values are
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
                this.CurrentTestState = TestState.Precondition;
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
        /// Runs the operation with the start argument and a mode for each fan set; once the ECM
        /// accepts it, the status it reports is taken and, while that is active, followed. A mode
        /// not picked (or not one for each set) sends nothing (InvalidArgState); a running override
        /// is not started again.
        /// </summary>
        public TestState StartTest(List<TestMode> testModes)
        {
            if (this.CurrentTestState == TestState.Running)
            {
                return this.CurrentTestState;
            }

            if (testModes == null || testModes.Count != 2 || testModes.Contains(TestMode.NoTestSelected))
            {
                this.CurrentTestState = TestState.InvalidArgState;
                return this.CurrentTestState;
            }

            if (!this.RunOperation(OperationInputArgument.Start, testModes))
            {
                this.CurrentTestState = TestState.OperationFailed;
                this.ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.StartOperationFailed));
                return this.CurrentTestState;
            }

            this.runningModes = new List<TestMode>(testModes);
            this.CurrentTestState = TestState.Running;
            this.FollowStatus(this.CheckTestStatus());
            if (this.CurrentTestState == TestState.Running)
            {
                this.statusMonitor = this.monitorManager.GetMonitor(TestTokens.TestStatus);
                this.statusMonitor.Start(MonitorPollingRate, MonitorUpdateRate);
            }

            return this.CurrentTestState;
        }

        /// <summary>
        /// Runs the operation with the stop argument (and the modes it was started with); the
        /// status the ECM then reports is taken. A stop the ECM does not take is reported and leaves
        /// the override running.
        /// </summary>
        public TestState StopTest()
        {
            if (this.CurrentTestState != TestState.Running)
            {
                return this.CurrentTestState;
            }

            if (!this.RunOperation(OperationInputArgument.Stop, this.runningModes))
            {
                this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.StopOperationFailed));
                return this.CurrentTestState;
            }

            this.EndTest();
            this.CheckTestStatus();
            return this.CurrentTestState;
        }

        /// <summary>
        /// The parameter's display name and unit from the ECM's metadata; empty when the metadata
        /// does not have it (the failure is reported).
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            try
            {
                IMetadataServices metadata = this.ECMServices.MetadataServices;
                int ecuType = this.ECMServices.Connections.Get(this.ConnectionId).Systems[0].GetECU(this.ModuleId).ECUType;
                IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, ToId(parameterId));
                if (definition != null)
                {
                    return new ParameterDisplayInfo(metadata.GetParameterDisplayNameInEnglish(ToId(parameterId), ecuType), metadata.GetUnitShortNameInEnglish(definition.UnitId));
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }

            this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.FailedToReadParameterData));
            return new ParameterDisplayInfo(string.Empty, string.Empty);
        }

        /// <summary>
        /// Reads the status the ECM reports, keeps it and reports it; one that cannot be read is
        /// reported and the last one kept.
        /// </summary>
        public TestStatus CheckTestStatus()
        {
            try
            {
                IParameter parameter = this.dataService.ReadParameter(ToId(TestTokens.TestStatus));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    this.TestStatus = (TestStatus)ToInt(parameter.RawValue);
                    this.TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(this.TestStatus));
                    return this.TestStatus;
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }

            this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.FailedToReadTestStatusEnum));
            return this.TestStatus;
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private static int ToInt(object rawValue)
        {
            return Convert.ToInt32(Convert.ToDouble(Convert.ToString(rawValue, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Runs the operation with its test state and the fan sets' modes; true when the ECM
        /// accepted it.
        /// </summary>
        private bool RunOperation(OperationInputArgument argument, List<TestMode> testModes)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(TestTokens.TestStateToken, (int)argument);
                inputArgs.Add(ToId(TestTokens.Cooling_Fan_Set_1), (int)testModes[0]);
                inputArgs.Add(ToId(TestTokens.Cooling_Fan_Set_2), (int)testModes[1]);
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
        /// A status other than active (inactive, or the supply voltage too low) ends a running
        /// override.
        /// </summary>
        private void FollowStatus(TestStatus reported)
        {
            if (this.CurrentTestState == TestState.Running && reported != TestStatus.ACTIVE)
            {
                this.EndTest();
            }
        }

        private void EndTest()
        {
            this.StopMonitoring();
            this.CurrentTestState = TestState.Stopped;
            this.TestStopped?.Invoke(this, EventArgs.Empty);
        }

        private void StopMonitoring()
        {
            IMonitor monitor = this.statusMonitor;
            this.statusMonitor = null;
            try
            {
                monitor?.Stop();
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        /// <summary>
        /// The status the monitor reports, handed to the page's thread; one that comes after the
        /// override ended is dropped.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            if (e.ParameterToken != TestTokens.TestStatus)
            {
                return;
            }

            TestStatus reported = (TestStatus)ToInt(e.Value);
            Control target = this.invoker;
            if (target == null || !target.IsHandleCreated || target.IsDisposed)
            {
                return;
            }

            target.BeginInvoke((MethodInvoker)delegate
            {
                if (this.CurrentTestState == TestState.Running)
                {
                    this.TestStatus = reported;
                    this.TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(reported));
                    this.FollowStatus(reported);
                }
            });
        }
    }
}
