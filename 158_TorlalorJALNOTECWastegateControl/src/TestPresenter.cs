using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Localization;

namespace Torlalor.JALNOTEC.WastegateControlValveOverrideTest
{
    /// <summary>
    /// Joins the test's page and model: it answers the page's events, starts and stops the test,
    /// shows the status the ECM reports with the monitor parameters and the ECM's fault list under
    /// it, writes the results to the external file when the test ends, and shows the errors the
    /// model reports.
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        /// <summary>
        /// The message of each status; a status the test does not know (UNKNOWN) is one that
        /// could not be read.
        /// </summary>
        private static readonly Dictionary<TestStatus, MessageIDs> StatusMessages = new Dictionary<TestStatus, MessageIDs>
        {
            { TestStatus.INACTIVE, MessageIDs.NotRunning },
            { TestStatus.ACTIVE, MessageIDs.Running },
            { TestStatus.TEST_PASS, MessageIDs.BothTestPassed },
            { TestStatus.PROHIBITED_FC, MessageIDs.ActiveFaultCode },
            { TestStatus.PROHIBITED_BATTERY_STATUS_INVALID, MessageIDs.BatteryVoltageInvalid },
            { TestStatus.PROHIBITED_ENGINE_SPEED_NO_ZERO, MessageIDs.EngineSpeedDetected },
            { TestStatus.TEST_RESPONSE_FAIL, MessageIDs.ResponseFailed },
            { TestStatus.TEST_FUNCTION_FAIL, MessageIDs.FunctionalFailed },
            { TestStatus.TEST_BOTH_FAIL, MessageIDs.BothTestFailed },
            { TestStatus.UNKNOWN, MessageIDs.ReadOperationFailed }
        };

        private readonly ITestView testView;
        private ITestModel testModel;
        private ILocalizedStringProvider stringProvider;
        private IErrorDisplay errorDisplay;

        // The status shown, the monitor parameters the ECM lets be read (token: name, value and
        // unit) and the ECM's fault list
        private string statusText = string.Empty;
        private readonly Dictionary<string, string[]> monitors = new Dictionary<string, string[]>();
        private List<ECMFaultInfo> faults = new List<ECMFaultInfo>();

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
            testView.CanExitRequested += (sender, e) => e.RequestStatus = !IsTestActive();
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
        /// Fills the page: its texts, the monitor parameters the ECM lets be read with their
        /// values, the ECM's fault list and the status the ECM reports.
        /// </summary>
        public void LoadUIPage()
        {
            testView.SetTitle(GetText(MessageIDs.Title));
            testView.SetSubtitle(GetText(MessageIDs.Subtitle));
            testView.InitializeUI(GetText(MessageIDs.StatusHeader));
            monitors.Clear();
            foreach (string token in TestTokens.MonitorParameters)
            {
                if (!testModel.IsReadBlocked(int.Parse(token, CultureInfo.InvariantCulture)))
                {
                    ParameterDisplayInfo info = testModel.GetParameterDisplayInfo(token);
                    monitors[token] = new[] { info.DisplayName, testModel.GetDisplayValue(token), info.DisplayUnit };
                }
            }
            faults = testModel.GetECMFaultCodeData();
            testModel.CheckTestStatus();
        }

        /// <summary>
        /// Starts the test; an application state that does not allow it is shown in the status
        /// area (a start the ECM did not take is shown by the error display). A running test is
        /// not started again.
        /// </summary>
        public void StartTest()
        {
            if (IsTestActive())
            {
                return;
            }

            if (testModel.StartTest() == TestState.InvalidAppState)
            {
                statusText = GetText(MessageIDs.ReadOperationFailed);
                ShowStatusArea();
            }
        }

        public void StopTest()
        {
            if (IsTestActive())
            {
                testModel.StopTest();
            }
        }

