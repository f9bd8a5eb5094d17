using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Localization;

namespace Torlalor.JALNOTEC.HPCRFuelPumpPerformanceTest
{
    /// <summary>
    /// Joins the test's page and model: it answers the page's events, starts the test once its
    /// precondition is met and stops it, shows the status the ECM reports with the monitored
    /// parameters, and when the test ends writes its log: the raw data under the logs folder and
    /// the results as a CSV file to the export folder.
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        /// <summary>
        /// The message of each status. Fail_Pump_Timing takes MsgId3654's text: MsgId3649_Fail_Pump_Timing
        /// has the number of Supply_Pressure_Low's.
        /// </summary>
        private static readonly Dictionary<TestStatus, MessageIDs> StatusMessages = new Dictionary<TestStatus, MessageIDs>
        {
            { TestStatus.Not_Running, MessageIDs.MsgId3632_NotRunning },
            { TestStatus.Running, MessageIDs.MsgId3631_Running },
            { TestStatus.Coolant_Temp_Low, MessageIDs.MsgId3634_Coolant_Temp_Low },
            { TestStatus.Fuel_System_Fault, MessageIDs.MsgId3636_Fuel_System_Fault },
            { TestStatus.Clutch_Switch, MessageIDs.MsgId3643_Clutch_Switch },
            { TestStatus.Vehicle_Speed_High, MessageIDs.MsgId3635_Vehicle_Speed_High },
            { TestStatus.Aftertreatment, MessageIDs.MsgId3637_Aftertreatment },
            { TestStatus.Engine_Protection, MessageIDs.MsgId3638_Engine_Protection },
            { TestStatus.Brake_Switch, MessageIDs.MsgId3642_Brake_Switch },
            { TestStatus.Acceleration_Pedal, MessageIDs.MsgId3639_Acceleration_Pedal },
            { TestStatus.No_Auto_Leak, MessageIDs.MsgId3649_No_Auto_Leak },
            { TestStatus.Fail_Pump_Timing, MessageIDs.MsgId3654_Fail_Pump_Timing },
            { TestStatus.Fail_Pumping_Element_1, MessageIDs.MsgId3655_Fail_Pumping_Element_1 },
            { TestStatus.Engine_Speed_Low, MessageIDs.MsgId3640_Engine_Speed_Low },
            { TestStatus.Other_Test_Running, MessageIDs.MsgId3644_Other_Test_Running },
            { TestStatus.Engine_Speed_High, MessageIDs.MsgId3641_Engine_Speed_High },
            { TestStatus.PTO_Connection, MessageIDs.MsgId3645_PTO_Connection },
            { TestStatus.Parking_Brake, MessageIDs.MsgId3646_Parking_Brake },
            { TestStatus.Gear_Engaged, MessageIDs.MsgId3647_Gear_Engaged },
            { TestStatus.Engine_Brake, MessageIDs.MsgId3648_Engine_Brake },
            { TestStatus.Test_Pass, MessageIDs.MsgId3651_Test_Pass },
            { TestStatus.Test_Fail, MessageIDs.MsgId3652_Test_Fail },
            { TestStatus.Fail_Pumping_Element_2, MessageIDs.MsgId3656_Fail_Pumping_Element_2 },
            { TestStatus.Fail_Pumping_Element_3, MessageIDs.MsgId3657_Fail_Pumping_Element_3 },
            { TestStatus.Fail_Pumping_Element_4, MessageIDs.MsgId3658_Fail_Pumping_Element_4 },
            { TestStatus.Fail_Pumping_Element_5, MessageIDs.MsgId3659_Fail_Pumping_Element_5 },
            { TestStatus.Not_Converged, MessageIDs.MsgId3653_Not_Converged },
            { TestStatus.Supply_Pressure_Low, MessageIDs.MsgId3650_Supply_Pressure_Low },
            { TestStatus.Active_Engage_Starter, MessageIDs.MsgId3633_Active_Engage_Starter },
            { TestStatus.Unknown, MessageIDs.ReadOperationFailed }
        };

        private readonly ITestView testView;
        private ITestModel testModel;
        private ILocalizedStringProvider stringProvider;
        private IErrorDisplay errorDisplay;

        // The status shown, and a line for each monitored parameter (its token) under it
        private string statusText = string.Empty;
        private readonly Dictionary<string, string> monitorLines = new Dictionary<string, string>();
        private readonly Dictionary<string, ParameterDisplayInfo> monitorInfos = new Dictionary<string, ParameterDisplayInfo>();

        /// <summary>
        /// The presenter of the page: it follows the page's events from now on.
        /// </summary>
        public TestPresenter(ITestView testView)
        {
            this.testView = testView;
            testView.SetModel += (sender, e) => SetModel(e.TestSetModel);
            testView.Initialize += (sender, e) => Init(e.RegKeyPath, e.ErrorDisplay, e.Kernel);
            testView.LoadUIPage += (sender, e) => LoadUIPage();
            testView.UnloadUIPage += (sender, e) => Unload();
            testView.OnStartTest += (sender, e) => StartTest();
            testView.OnStopTest += (sender, e) => StopTest();
            testView.TestActiveRequested += (sender, e) => e.RequestStatus = IsTestActive();
            testView.CanExitRequested += OnCanExitRequested;
        }

