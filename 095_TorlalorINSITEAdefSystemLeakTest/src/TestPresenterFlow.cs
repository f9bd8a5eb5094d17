using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using System.Xml.Linq;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.AdefSystemLeakTestVer2
{
    /// <summary>
    /// The presenter's test flow: the page's texts and monitor grid, the steps from the user's
    /// Start to the ECM's run and its end, and the export file of the engine details.
    /// </summary>
    public partial class TestPresenter
    {
        #region Fields

        private readonly ResourceManager m_ResourceMessageList = TestResources.ResourceManager;
        private readonly CultureInfo m_culture = CultureInfo.CurrentCulture;
        private readonly StrategyFactory m_StrategyFactory = new StrategyFactory();
        private readonly EcmServicesApi m_ecmservicesapi = new EcmServicesApi();
        private NotificationHelper notificationHelper;
        private SystemState m_currentState;
        private bool isTestStartedAutomated;
        private int m_CountsCurrentValue = -1;
        private string stsECMCode;
        private string stsSystemSerialNumber;
        private string stsEngineRuntime;
        private string stsEngineDistance;

        #endregion

        #region Properties

        private NotificationHelper m_notificationHelper
        {
            get
            {
                return notificationHelper ?? (notificationHelper = new NotificationHelper
                {
                    { DelegateFunctions.InitLocalizedString, this.InitLocalizedString }
                });
            }
        }

        private DoserState m_doserState
        {
            get { return SystemStateHelper.DoserStateInfo; }
        }

        private TestStatus m_testStatus
        {
            get { return SystemStateHelper.TestStatusInfo; }
        }

        /// <summary>
        /// The doser state the presenter publishes when it lets go of the doser.
        /// </summary>
        private DoserState DoserStateInfo { get; set; }

        /// <summary>
        /// Set while a test ends, cleared when the page starts.
        /// </summary>
        private bool Calculatedifference { get; set; }

        /// <summary>
        /// Set while a test runs: a second start is refused.
        /// </summary>
        private bool CheckToExecuteIt
        {
            get { return this.m_currentState is FillingState; }
        }

        /// <summary>
        /// The DEF pressure (kPa) last read before a start.
        /// </summary>
        private double CalculatedDefPressure { get; set; }

        #endregion

        #region Kernel and logic

        /// <summary>
        /// The device control services of the test's logic, over the ECM it runs on.
        /// </summary>
        private ICustomServices GetKernel()
        {
            return this.m_testModel as ICustomServices;
        }

        private object PerformanceCheckRead(string paramName)
        {
            return this.GetKernel().Service(CustomServiceTypes.DeviceControlService, ServiceMethodTypes.QueryValue, paramName, TestConstants.RawValueParam);
        }

        private double DefaultPressureLowerRange()
        {
            return TestConstants.DefaultDefPressure - TestConstants.DefPressureTolerance;
        }

        private double DefaultPressureUpperRange()
        {
            return TestConstants.DefaultDefPressure + TestConstants.DefPressureTolerance;
        }

        #endregion

        #region Page

        /// <summary>
        /// The page's texts and its monitor grid, with the values read from the ECM.
        /// </summary>
        private void InitLocalizedString()
        {
            this.m_stringProvider.StringTable = this.m_ResourceMessageList;
            this.m_testView.SetTitle(this.GetText(MessageIDs.Title));
            this.m_testView.SetSubtitle(this.GetText(MessageIDs.Subtitle));
            this.m_testView.InitializeUI(this.GetText(MessageIDs.StatusHeader), this.GetText(MessageIDs.MonitorsHeader),
                this.GetText(MessageIDs.MonitorHeaderParameter), this.GetText(MessageIDs.MonitorHeaderValue), this.GetText(MessageIDs.MonitorHeaderUnits));
            this.m_testView.SetMonitorGridRowCount(TestConstants.SampleMonitorRowNumber);
            foreach (var parameter in this.m_testModel.SupportedMonitorParametersList)
            {
                ParameterDisplayInfo info = this.m_testModel.GetParameterDisplayInfo(parameter.Key);
                this.m_testView.PopulateMonitorGrid(parameter.Value, info.DisplayName, info.DisplayUnits);
                WriteValue(this.m_testView, this.m_testModel.GetDisplayValue(parameter.Key), parameter.Value, TestConstants.ValueColumnIndex);
            }
        }

        private string GetText(MessageIDs id)
        {
            return this.m_stringProvider.GetLocalizedString(id.ToString());
        }

        private void WriteValue(ITestView view, string value, int row, int column)
        {
            if (row == TestConstants.MonitorGridRowIndex)
            {
                int.TryParse(value, NumberStyles.Integer, this.m_culture, out this.m_CountsCurrentValue);
            }
            view.UpdateMonitorGridParameterValue(row, value);
        }

        /// <summary>
        /// Shows a message in the error display.
        /// </summary>
        private void ErrorBuilder(string message)
        {
            this.m_errorDisplay.Show(message, this.GetText(MessageIDs.ToolName));
        }

        private void WriteToLog(string message, MessageType type)
        {
            Logger.Log(type, message);
        }

        /// <summary>
        /// The time-out alarm: the view's countdown, while a test runs.
        /// </summary>
        private void SetToDiplayAlarm(bool display)
        {
            if (display)
            {
                this.m_testView.StartTimer();
            }
            else
            {
                this.m_testView.StopTimer();
            }
        }

        #endregion

        #region Events the presenter publishes

        /// <summary>
        /// The DEF pressure read before a start: kept for the range check and shown in its row.
        /// </summary>
        private void OnMonitorUpdateEvent(MonitorUpdatedEventArgs e)
        {
            this.CalculatedDefPressure = e.Counts;
            this.m_defPressure = string.Format(this.m_culture, "{0}: {1}", this.m_testModel.GetParameterDisplayInfo(TestTokens.DefPressure).DisplayName, e.Counts);
            WriteValue(this.m_testView, this.m_testModel.GetDisplayValue(TestTokens.DefPressure), TestConstants.PressureRowIndex, TestConstants.ValueColumnIndex);
        }

        private void OnTestStatusUpdateEvent(TestStatusUpdatedEventArgs e)
        {
            this.OnTestStatusUpdate(this, e);
        }

        private void OnTestDoserStateUpdatedEvent(TestDoserStateUpdatedEventArgs e)
        {
            this.OnTestDoserStateUpdate(this, e);
        }

        #endregion

        #region Test flow

        /// <summary>
        /// Moves the test to the step of the state: the page's checks when it opens, the user's
        /// choice, the start's checks, or the run on the ECM.
        /// </summary>
        private void SetTestStateTransition(TestState state)
        {
            switch (state)
            {
                case TestState.UserAndPretestValidation:
                    SystemStateHelper.DoserStateInfo = DoserState.Idle;
                    SystemStateHelper.TestStatusInfo = TestStatus.Unknown;
                    this.EnterState(new PreValidationState());
                    if (this.IsTestSupported())
                    {
                        this.SetTestStateTransition(TestState.Start);
                    }
                    else
                    {
                        this.m_testView.UpdateStatusArea(this.GetText(MessageIDs.TestNotSupported));
                        this.m_testView.ControlActions(false);
                    }
                    break;
                case TestState.Start:
                    this.EnterState(new UserSelectionState());
                    this.m_testView.ControlActions(true);
                    break;
                case TestState.Precondition:
                    this.EnterState(new SystemValidationState());
                    break;
                case TestState.Running:
                    this.EnterState(new PreFillState());
                    bool running = this.m_testModel.CurrentTestState == TestState.Running;
                    this.EnterState(running ? (SystemState)new FillingState() : new PostFillState());
                    this.SetToDiplayAlarm(running);
                    break;
            }
        }

        private void EnterState(SystemState state)
        {
            this.m_currentState = state;
            state.TestModel = this.m_testModel;
            state.ExecuteState(true);
        }

        /// <summary>
        /// Start and Stop: a start runs the checks, then the test on the ECM.
        /// </summary>
        private void OnTestClick(object sender, TestState requested)
        {
            if (requested != TestState.Start)
            {
                this.StopTest();
                return;
            }
            this.SetTestStateTransition(TestState.Precondition);
            this.StartTest();
            this.SetTestStateTransition(this.testStatusCode == TestStatus.Fail ? TestState.Start : TestState.Running);
        }

        private void UnsubscribeTestViewEvents()
        {
            this.m_eventPublisher.Unsubscribe(this.m_testView, this.OnTestClick);
            this.m_eventPublisher.Unsubscribe(this.m_testModel, this.OnTestDoserStateUpdate);
        }

        #endregion

        #region Export file

        /// <summary>
        /// Writes the export file of the test: its date and time and the engine details, from the
        /// project's stream where the kernel has one, else as the ECM gives them.
        /// </summary>
        private void ExportTestResult()
        {
            TestExternalFileData data = this.m_testModel.GetExternalFileData();
            this.stsECMCode = data.ECMCode;
            this.stsSystemSerialNumber = data.SystemSerialNumber;
            this.stsEngineRuntime = data.EngineRunTime;
            this.stsEngineDistance = data.EngineDistance;
            this.testStatusCode = this.m_testModel.TestStatus;
            StringBuilder details = this.VehicleDetailsreadfromstream() ?? this.EngineDetailsAppend(this.testStatusCode);

            string root = UserRegistryProvider.GetRegPath(TestConstants.UserRegPath, TestConstants.RegkeyPath) ?? TestConstants.DefaultPath;
            string folder = root.TrimEnd(TestConstants.DoubleSlash[0]) + TestConstants.DoubleSlash + TestConstants.TargetPath;
            Directory.CreateDirectory(folder);
            DateTime now = DateTime.Now;
            string file = folder + TestConstants.DoubleSlash + TestConstants.File_Prefix + TestConstants.Dash
                + now.ToString(TestConstants.DateTimeFormat, CultureInfo.InvariantCulture) + TestConstants.FileExtension;

            StringBuilder text = new StringBuilder();
            text.Append(TestConstants.CommonSep).Append(TestConstants.NewLine);
            text.Append(this.GetText(MessageIDs.FileHeader)).Append(TestConstants.NewLine);
            AppendLine(text, this.GetText(MessageIDs.Date), now.ToString("d", this.m_culture));
            AppendLine(text, this.GetText(MessageIDs.Time), now.ToString("T", this.m_culture));
            AppendLine(text, this.GetText(MessageIDs.CssJobId), this.GetText(MessageIDs.NAtext));
            text.Append(details);
            File.WriteAllText(file, text.ToString());
            this.WriteToLog(file, MessageType.Info);
        }

        /// <summary>
        /// The engine details and the test's status, a line each.
        /// </summary>
        private StringBuilder EngineDetailsAppend(TestStatus status)
        {
            StringBuilder details = new StringBuilder();
            AppendLine(details, this.m_stringProvider.GetLocalizedString(TestConstants.ECMCode), this.stsECMCode);
            AppendLine(details, this.m_stringProvider.GetLocalizedString(TestConstants.SystemSerialNumber), this.stsSystemSerialNumber);
            AppendLine(details, this.m_stringProvider.GetLocalizedString(TestConstants.EngineRuntime), this.stsEngineRuntime);
            AppendLine(details, this.m_stringProvider.GetLocalizedString(TestConstants.EngineDistance), this.stsEngineDistance);
            AppendLine(details, this.m_stringProvider.GetLocalizedString(TestConstants.TestStatus), status.ToString());
            return details;
        }

        private static void AppendLine(StringBuilder text, string label, string value)
        {
            text.Append(label).Append(TestConstants.Comma).Append(value).Append(TestConstants.NewLine);
        }

        /// <summary>
        /// The parameter id of an engine detail: the leak-check file names the mapped parameter
        /// of the detail, the mapped-parameters file its id.
        /// </summary>
        private static int FindMappingParameter(string leakCheckFile, string mappedParametersFile, string name)
        {
            string parameter = (string)LoadXml(leakCheckFile).Descendants("Item")
                .First(item => (string)item.Attribute("Name") == name).Attribute("Parameter");
            return (int)LoadXml(mappedParametersFile).Descendants("Parameter")
                .First(item => (string)item.Attribute("Name") == parameter).Attribute("ID");
        }

        /// <summary>
        /// Reads the file by its path as the file system names it (a URI would take its
        /// backslashes for separators).
        /// </summary>
        private static XDocument LoadXml(string file)
        {
            using (Stream stream = File.OpenRead(file))
            {
                return XDocument.Load(stream);
            }
        }

        #endregion
    }
}