        /// <summary>
        /// The page closes: the model is no longer listened to, a running test is stopped and its
        /// monitors end.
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
            StopTest();
            testModel.StopMonitoring(true);
            testModel = null;
        }

        #endregion

        private bool IsTestActive()
        {
            return testModel != null && testModel.CurrentTestState == TestState.Running;
        }

        private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            statusText = StatusText(e.Status);
            ShowStatusArea();
        }

        private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            string[] monitor;
            if (monitors.TryGetValue(e.ParameterId, out monitor))
            {
                monitor[1] = e.Value;
                ShowStatusArea();
            }
        }

        /// <summary>
        /// The test ended (stopped, its result, or the condition that prohibits it): the ECM's
        /// fault list is read again, shown, and the results are written to the external file.
        /// </summary>
        private void OnTestStopped(object sender, EventArgs e)
        {
            faults = testModel.GetECMFaultCodeData();
            ShowStatusArea();
            WriteExternalFile();
        }

        /// <summary>
        /// A status or value that could not be read, or a stop the ECM did not take: its code
        /// goes to the error display; a status that could not be read is also said in the status
        /// area.
        /// </summary>
        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            errorDisplay?.ShowError(e.Error);
            if (e.Error == TestError.FailedToReadTestStatusEnum)
            {
                statusText = GetText(MessageIDs.ReadOperationFailed);
                ShowStatusArea();
            }
        }

        /// <summary>
        /// A start the ECM did not take, or a value that could not be read while the test runs.
        /// </summary>
        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            errorDisplay?.ShowError(e.Error);
        }

        /// <summary>
        /// The status, then a line a monitor parameter, then a line a fault of the ECM.
        /// </summary>
        private void ShowStatusArea()
        {
            var lines = new List<string> { statusText };
            lines.AddRange(monitors.Values.Select(monitor => (monitor[0] + ": " + monitor[1] + " " + monitor[2]).TrimEnd()));
            lines.AddRange(faults.Select(fault => string.Format(CultureInfo.InvariantCulture, "{0}: {1}, {2}: {3}, {4}: {5}",
                GetText(MessageIDs.FaultCode), fault.FaultCode, GetText(MessageIDs.FaultCounts), fault.FaultCounts,
                GetText(MessageIDs.FaultStatus), FaultStatusText(fault))));
            testView.UpdateStatusArea(string.Join(Environment.NewLine, lines));
        }

        /// <summary>
        /// Writes the tool, the time, the status, the monitor parameters and the ECM's fault list
        /// to the file the model names; a file that cannot be written goes to the error display.
        /// </summary>
        private void WriteExternalFile()
        {
            DateTime now = DateTime.Now;
            var lines = new List<string>
            {
                Row(GetText(MessageIDs.ToolTitle)),
                Row(GetText(MessageIDs.ToolVersion), testModel.GetCurrentToolVersion()),
                Row(GetText(MessageIDs.CSSJobId), GetText(MessageIDs.NA_Text)),
                Row(GetText(MessageIDs.Date), now.ToString(GetText(MessageIDs.DateFormate), CultureInfo.InvariantCulture)),
                Row(GetText(MessageIDs.Time), now.ToString(GetText(MessageIDs.MinFormate), CultureInfo.InvariantCulture)),
                Row(GetText(MessageIDs.StatusHeader), statusText)
            };
            lines.AddRange(monitors.Values.Select(monitor => Row(monitor)));
            lines.Add(Row(GetText(MessageIDs.FaultCode), GetText(MessageIDs.FaultCounts), GetText(MessageIDs.FaultStatus)));
            lines.AddRange(faults.Select(fault => Row(fault.FaultCode, fault.FaultCounts, FaultStatusText(fault))));
            try
            {
                string file = testModel.GetExternalFileName();
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllLines(file, lines, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                errorDisplay?.ShowError(ex);
            }
        }

        private static string Row(params string[] fields)
        {
            return string.Join(TestConstants.Comma, fields.Select(field => "\"" + (field ?? string.Empty).Replace("\"", "\"\"") + "\""));
        }

        private string FaultStatusText(ECMFaultInfo fault)
        {
            return GetText(fault.FaultActive == TestConstants.FaultActive ? MessageIDs.FaultActive : MessageIDs.FaultInactive);
        }

        private string StatusText(TestStatus status)
        {
            MessageIDs message;
            return GetText(StatusMessages.TryGetValue(status, out message) ? message : MessageIDs.ReadOperationFailed);
        }

        private string GetText(MessageIDs id)
        {
            return stringProvider.GetString(id);
        }
    }
}
