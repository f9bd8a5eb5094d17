namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    using System;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Torlalor.INSITE.CNL.Factory;
    using Torlalor.INSITE.CNL.Monitors;
    using Torlalor.INSITE.Kernel.DataServices;
    using Torlalor.INSITE.Kernel.ECMServicesAPI;
    using Torlalor.JALNOTEC.CNL.SpecialFeatures;
    using DeactivateStatus = Torlalor.INSITE.CylinderBankCutoutTest.CylinderCutoutDeactivateTestStatus;
    using EcmTestStatus = Torlalor.INSITE.CylinderBankCutoutTest.TestStatus;
    using MaskOverrideStatus = Torlalor.INSITE.CylinderBankCutoutTest.CylinderCutoutMaskOverrideTestStatus;
    using OperationInputArgument = Torlalor.INSITE.CylinderBankCutoutTest.OperationInputArgument;
    using ReadError = Torlalor.INSITE.CylinderBankCutoutTest.TestError;
    using RunOperationEventError = Torlalor.INSITE.CylinderBankCutoutTest.RunOperationEventError;
    using TestState = Torlalor.INSITE.CylinderBankCutoutTest.TestState;

    /// <summary>
    /// The test's logic on the ECM: once the user has taken in the cautions, each sub-test starts
    /// its cutout on the chosen bank (the deactivate cutout with the thermal management deactivate
    /// operation, the mask override with the cylinder cutout mask override operation) and takes
    /// the ECM's answer as its result; the ECM's cylinder cutout test status and the mask override
    /// response are followed once a second. The run completes when the ECM has ended its cutouts
    /// once both sub-tests have an answer. Its events are raised on the thread that loaded it (the
    /// page's).
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("E29C0FEC-2800-4B54-9B4F-FDBEBE9089A2")]
    [ProgId("Torlalor.CylinderBankCutoutTestModel.1")]
    public class TestModel : ECMTestHelper, ITestModel
    {
        private static readonly string MaskOverrideResponse = TestTokens.CylinderCutoutMaskToken.ToString(CultureInfo.InvariantCulture);

        private IECUDataService dataService;
        private IMonitorManager monitorManager;
        private bool monitoring;

        /// <summary>
        /// A window of the thread that loaded the model (the page's): the monitors' values are
        /// handed to that thread through it.
        /// </summary>
        private Control invoker;

        private TestState state = TestState.Initialize;
        private bool completed;
        private EcmTestStatus ecmTestStatus = EcmTestStatus.Unknown;
        private BankSelectedForCutout selectedBank;
        private DeactivateStatus deactivateResult = DeactivateStatus.Unknown;
        private MaskOverrideStatus maskOverrideResult = MaskOverrideStatus.Unknown;

        /// <summary>
        /// The position of the bank each sub-test's cutout was started on, -1 while none runs.
        /// </summary>
        private int deactivateBank = -1;
        private int maskOverrideBank = -1;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> RunOperationCompleted;

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<DeactivateTestStatusUpdatedEventArgs> DeactivateTestStatusUpdated;

        public event EventHandler<MaskOverrideStatusUpdatedEventArgs> MaskOverrideStatusUpdated;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public TestAnswers TestAnswer { get; set; }

        public TestStatus TestResult
        {
            get { return new TestStatus(this.ecmTestStatus, this.selectedBank, this.PassResult, this.completed); }
        }

        /// <summary>
        /// Passed when the ECM carried out both sub-tests, failed once it answered one otherwise.
        /// </summary>
        private TestPassResult PassResult
        {
            get
            {
                if ((this.deactivateResult != DeactivateStatus.Unknown && this.deactivateResult != DeactivateStatus.ACTIVE)
                    || (this.maskOverrideResult != MaskOverrideStatus.Unknown && this.maskOverrideResult != MaskOverrideStatus.ACTIVE))
                {
                    return TestPassResult.Failed;
                }

                return this.deactivateResult == DeactivateStatus.ACTIVE && this.maskOverrideResult == MaskOverrideStatus.ACTIVE
                    ? TestPassResult.Passed : TestPassResult.NotRun;
            }
        }

        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                this.invoker = new Control();
                this.invoker.CreateControl();
                this.dataService = (IECUDataService)GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
                this.monitorManager = (IMonitorManager)GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
                this.monitorManager.DataChanged += this.OnMonitorDataChanged;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// A run left going is stopped: its cutouts end on the ECM.
        /// </summary>
        protected override void UnLoad()
        {
            this.StopTest();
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

        public bool IsCommunicatingWithECM()
        {
            try
            {
                IConnection connection = ECMServices == null ? null : ECMServices.Connections.Get(ConnectionId);
                return connection != null && connection.IsConnected && this.dataService != null;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return false;
            }
        }

        public int MonitorReadOnlyValue(string token, out int value)
        {
            value = 0;
            try
            {
                IParameter parameter = this.dataService.ReadParameter(int.Parse(token, CultureInfo.InvariantCulture));
                if (parameter.LastReadStatus != ECMServicesErrorCodes.NoError)
                {
                    return (int)parameter.LastReadStatus;
                }

                value = ToInt(parameter.RawValue);
                return TestConstants.OperationSuccess;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return (int)ReadError.FailedToReadParameterData;
            }
        }

        public BankSelectedForCutout MonitorValue(string token, out int value)
        {
            if (this.MonitorReadOnlyValue(token, out value) != TestConstants.OperationSuccess)
            {
                this.OnErrorOccurred(ErrorType.WarningExceptionErrorForAllTest, StringTokens.FailedToReadParameterData);
            }

            return (BankSelectedForCutout)value;
        }

        /// <summary>
        /// Starts a run on the bank the ECM has selected for cutout, its sub-tests yet to run; a
        /// caution the user has not taken in holds it at its precondition, and no cutout starts.
        /// </summary>
        public void TestStart(bool wiresFromHarnessMayBeLoose, bool thermalManagementIsTurnedOff)
        {
            if (!wiresFromHarnessMayBeLoose || !thermalManagementIsTurnedOff)
            {
                this.state = TestState.Precondition;
                this.OnErrorOccurred(ErrorType.InformationNotification, StringTokens.PreTestCautionNotVerified);
                return;
            }

            int bank;
            this.selectedBank = this.MonitorValue(TestTokens.CylinderCutoutTestEnable, out bank);
            this.deactivateResult = DeactivateStatus.Unknown;
            this.maskOverrideResult = MaskOverrideStatus.Unknown;
            this.completed = false;
            this.state = TestState.Running;
            this.ecmTestStatus = this.ReadTestStatus();
            this.ReportMaskOverrideResponse();
            this.StartMonitoring();
        }

        /// <summary>
        /// Ends the run: the cutouts it started are stopped on the ECM (one the ECM does not stop
        /// is reported).
        /// </summary>
        public void StopTest()
        {
            this.StopMonitoring();
            if (this.state == TestState.Running)
            {
                this.StopCutout(TestConstants.OperationIDForThermalManagementDeactivate, ref this.deactivateBank);
                this.StopCutout(TestConstants.OperationIDForCylinderCutoutMaskOverride, ref this.maskOverrideBank);
                this.state = TestState.Stopped;
            }
        }

        /// <summary>
        /// A bank chosen anew: its sub-tests are yet to run.
        /// </summary>
        public void InitialStatusUpdate(BankSelectedForCutout bank)
        {
            this.selectedBank = bank;
            this.deactivateResult = DeactivateStatus.Unknown;
            this.maskOverrideResult = MaskOverrideStatus.Unknown;
            this.DeactivateTestStatusUpdated?.Invoke(this, new DeactivateTestStatusUpdatedEventArgs(new CylinderCutoutDeactivateTestStatus(this.deactivateResult)));
            this.MaskOverrideStatusUpdated?.Invoke(this, new MaskOverrideStatusUpdatedEventArgs(new CylinderCutoutMaskOverrideTestStatus(this.maskOverrideResult)));
            this.TakeTestStatus(this.ReadTestStatus(), true);
        }

        public void DeactivateCynliderCutout(int cylindersSelectedForCutout)
        {
            if (!this.StartCutout(TestConstants.OperationIDForThermalManagementDeactivate, cylindersSelectedForCutout))
            {
                return;
            }

            this.deactivateBank = cylindersSelectedForCutout;
            DeactivateStatus answer;
            if (this.TryReadStatus(TestTokens.CylinderCutoutDeactivateTestStatus, out answer))
            {
                this.deactivateResult = answer;
                this.DeactivateTestStatusUpdated?.Invoke(this, new DeactivateTestStatusUpdatedEventArgs(new CylinderCutoutDeactivateTestStatus(answer)));
            }

            this.TakeTestStatus(this.ReadTestStatus(), true);
        }

        public void MaskOverrideCylinderCutout(int cylindersSelectedForCutout)
        {
            if (!this.StartCutout(TestConstants.OperationIDForCylinderCutoutMaskOverride, cylindersSelectedForCutout))
            {
                return;
            }

            this.maskOverrideBank = cylindersSelectedForCutout;
            MaskOverrideStatus answer;
            if (this.TryReadStatus(TestTokens.CylinderCutoutMaskOverrideStatus, out answer))
            {
                this.maskOverrideResult = answer;
                this.MaskOverrideStatusUpdated?.Invoke(this, new MaskOverrideStatusUpdatedEventArgs(new CylinderCutoutMaskOverrideTestStatus(answer)));
            }

            this.ReportMaskOverrideResponse();
            this.TakeTestStatus(this.ReadTestStatus(), true);
        }

        /// <summary>
        /// Starts a sub-test's cutout; only a run started with the cautions taken in starts one.
        /// </summary>
        private bool StartCutout(int operationId, int bankPosition)
        {
            if (this.state != TestState.Running)
            {
                this.OnErrorOccurred(ErrorType.InformationNotification, StringTokens.PreTestCautionNotVerified);
                return false;
            }

            if (!this.RunOperation(operationId, OperationInputArgument.Start, bankPosition))
            {
                this.RunOperationCompleted?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.StartOperationFailed));
                return false;
            }

            return true;
        }

        private void StopCutout(int operationId, ref int bankPosition)
        {
            if (bankPosition < 0)
            {
                return;
            }

            if (this.RunOperation(operationId, OperationInputArgument.Stop, bankPosition))
            {
                bankPosition = -1;
            }
            else
            {
                this.RunOperationCompleted?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.StopOperationFailed));
            }
        }

        /// <summary>
        /// Runs a cutout operation with its test state and the bank, which the ECM numbers from 1
        /// (as the sections of its service file) where the page counts from 0. True when the ECM
        /// ran it.
        /// </summary>
        private bool RunOperation(int operationId, OperationInputArgument argument, int bankPosition)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(TestTokens.TestStateToken, (int)argument);
                inputArgs.Add(int.Parse(TestTokens.CylinderCutoutTestEnable, CultureInfo.InvariantCulture), bankPosition + TestConstants.OffsetForInputArg);
                IGroup outParams;
                return this.dataService.ExecuteOperation(operationId, inputArgs, out outParams) == TestConstants.OperationSuccess;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// A status the ECM gives, when it is one of the status's values; a status that cannot be
        /// read, or none of them, is reported.
        /// </summary>
        private bool TryReadStatus<T>(string token, out T status) where T : struct
        {
            status = default(T);
            int value;
            if (this.MonitorReadOnlyValue(token, out value) != TestConstants.OperationSuccess || !Enum.IsDefined(typeof(T), value))
            {
                this.OnErrorOccurred(ErrorType.WarningExceptionErrorForAllTest, StringTokens.FailedToReadTestStatusEnum);
                return false;
            }

            status = (T)Enum.ToObject(typeof(T), value);
            return true;
        }

        private EcmTestStatus ReadTestStatus()
        {
            EcmTestStatus status;
            return this.TryReadStatus(TestTokens.CylinderCutoutTestStatus, out status) ? status : EcmTestStatus.Unknown;
        }

        /// <summary>
        /// Takes the ECM's cylinder cutout test status: a new one, or any after a sub-test's
        /// answer, is reported. The run completes when the ECM has ended its cutouts once both
        /// sub-tests have an answer.
        /// </summary>
        private void TakeTestStatus(EcmTestStatus status, bool report)
        {
            report |= status != this.ecmTestStatus;
            this.ecmTestStatus = status;
            if (this.state == TestState.Running && status == EcmTestStatus.INACTIVE
                && this.deactivateResult != DeactivateStatus.Unknown && this.maskOverrideResult != MaskOverrideStatus.Unknown)
            {
                this.StopMonitoring();
                this.state = TestState.Stopped;
                this.completed = true;
                report = true;
            }

            if (report)
            {
                this.TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(this.TestResult));
            }
        }

        private void ReportMaskOverrideResponse()
        {
            try
            {
                IParameter parameter = this.dataService.ReadParameter(TestTokens.CylinderCutoutMaskToken);
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    this.MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(MaskOverrideResponse, parameter.DisplayValue));
                    return;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }

            this.OnErrorOccurred(ErrorType.WarningExceptionErrorForAllTest, StringTokens.FailedToReadParameterData);
        }

        private void StartMonitoring()
        {
            try
            {
                this.monitorManager.GetMonitor(TestTokens.CylinderCutoutTestStatus).Start(TestConstants.MonitorUpdateRate, TestConstants.MonitorUpdateRate);
                this.monitorManager.GetMonitor(MaskOverrideResponse).Start(TestConstants.MonitorUpdateRate, TestConstants.MonitorUpdateRate);
                this.monitoring = true;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private void StopMonitoring()
        {
            if (!this.monitoring)
            {
                return;
            }

            this.monitoring = false;
            try
            {
                this.monitorManager.GetMonitor(TestTokens.CylinderCutoutTestStatus).Stop();
                this.monitorManager.GetMonitor(MaskOverrideResponse).Stop();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// The monitored values, handed to the page's thread; values that come after the run ended
        /// are dropped.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            this.Post(() =>
            {
                if (this.state != TestState.Running)
                {
                    return;
                }

                if (e.ParameterToken == MaskOverrideResponse)
                {
                    this.MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(e.ParameterToken, ToInt(e.Value).ToString(CultureInfo.InvariantCulture)));
                }
                else if (e.ParameterToken == TestTokens.CylinderCutoutTestStatus)
                {
                    int value = ToInt(e.Value);
                    this.TakeTestStatus(Enum.IsDefined(typeof(EcmTestStatus), value) ? (EcmTestStatus)value : EcmTestStatus.Unknown, false);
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

        private void OnErrorOccurred(ErrorType errorType, StringTokens errorID)
        {
            this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(new TestError(errorType, errorID)));
        }

        private static int ToInt(object rawValue)
        {
            return Convert.ToInt32(Convert.ToDouble(Convert.ToString(rawValue, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
        }
    }
}
