using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.CNL.Localization;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;
using Torlalor.JALNOTEC.MessageLogger;

namespace Torlalor.JALNOTEC.ShutOffValveSolenoidActuatorTest
{
    /// <summary>
    /// The logic of the shut-off valve solenoid actuator test (SOVSAT): it follows the test
    /// status, the FDSS valve's current, resistance and status and the ECM's test enable, starts
    /// the test in the mode chosen and stops it, and at the end of a run writes the "SOVSAT" CSV
    /// file to the machine's logs folder, which it copies to the PC's export folder on request.
    /// Its events are raised on the thread that initialized it (the page's).
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("6C2B7E0A-4F0D-4C55-9A57-0270A1C3E5D1")]
    [ProgId("Torlalor.ShutOffValveSolenoidActuatorTestModel.1")]
    public class TestModel : ECMTestHelper, ITestModel
    {
        /// <summary>
        /// The monitor parameters, in the order of the page's rows and the file's lines.
        /// </summary>
        private static readonly string[] MonitorTokens =
        {
            TestTokens.TestStatus, TestTokens.TestFDSSVCurrent, TestTokens.TestFDSSVResistance, TestTokens.TestFDSSValveStatus
        };

        private readonly TestEventPublisher eventPublisher = new TestEventPublisher();
        private readonly List<IMonitor> runningMonitors = new List<IMonitor>();
        private readonly Dictionary<string, string> units = new Dictionary<string, string>();
        private IECUDataService dataService;
        private IMonitorManager monitorManager;
        private ILocalizedStringProvider stringProvider;
        private Control invoker;
        private int runningMode;
        private bool testEnableRead;

        /// <summary>
        /// The file the last run wrote; null before a run ends, or when it could not be written.
        /// </summary>
        private string resultFile;

        public TestModel()
        {
            State = TestState.Stopped;
            TestMode = string.Empty;
            TestStatus = TestStatusEnum.Unknown;
        }

        public TestEventPublisher EventPublisher
        {
            get { return eventPublisher; }
        }

        public TestState State { get; private set; }

        public string TestMode { get; set; }

        public bool TestEnable { get; private set; }

        /// <summary>
        /// The last test status the ECM reported.
        /// </summary>
        public TestStatusEnum TestStatus { get; private set; }

        public void SetRegKeyPath(string regKeyPath)
        {
            RegistryKeyPath = regKeyPath;
        }

        /// <summary>
        /// Takes the ECM's services for the helper's connection and ECU (the kernel given is the
        /// one the host gave the helper) and the test's texts.
        /// </summary>
        public void Init(object kernel)
        {
            stringProvider = LocalizedStringProvider.FromResourceManager(typeof(TestModel).Namespace + ".TestResources", typeof(TestModel).Assembly);
            invoker = new Control();
            invoker.CreateControl();
            try
            {
                dataService = (IECUDataService)GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
                monitorManager = (IMonitorManager)GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
                monitorManager.DataChanged += OnMonitorDataChanged;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        public void GetParameterFromDevcie()
        {
            bool allRead = true;
            foreach (string token in MonitorTokens)
            {
                allRead &= ReportValue(token);
            }
            allRead &= ReadTestEnable();
            if (!allRead)
            {
                Post(() => eventPublisher.Error(this, new ErrorOccurredEventArgs(TestError.FailedToReadParameterData)));
            }

            if (monitorManager == null)
            {
                return;
            }
            foreach (string token in MonitorTokens)
            {
                StartMonitor(token);
            }
            StartMonitor(TestTokens.TestEnable);
        }

        public int IsKeyOn()
        {
            IConnection connection = ECMServices == null ? null : ECMServices.Connections.Get(ConnectionId);
            return connection != null && connection.IsConnected ? 1 : 0;
        }

        /// <summary>
        /// Runs the test operation with the start and the mode. Without a mode, or while the ECM
        /// does not enable the test, nothing is sent. A start the ECM refuses is reported. Once
        /// started, a status the ECM reports other than active ends the run.
        /// </summary>
        public void StartTest(int testMode)
        {
            if (State == TestState.Started)
            {
                return;
            }
            if (testMode == 0 || !TestEnable)
            {
                Logger.LogMessage("SOVSAT: no start without a test mode or the ECM's test enable.", MessageType.Warning);
                return;
            }

            if (RunOperation(0, testMode) != TestConstants.OperationSuccess)
            {
                Post(() => eventPublisher.Error(this, new ErrorOccurredEventArgs(TestError.StartOperationFailed)));
                return;
            }

            State = TestState.Started;
            runningMode = testMode;
            resultFile = null;
            ReportValue(TestTokens.TestStatus);
            FollowStatus();
        }

        /// <summary>
        /// Runs the test operation with the stop; the run ends. A stop the ECM refuses is reported
        /// and leaves the test running.
        /// </summary>
        public void StopTest()
        {
            if (State != TestState.Started)
            {
                return;
            }
            if (RunOperation(1, runningMode) != TestConstants.OperationSuccess)
            {
                Post(() => eventPublisher.Error(this, new ErrorOccurredEventArgs(TestError.StopOperationFailed)));
                return;
            }
            EndRun();
        }

        public void Unload()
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
                invoker = null;
            }
        }

        public bool CopyFilesFromMachineToDevicePC()
        {
            if (resultFile == null || !File.Exists(resultFile))
            {
                return false;
            }
            try
            {
                string target = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), TestConstants.TargetPath);
                Directory.CreateDirectory(target);
                File.Copy(resultFile, Path.Combine(target, Path.GetFileName(resultFile)), true);
                return true;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return false;
            }
        }

        public string GetString(string key)
        {
            return stringProvider == null ? "#" + key : stringProvider.GetString(key);
        }

        /// <summary>
        /// The run ends: the result file is written from the values the ECM then holds, and the end
        /// reported.
        /// </summary>
        private void EndRun()
        {
            State = TestState.Stopped;
            RunOperationEventError error = WriteResultFile() ? RunOperationEventError.None : RunOperationEventError.ReadOperationFailed;
            Post(() => eventPublisher.RunComplete(this, new RunOperationEventArgs(error)));
        }

        /// <summary>
        /// A status other than active (or one that could not be told) ends a started run.
        /// </summary>
        private void FollowStatus()
        {
            if (State == TestState.Started && TestStatus != TestStatusEnum.Active && TestStatus != TestStatusEnum.Unknown)
            {
                EndRun();
            }
        }

        /// <summary>
        /// Writes "SOVSAT-date-time.csv" to the logs folder of the machine's JALNOTEC install (the
        /// libraries folder its registry names, else the user's local application data): the
        /// header, date, time, mode and a line a monitor parameter. False when a value could not be
        /// read or the file not written.
        /// </summary>
        private bool WriteResultFile()
        {
            DateTime now = DateTime.Now;
            var lines = new StringBuilder();
            lines.AppendLine(GetString("FileHeader"));
            lines.AppendLine(GetString("Date") + TestConstants.Comma + now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            lines.AppendLine(GetString("Time") + TestConstants.Comma + now.ToString("HH" + TestConstants.Colon + "mm" + TestConstants.Colon + "ss", CultureInfo.InvariantCulture));
            lines.AppendLine(GetString("TestModeText") + TestConstants.Comma + GetString("TestMode" + runningMode));
            lines.AppendLine(GetString("ParameterText") + TestConstants.Comma + GetString("ValueText"));
            foreach (string token in MonitorTokens)
            {
                string value = ReadDisplayValue(token);
                if (value == null)
                {
                    return false;
                }
                lines.AppendLine(GetString(token) + TestConstants.Comma + value);
            }

            try
            {
                string folder = Path.Combine(MachineFolder(), TestConstants.OutputFileFolderPath);
                Directory.CreateDirectory(folder);
                string file = Path.Combine(folder, TestConstants.CSVFilePrefix + TestConstants.hypen + now.ToString("yyyyMMdd", CultureInfo.InvariantCulture)
                    + TestConstants.hypen + now.ToString("HHmmss", CultureInfo.InvariantCulture) + TestConstants.CSVFormat);
                File.WriteAllText(file, lines.ToString(), Encoding.UTF8);
                resultFile = file;
                return true;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return false;
            }
        }

        private static string MachineFolder()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(TestConstants.RegJALNOTECInstallPath))
            {
                string libraries = key == null ? null : key.GetValue(TestConstants.RegistryKey) as string;
                return string.IsNullOrEmpty(libraries) ? Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) : libraries;
            }
        }

        /// <summary>
        /// Reads a monitor parameter and reports its value with its unit (the test status also as
        /// the status); false when it could not be read.
        /// </summary>
        private bool ReportValue(string token)
        {
            IParameter parameter = ReadParameter(token);
            if (parameter == null)
            {
                return false;
            }
            if (token == TestTokens.TestStatus)
            {
                int raw;
                TestStatus = int.TryParse(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture), out raw) && Enum.IsDefined(typeof(TestStatusEnum), raw)
                    ? (TestStatusEnum)raw : TestStatusEnum.Unknown;
                TestStatusEnum status = TestStatus;
                Post(() => eventPublisher.TestStatusChanged(this, new TestStatusUpdatedEventArgs(status)));
            }
            string value = WithUnit(token, parameter.DisplayValue);
            Post(() => eventPublisher.MonitorUpdated(this, new MonitorUpdatedEventArgs(token, value)));
            return true;
        }

        /// <summary>
        /// Reads the ECM's test enable; the first value and each change are reported.
        /// </summary>
        private bool ReadTestEnable()
        {
            IParameter parameter = ReadParameter(TestTokens.TestEnable);
            if (parameter == null)
            {
                return false;
            }
            bool enabled = Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture) != "0";
            if (!testEnableRead || enabled != TestEnable)
            {
                testEnableRead = true;
                TestEnable = enabled;
                Post(() => eventPublisher.TestEnable(this, EventArgs.Empty));
            }
            return true;
        }

        private string ReadDisplayValue(string token)
        {
            IParameter parameter = ReadParameter(token);
            return parameter == null ? null : WithUnit(token, parameter.DisplayValue);
        }

        /// <summary>
        /// The value followed by the parameter's unit, as the ECM's metadata names it.
        /// </summary>
        private string WithUnit(string token, string value)
        {
            string unit;
            if (!units.TryGetValue(token, out unit))
            {
                unit = string.Empty;
                try
                {
                    IMetadataServices metadata = ECMServices.MetadataServices;
                    int ecuType = ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
                    IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, ToId(token));
                    if (definition != null && definition.EnumerationId <= 0)
                    {
                        unit = metadata.GetUnitShortNameInEnglish(definition.UnitId) ?? string.Empty;
                    }
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
                units[token] = unit;
            }
            return unit.Length == 0 ? value : value + TestConstants.Space + unit;
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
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
        /// Runs the test operation with the test state (0 start, 1 stop) and the mode: the ECM's
        /// answer (-1 when it could not be asked).
        /// </summary>
        private int RunOperation(int testState, int testMode)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(TestTokens.TestStateToken, testState);
                inputArgs.Add(TestTokens.TestModeToken, testMode);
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
            try
            {
                IMonitor monitor = monitorManager.GetMonitor(token);
                runningMonitors.Add(monitor);
                monitor.Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// A new value, handed to the page's thread and read there again through the data service:
        /// it is reported, the test status followed and the test enable taken.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            string token = e.ParameterToken;
            Post(() =>
            {
                bool read;
                if (token == TestTokens.TestEnable)
                {
                    read = ReadTestEnable();
                }
                else if (Array.IndexOf(MonitorTokens, token) >= 0)
                {
                    read = ReportValue(token);
                    FollowStatus();
                }
                else
                {
                    return;
                }
                if (!read)
                {
                    eventPublisher.Error(this, new ErrorOccurredEventArgs(TestError.FailedToReadParameterData));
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
    }
}
