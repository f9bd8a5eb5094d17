using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.VGT2ElectronicActuatorInstallAndCalibration
{
    /// <summary>
    /// The test's logic: runs the test operation (285) with the test state and the procedure
    /// (TestMode: install, calibrate, or none to start the test), follows the status the ECM
    /// reports while a step runs (a status other than active ends it) and writes the results to
    /// the log and IAC files. Its events are raised on the thread that loaded it (the page's).
    /// </summary>
    [Guid("0540A7C2-5E31-4B9D-8F26-4C1E9B05A001")]
    [ComVisible(true)]
    [ProgId("Torlalor.VGT2ElectronicActuatorInstallAndCalibrationModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TestModel : ECMTestHelper, ITestModel
    {
        /// <summary>
        /// The results: the ECM and engine the test ran on, and the status.
        /// </summary>
        private static readonly string[] ResultTokens =
        {
            TestTokens.ECMCode, TestTokens.EngineSerialNumber, TestTokens.EngineHours, TestTokens.EngineDistance, TestTokens.TestStatus
        };

        private IECUDataService dataService;
        private IMonitorManager monitorManager;
        private IMonitor statusMonitor;
        private int updateCount;

        /// <summary>
        /// The procedure that ran last: a retry runs it again.
        /// </summary>
        private TestMode lastMode = TestMode.InstallSelected;

        /// <summary>
        /// A window of the page's thread: the monitor's readings are handed to that thread.
        /// </summary>
        private Control invoker;

        public TestModel()
        {
            this.CurrentTestState = TestState.Initialize;
            this.TestStatus = TestStatus.Unknown;
            this.TestStatusValue = TestStatus.Default;
        }

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler TestStopped;

        public event EventHandler AICTestCompleted;

        public event EventHandler ShowProgressBar;

        public event EventHandler CloseProgressBar;

        public TestStatus TestStatus { get; set; }

        public TestState CurrentTestState { get; set; }

        public TestStatus TestStatusValue { get; set; }

        public string RegKeyPath { get; private set; }

        public bool IsMonitorFailed { get; private set; }

        public bool PauseForCompletion { get; set; }

        protected override void Init(string regKeyPath)
        {
            this.RegKeyPath = regKeyPath;
            try
            {
                base.Init(regKeyPath);
                this.invoker = new Control();
                this.invoker.CreateControl();
                this.dataService = (IECUDataService)this.GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
                this.monitorManager = (IMonitorManager)this.GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
                this.monitorManager.DataChanged += this.OnMonitorDataChanged;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        protected override void UnLoad()
        {
            this.UnloadParameters();
            if (this.invoker != null)
            {
                this.invoker.Dispose();
            }

            base.UnLoad();
        }

        public TestState GetTestState()
        {
            return this.CurrentTestState;
        }

        /// <summary>
        /// The ECM answers: its status is read (and reported).
        /// </summary>
        public bool CheckDeviceConnection()
        {
            this.CurrentTestState = TestState.Precondition;
            return this.CheckTestStatus() != TestStatus.Unknown;
        }

        /// <summary>
        /// The procedures the ECM supports.
        /// </summary>
        public SupportedTestMode ReadTestMode()
        {
            int value;
            return this.TryReadValue(TestTokens.TestModeToken.ToString(CultureInfo.InvariantCulture), out value) ? (SupportedTestMode)value : SupportedTestMode.NoTestSupported;
        }

        public bool IsSimulatorConnection()
        {
            return this.ECMServices.Connections.Get(this.ConnectionId).ConnectionType == ConnectionType.Simulator;
        }

        /// <summary>
        /// The ECM does not give the parameter (locked out, or not read).
        /// </summary>
        public bool IsReadBlocked(int parameterId)
        {
            int value;
            return !this.TryReadValue(parameterId.ToString(CultureInfo.InvariantCulture), out value);
        }

        /// <summary>
        /// Starts the monitoring of the status, then the test on the ECM (the operation with no
        /// procedure); what the ECM answered is reported once the caller is done.
        /// </summary>
        public void StartMonitor()
        {
            this.IsMonitorFailed = this.CheckTestStatus() == TestStatus.Unknown;
            if (this.IsMonitorFailed)
            {
                return;
            }

            this.updateCount = 0;
            this.TestStatusValue = TestStatus.Active;
            this.SetMonitorParameters();
            this.RaiseMonitorUpdated();
            RunOperationEventError result = this.StartTest(TestMode.NoTestSelected) == TestState.Running
                ? RunOperationEventError.Success : RunOperationEventError.StartOperationFailed;
            this.Post(() => this.ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(result)));
        }

        /// <summary>
        /// Stops the monitoring and a step that runs on the ECM: the step is aborted.
        /// </summary>
        public void StopMonitor()
        {
            this.stopMonitoring();
            if (this.CurrentTestState == TestState.Running)
            {
                this.StopTest();
            }

            this.TestStatusValue = TestStatus.Aborted;
        }

        public void stopMonitoring()
        {
            if (this.statusMonitor != null)
            {
                this.statusMonitor.Stop();
                this.statusMonitor = null;
            }
        }

        public void SetMonitorParameters()
        {
            if (this.statusMonitor == null)
            {
                this.statusMonitor = this.monitorManager.GetMonitor(TestTokens.TestStatus);
                this.statusMonitor.Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
            }
        }

        public void InstallStatus()
        {
            this.RunProcedure(TestMode.InstallSelected);
        }

        public void CalibrateStatus()
        {
            this.RunProcedure(TestMode.CalibrateSelected);
        }

        public void ConfigurationStatus()
        {
            this.RunProcedure(this.lastMode);
        }

        /// <summary>
        /// The technician cancelled the procedure: the test is stopped on the ECM.
        /// </summary>
        public void RequestTestAbort()
        {
            this.StopMonitor();
        }

        /// <summary>
        /// Runs the test operation with the start state and the procedure; once the ECM takes it
        /// the step runs and the status it reports is taken.
        /// </summary>
        public TestState StartTest(TestMode selectedTestMode)
        {
            if (this.RunOperation(OperationInputArgument.Start, selectedTestMode) != TestConstants.OperationSuccess)
            {
                this.CurrentTestState = TestState.OperationFailed;
                return this.CurrentTestState;
            }

            if (selectedTestMode != TestMode.NoTestSelected)
            {
                this.lastMode = selectedTestMode;
            }

            this.CurrentTestState = TestState.Running;
            this.CheckTestStatus();
            return this.CurrentTestState;
        }

        /// <summary>
        /// Runs the test operation with the stop state; a stop the ECM does not take is reported.
        /// </summary>
        public TestState StopTest()
        {
            if (this.RunOperation(OperationInputArgument.Stop, this.lastMode) != TestConstants.OperationSuccess)
            {
                this.OnErrorOccurred(ErrorType.Critical, TestError.StopOperationFailed.ToString());
                return this.CurrentTestState;
            }

            this.CurrentTestState = TestState.Stopped;
            this.CheckTestStatus();
            return this.CurrentTestState;
        }

        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            int ecuType = this.ECMServices.Connections.Get(this.ConnectionId).Systems[0].GetECU(this.ModuleId).ECUType;
            return new ParameterDisplayInfo
            {
                DisplayName = this.ECMServices.MetadataServices.GetParameterDisplayNameInEnglish(int.Parse(parameterId, CultureInfo.InvariantCulture), ecuType),
                ValueText = this.GetDisplayValue(parameterId)
            };
        }

        /// <summary>
        /// The value as the ECM gives it for display; "-" when it cannot be read.
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            try
            {
                IParameter parameter = this.dataService.ReadParameter(int.Parse(tokenId, CultureInfo.InvariantCulture));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return parameter.DisplayValue;
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }

            return KnownParameters.NotAvailable;
        }

        /// <summary>
        /// Reads the status the ECM reports, keeps it and reports the step's state; Unknown when it
        /// cannot be read (reported as an error).
        /// </summary>
        public TestStatus CheckTestStatus()
        {
            int value;
            if (!this.TryReadValue(TestTokens.TestStatus, out value))
            {
                this.TestStatus = TestStatus.Unknown;
                this.OnErrorOccurred(ErrorType.Critical, TestError.FailedToReadTestStatusEnum.ToString());
                return this.TestStatus;
            }

            this.TestStatus = Enum.IsDefined(typeof(TestStatus), value) && value <= (int)TestStatus.Unknown ? (TestStatus)value : TestStatus.Unknown;
            this.TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs((int)this.CurrentTestState));
            return this.TestStatus;
        }

        /// <summary>
        /// The log folder under the common application data folder (it ends with a separator: the
        /// file's name is added to it).
        /// </summary>
        public string GetLogFilePath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), TestConstants.logFilePath);
        }

        /// <summary>
        /// The results as name,value lines, after the procedure.
        /// </summary>
        public void WriteLogFile(string fileName)
        {
            StringBuilder log = new StringBuilder();
            log.Append(KnownParameters.Procedure).Append(TestConstants.Comma).AppendLine(this.lastMode.ToString());
            foreach (ParameterDisplayInfo result in this.ReadResults())
            {
                log.Append(result.DisplayName).Append(TestConstants.Comma).AppendLine(result.ValueText);
            }

            File.WriteAllText(fileName, log.ToString());
        }

        /// <summary>
        /// The export folder under the application data folder.
        /// </summary>
        public string GetXMLFilePath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), TestConstants.TargetPath);
        }

        /// <summary>
        /// The results as the IAC file: the procedure and each parameter's name and value.
        /// </summary>
        public void WriteToXMLFile(string fileName)
        {
            using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement(TestConstants.FileText);
                writer.WriteAttributeString(KnownParameters.Procedure, this.lastMode.ToString());
                foreach (ParameterDisplayInfo result in this.ReadResults())
                {
                    writer.WriteStartElement("Parameter");
                    writer.WriteAttributeString("Name", result.DisplayName);
                    writer.WriteAttributeString("Value", result.ValueText);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// The test's session with the ECM ends: a step that runs is stopped.
        /// </summary>
        public void UnloadCSSHelper()
        {
            if (this.CurrentTestState == TestState.Running)
            {
                this.StopMonitor();
            }
        }

        public void UnloadParameters()
        {
            this.stopMonitoring();
            if (this.monitorManager != null)
            {
                this.monitorManager.DataChanged -= this.OnMonitorDataChanged;
                this.monitorManager = null;
            }
        }

        private List<ParameterDisplayInfo> ReadResults()
        {
            return ResultTokens.Select(this.GetParameterDisplayInfo).ToList();
        }

        /// <summary>
        /// A procedure the technician confirmed; one the ECM does not take is reported.
        /// </summary>
        private void RunProcedure(TestMode mode)
        {
            if (this.StartTest(mode) != TestState.Running)
            {
                this.OnErrorOccurred(ErrorType.Critical, RunOperationEventError.StartOperationFailed.ToString());
            }
        }

        private int RunOperation(OperationInputArgument argument, TestMode mode)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(TestTokens.TestStateToken, (int)argument);
                inputArgs.Add(TestTokens.TestModeToolOption, (int)mode);
                IGroup outParams;
                return this.dataService.ExecuteOperation(TestConstants.OperationID, inputArgs, out outParams);
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return TestConstants.InvalidApplicationState;
            }
        }

        private bool TryReadValue(string token, out int value)
        {
            value = 0;
            try
            {
                IParameter parameter = this.dataService.ReadParameter(int.Parse(token, CultureInfo.InvariantCulture));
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

        private void RaiseMonitorUpdated()
        {
            this.MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(++this.updateCount, this.ReadResults(), this.statusMonitor != null));
        }

        /// <summary>
        /// A reading of the status, on the page's thread: while a step runs, a status other than
        /// active ends it.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            if (e.ParameterToken != TestTokens.TestStatus)
            {
                return;
            }

            this.Post(() =>
            {
                if (this.statusMonitor == null)
                {
                    return;
                }

                this.CheckTestStatus();
                if (this.CurrentTestState == TestState.Running && this.TestStatus != TestStatus.Active && this.TestStatus != TestStatus.Unknown)
                {
                    this.stopMonitoring();
                    this.CurrentTestState = TestState.Complete;
                    this.TestStatusValue = TestStatus.Completed;
                    this.TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs((int)this.CurrentTestState));
                    if (this.TestStatus == TestStatus.CalibrationComplete)
                    {
                        this.AICTestCompleted?.Invoke(this, EventArgs.Empty);
                    }
                }

                this.RaiseMonitorUpdated();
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

        private void OnErrorOccurred(ErrorType errorType, string description)
        {
            this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(errorType, description));
        }
    }
}
