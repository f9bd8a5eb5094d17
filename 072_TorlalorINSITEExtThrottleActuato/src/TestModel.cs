using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.ExtThrottleActuatorInstallCalibrateTest
{
    /// <summary>
    /// The test's logic: runs the install/calibrate operation with the test state and the chosen
    /// mode to start and stop the test and reads the status the ECM reports; a status other than
    /// active ends the test. The status read while the test runs is reported on the thread that
    /// loaded the model (the page's).
    /// </summary>
    [Guid("6E2A7C41-0B5D-4F73-9C18-0720A5D3E001")]
    [ComVisible(true)]
    [ProgId("Torlalor.ExtThrottleActuatorInstallCalibrateTestModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TestModel : ECMTestHelper, ITestModel
    {
        private IECUDataService dataService;
        private int operationId;

        /// <summary>
        /// Whether the ECM's metadata has the test, taken once (when the page loads).
        /// </summary>
        private bool? supported;

        /// <summary>
        /// A window of the thread that loaded the model (the page's): the status read on the
        /// presenter's timer is handed to that thread through it.
        /// </summary>
        private Control invoker;

        public TestModel()
        {
            this.CurrentTestState = TestState.Initialize;
            this.TestStatus = TestStatus.Unknown;
        }

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler TestStopped;

        public event EventHandler<RunOperationEventArgs> RunActionCompleted;

        public TestStatus TestStatus { get; set; }

        public TestState CurrentTestState { get; set; }

        public int TestModeToken { get; set; }

        public int TestStateToken { get; set; }

        public int MonitorUpdateRate { get; set; }

        public TestMode? TestMode { get; set; }

        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                this.invoker = new Control();
                this.invoker.CreateControl();
                this.dataService = (IECUDataService)this.GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        protected override void UnLoad()
        {
            if (this.invoker != null)
            {
                this.invoker.Dispose();
                this.invoker = null;
            }

            base.UnLoad();
        }

        public void Initialize(int operationId, string operationName, object kernel)
        {
            this.operationId = operationId;
        }

        /// <summary>
        /// A running test stays running; else the test may start when the ECM's metadata has the
        /// test's status and mode (PreCondition), not otherwise (InvalidAppState).
        /// </summary>
        public TestState CheckPrecondition()
        {
            if (this.CurrentTestState == TestState.Running)
            {
                return this.CurrentTestState;
            }

            if (this.supported == null)
            {
                int ecuType = this.ECMServices.Connections.Get(this.ConnectionId).Systems[0].GetECU(this.ModuleId).ECUType;
                IParameterDefinitions definitions = this.ECMServices.MetadataServices.ParameterDefinitions;
                this.supported = definitions.IsParameterSupported(ecuType, ToId(TestTokens.TestStatus)) && definitions.IsParameterSupported(ecuType, TestTokens.TestModeToken);
            }

            this.CurrentTestState = this.supported.Value ? TestState.PreCondition : TestState.InvalidAppState;
            return this.CurrentTestState;
        }

        public TestState GetTestState(TestMode testMode)
        {
            return this.StartTest(testMode);
        }

        /// <summary>
        /// Runs the operation with the start state and the mode; the ECM's answer is reported
        /// (RunActionCompleted): taken, the test runs; refused for its arguments (1) or for the
        /// application (65533), or not reached, it does not. A mode other than Install or
        /// Calibrate is refused before anything is sent.
        /// </summary>
        public TestState StartTest(TestMode selectedTestMode)
        {
            if (this.CurrentTestState == TestState.Running)
            {
                return this.CurrentTestState;
            }

            if (!Enum.IsDefined(typeof(InstallCalibrateInputArgument), (int)selectedTestMode))
            {
                this.CurrentTestState = TestState.InvalidArgs;
                return this.CurrentTestState;
            }

            this.TestMode = selectedTestMode;
            int result = this.RunOperation(StartStopInputArgument.Start);
            if (result == TestConstants.OperationSuccess)
            {
                this.CurrentTestState = TestState.Running;
                this.OnRunActionCompleted(RunOperationEventError.None);
            }
            else if (result == TestConstants.InvalidApplicationState)
            {
                this.CurrentTestState = TestState.InvalidAppState;
                this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.InvalidApplicationState));
            }
            else
            {
                this.CurrentTestState = result == TestConstants.InvalidArgs ? TestState.InvalidArgs : TestState.OperationFailed;
                this.OnRunActionCompleted(result == TestConstants.InvalidArgs ? RunOperationEventError.InvalidArgs : RunOperationEventError.StartOperationFailed);
            }

            return this.CurrentTestState;
        }

        /// <summary>
        /// Runs the operation with the stop state; a stop the ECM does not take is reported and
        /// leaves the test running.
        /// </summary>
        public TestState StopTest()
        {
            if (this.RunOperation(StartStopInputArgument.Stop) != TestConstants.OperationSuccess)
            {
                this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.StopOperationFailed));
                return this.CurrentTestState;
            }

            this.CurrentTestState = TestState.Stopped;
            this.TestStopped?.Invoke(this, EventArgs.Empty);
            return this.CurrentTestState;
        }

        public void Stop()
        {
            if (this.CurrentTestState == TestState.Running)
            {
                this.StopTest();
            }
        }

        /// <summary>
        /// Reads the status the ECM reports and keeps it; Unknown when it cannot be read (the
        /// failure is reported) or is none of the test's.
        /// </summary>
        public TestStatus CheckTestStatus()
        {
            int value;
            if (!this.TryReadValue(ToId(TestTokens.TestStatus), out value))
            {
                this.TestStatus = TestStatus.Unknown;
                this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.FailedToReadTestStatusEnum));
                return this.TestStatus;
            }

            this.TestStatus = Enum.IsDefined(typeof(TestStatus), value) && value >= 0 ? (TestStatus)value : TestStatus.Unknown;
            return this.TestStatus;
        }

        /// <summary>
        /// Reads the status token (on any thread) while the test runs and hands it to the page's
        /// thread: reported there, a status other than active ends the test; a status that cannot
        /// be read is reported as an error.
        /// </summary>
        public void GetKeys(string token)
        {
            if (this.CurrentTestState != TestState.Running)
            {
                return;
            }

            int value;
            bool read = this.TryReadValue(ToId(token), out value);
            Control target = this.invoker;
            if (target == null || !target.IsHandleCreated || target.IsDisposed)
            {
                return;
            }

            target.BeginInvoke((MethodInvoker)delegate
            {
                if (this.CurrentTestState != TestState.Running)
                {
                    return;
                }

                if (!read)
                {
                    this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.FailedToReadTestStatusEnum));
                    return;
                }

                this.TestStatus = Enum.IsDefined(typeof(TestStatus), value) && value >= 0 ? (TestStatus)value : TestStatus.Unknown;
                if (this.TestStatus != TestStatus.Active && this.TestStatus != TestStatus.Unknown)
                {
                    this.CurrentTestState = TestState.Stopped;
                }

                this.TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(this.TestStatus));
            });
        }

        public bool IsSimulatorConnection()
        {
            return this.ECMServices.Connections.Get(this.ConnectionId).ConnectionType == ConnectionType.Simulator;
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private bool TryReadValue(int token, out int value)
        {
            value = 0;
            try
            {
                IParameter parameter = this.dataService.ReadParameter(token);
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    value = Convert.ToInt32(Convert.ToDouble(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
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
        /// Runs the test's operation with the test state and the mode; the ECM's result code (-1
        /// when it could not be reached).
        /// </summary>
        private int RunOperation(StartStopInputArgument state)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(this.TestStateToken, (int)state);
                inputArgs.Add(this.TestModeToken, (int)(InstallCalibrateInputArgument)this.TestMode.GetValueOrDefault());
                IGroup outParams;
                return this.dataService.ExecuteOperation(this.operationId, inputArgs, out outParams);
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return -1;
            }
        }

        private void OnRunActionCompleted(RunOperationEventError error)
        {
            this.RunActionCompleted?.Invoke(this, new RunOperationEventArgs(error));
            if (error != RunOperationEventError.None)
            {
                this.ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(error));
            }
        }
    }
}