        #region ITestPresenter

        public void SetModel(ITestModel testModel)
        {
            this.testModel = testModel;
        }

        /// <summary>
        /// Keeps the host's error display, reads the texts from the test's resources and listens
        /// to the model (set before).
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            errorDisplay = errorDisplayValue as IErrorDisplay;
            stringProvider = LocalizedStringProvider.FromResourceManager(TestConstants.ResourceBaseName, typeof(TestPresenter).Assembly);
            testModel.TestStatusUpdated += OnTestStatusUpdated;
            testModel.ErrorOccurred += OnErrorOccurred;
            testModel.ErrorOccurredInOperation += OnErrorOccurredInOperation;
            testModel.MonitorUpdated += OnMonitorUpdated;
            testModel.TestStopped += OnTestStopped;
        }

        /// <summary>
        /// Fills the page: its texts, the status the ECM reports and the monitored parameters'
        /// values.
        /// </summary>
        public void LoadUIPage()
        {
            testView.SetTitle(GetText(MessageIDs.Title));
            testView.SetSubtitle(GetText(MessageIDs.Subtitle));
            testView.InitializeUI(GetText(MessageIDs.StatusHeader));
            foreach (string parameterId in testModel.SupportedMonitorParametersList)
            {
                monitorInfos[parameterId] = testModel.GetParameterDisplayInfo(parameterId);
                SetMonitorLine(parameterId, testModel.GetDisplayValue(parameterId));
            }
            statusText = StatusText(testModel.CheckTestStatus());
            ShowStatusArea();
        }

        /// <summary>
        /// Starts the test when its precondition is met (the ignition on, the engine off); a
        /// precondition not met, or an argument or state the ECM refuses, is shown in the status
        /// area. A running test is not started again.
        /// </summary>
        public void StartTest()
        {
            if (IsTestActive())
            {
                return;
            }

            TestState state = testModel.CheckPrecondition();
            if (state == TestState.Precondition)
            {
                state = testModel.StartTest();
            }
            ShowState(state);
        }

        public void StopTest()
        {
            if (IsTestActive())
            {
                testModel.StopTest();
            }
        }

        /// <summary>
        /// The page closes: the model is no longer listened to and a running test is stopped.
        /// </summary>
        public void Unload()
        {
            if (testModel == null)
            {
                return;
            }

            testModel.TestStatusUpdated -= OnTestStatusUpdated;
            testModel.ErrorOccurred -= OnErrorOccurred;
            testModel.ErrorOccurredInOperation -= OnErrorOccurredInOperation;
            testModel.MonitorUpdated -= OnMonitorUpdated;
            testModel.TestStopped -= OnTestStopped;
            testModel.StopTest();
            testModel = null;
        }

        #endregion

        #region Model events

        private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            statusText = StatusText(e.Status);
            ShowStatusArea();
        }

        private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            if (monitorInfos.ContainsKey(e.ParameterId))
            {
                SetMonitorLine(e.ParameterId, e.Value);
                ShowStatusArea();
            }
        }

        /// <summary>
        /// The test has ended: its log and raw data are written.
        /// </summary>
        private void OnTestStopped(object sender, EventArgs e)
        {
            try
            {
                WriteLogs();
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            ShowError(e.Error);
        }

        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            ShowError(e.Error);
        }

        #endregion

        private void OnCanExitRequested(object sender, FuncArgs e)
        {
            e.RequestStatus = !IsTestActive();
            if (!e.RequestStatus)
            {
                testView.UpdateStatusArea(GetText(MessageIDs.StopTest));
            }
        }

        private bool IsTestActive()
        {
            return testModel != null && testModel.CurrentTestState == TestState.Running;
        }

        /// <summary>
        /// What a start that did not run means for the user; a failure the model reported (a
        /// value it could not read, a start the ECM did not take) is shown by the error display.
        /// </summary>
        private void ShowState(TestState state)
        {
            switch (state)
            {
                case TestState.InvalidAppState:
                    testView.UpdateStatusArea(GetText(MessageIDs.WarningInvalidApplication));
                    break;
                case TestState.InvalidArgs:
                    testView.UpdateStatusArea(GetText(MessageIDs.MsgId3691_InvalidArg));
                    break;
            }
        }

        private void SetMonitorLine(string parameterId, string value)
        {
            ParameterDisplayInfo info = monitorInfos[parameterId];
            lock (monitorLines)
            {
                monitorLines[parameterId] = string.Format(CultureInfo.InvariantCulture, "{0}: {1} {2}", info.DisplayName, value, info.DisplayUnit).TrimEnd();
            }
        }

        /// <summary>
        /// The status, then a line for each monitored parameter in their order. It is built on the
        /// page's thread: the model reports from its monitors' threads, and a text built there
        /// could reach the page after a newer one.
        /// </summary>
        private void ShowStatusArea()
        {
            Control page = testView as Control;
            if (page != null && page.InvokeRequired)
            {
                page.BeginInvoke((MethodInvoker)ShowStatusArea);
                return;
            }

            var text = new StringBuilder(statusText);
            lock (monitorLines)
            {
                foreach (string parameterId in monitorInfos.Keys)
                {
                    text.Append(Environment.NewLine).Append(monitorLines[parameterId]);
                }
            }
            testView.UpdateStatusArea(text.ToString());
        }

        /// <summary>
        /// The text of a status; a value the test does not know reads as Unknown.
        /// </summary>
        private string StatusText(TestStatus status)
        {
            MessageIDs message;
            if (!StatusMessages.TryGetValue(status, out message))
            {
                message = StatusMessages[TestStatus.Unknown];
            }
            return GetText(message);
        }

        /// <summary>
        /// Writes the test's raw data (a line a raw data log) under the logs folder and its
        /// results as a CSV file to the export folder. Both folders are the HPCR tests' relative
        /// paths (written with backslashes) under the application data folders. The CSV's column
        /// headers are the parameter, value and unit texts: CSVColumnValue and CSVColumnUnit share
        /// their numbers with MsgId3691_InvalidArg and CSSJobID.
        /// </summary>
        private void WriteLogs()
        {
            string stamp = DateTime.Now.ToString(TestConstants.FileTimeFormat, CultureInfo.InvariantCulture);

            var rawLines = new List<string>();
            foreach (int rawData in new[] { TestTokens.HPCR_Fuel_Pump_Performance_Raw_Data1, TestTokens.HPCR_Fuel_Pump_Performance_Raw_Data2 })
            {
                List<string> values = testModel.GetRawLogData(rawData);
                if (values.Count > 0)
                {
                    rawLines.Add(string.Join(TestConstants.Comma, new[] { rawData.ToString(CultureInfo.InvariantCulture) }.Concat(values)));
                }
            }
            if (rawLines.Count > 0)
            {
                WriteFile(Environment.SpecialFolder.CommonApplicationData, TestConstants.HPCRfolderPath,
                    TestConstants.RawDataFilePrefix + TestConstants.hyphan + stamp + TestConstants.CSVFormat, rawLines);
            }

            Dictionary<int, Helper.CSVFileParametersInfo> log = testModel.GetLogData(TestTokens.TestLog);
            if (log.Count == 0)
            {
                return;
            }

            DateTime now = DateTime.Now;
            var lines = new List<string>
            {
                Quote(GetText(MessageIDs.CSVHeaderLine1)),
                Row(GetText(MessageIDs.Date), now.ToString(TestConstants.DateFormat, CultureInfo.InvariantCulture)),
                Row(GetText(MessageIDs.Time), now.ToString(TestConstants.TimeFormat, CultureInfo.InvariantCulture)),
                Row(GetText(MessageIDs.CSSJobID), GetText(MessageIDs.NA_Text)),
                Row(GetText(MessageIDs.Test_Status), StatusText(testModel.TestStatus)),
                Row(GetText(MessageIDs.ParameterText), GetText(MessageIDs.ValueText), GetText(MessageIDs.UnitText))
            };
            foreach (KeyValuePair<int, Helper.CSVFileParametersInfo> entry in log.OrderBy(entry => entry.Key))
            {
                string name = testModel.GetParameterDisplayInfo(entry.Value.ParameterId.ToString(CultureInfo.InvariantCulture)).DisplayName;
                lines.Add(Row(name, entry.Value.ParameterValue, entry.Value.ParameterUnit));
            }
            WriteFile(Environment.SpecialFolder.ApplicationData, TestConstants.TargetPath,
                TestConstants.CSVFilePrefix + TestConstants.hyphan + stamp + TestConstants.CSVFormat, lines);
        }

        private static void WriteFile(Environment.SpecialFolder root, string folder, string fileName, List<string> lines)
        {
            string directory = Path.Combine(Environment.GetFolderPath(root), folder);
            Directory.CreateDirectory(directory);
            lines.Insert(0, TestConstants.CommonSep);
            File.WriteAllLines(Path.Combine(directory, fileName), lines, Encoding.UTF8);
        }

        private static string Row(params string[] fields)
        {
            return string.Join(TestConstants.Comma, fields.Select(Quote));
        }

        private static string Quote(string field)
        {
            return TestConstants.quotation + (field ?? string.Empty).Replace(TestConstants.quotation, TestConstants.quotation + TestConstants.quotation) + TestConstants.quotation;
        }

        /// <summary>
        /// Shows an error on the page's thread: the model also reports from its monitors' thread.
        /// </summary>
        private void ShowError(object error)
        {
            Control page = testView as Control;
            if (page != null && page.InvokeRequired)
            {
                page.BeginInvoke((MethodInvoker)delegate { ShowError(error); });
                return;
            }
            errorDisplay?.ShowError(error);
        }

        /// <summary>
        /// The text of a message of the test, from its resources: each is kept under its number,
        /// so messages that share a number share a text.
        /// </summary>
        private string GetText(MessageIDs id)
        {
            return stringProvider.GetLocalizedString(((int)id).ToString(CultureInfo.InvariantCulture));
        }
    }
}
