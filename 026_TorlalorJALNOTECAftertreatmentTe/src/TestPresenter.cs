using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Localization;

namespace Torlalor.JALNOTEC.AftertreatmentTemperatureSensorTest
{
    /// <summary>
    /// Joins the test's page and model: it answers the page's events, starts and stops the test,
    /// shows the status the ECM reports with the aftertreatment temperatures under it, writes the
    /// results to the external file when the test ends, and shows the errors the model reports.
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        private readonly ITestView testView;
        private ITestModel testModel;
        private ILocalizedStringProvider stringProvider;
        private IErrorDisplay errorDisplay;

        // The status shown and the monitor parameters the ECM lets be read (token: name, value
        // and unit)
        private string statusText = string.Empty;
        private readonly Dictionary<string, string[]> monitors = new Dictionary<string, string[]>();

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
        /// values and the status the ECM reports.
        /// </summary>
        public void LoadUIPage()
        {
            testView.SetTitle(GetText(MessageIDs.Title));
            testView.SetSubtitle(GetText(MessageIDs.Subtitle));
            testView.InitializeUI(GetText(MessageIDs.StatusHeader));
            monitors.Clear();
            foreach (string token in TestTokens.MonitorParameters)
            {
                if (!testModel.IsReadBlocked(token))
                {
                    ParameterDisplayInfo info = testModel.GetParameterDisplayInfo(token);
                    monitors[token] = new[] { info.DisplayName, testModel.GetDisplayValue(token), info.DisplayUnit };
                }
            }
            testModel.Load();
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
                statusText = GetText(MessageIDs.WarningInvalidApplication);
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
            StopTest();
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
        /// The test ended (stopped, its result, or the reason that prohibits or ends it): the
        /// results are written to the external file.
        /// </summary>
        private void OnTestStopped(object sender, EventArgs e)
        {
            WriteExternalFile();
        }

        /// <summary>
        /// A status or value that could not be read, or a stop the ECM did not take: its code
        /// goes to the error display; a status that could not be read shows as N/A.
        /// </summary>
        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            errorDisplay?.ShowError(e.Error);
            if (e.Error == TestError.FailedToReadTestStatusEnum)
            {
                statusText = GetText(MessageIDs.NA_Text);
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
        /// The status, then a line a monitor parameter.
        /// </summary>
        private void ShowStatusArea()
        {
            var lines = new List<string> { statusText };
            lines.AddRange(monitors.Values.Select(monitor => (monitor[0] + ": " + monitor[1] + " " + monitor[2]).TrimEnd()));
            testView.UpdateStatusArea(string.Join(Environment.NewLine, lines));
        }

        /// <summary>
        /// Writes the test, the job id, the date, the time, the status and the monitor parameters
        /// to the file the model names; a file that cannot be written goes to the error display.
        /// </summary>
        private void WriteExternalFile()
        {
            DateTime now = DateTime.Now;
            var lines = new List<string>
            {
                Row(GetText(MessageIDs.Title)),
                Row(GetText(MessageIDs.CSSJobID), GetText(MessageIDs.NA_Text)),
                Row(GetText(MessageIDs.Date), now.ToString(TestConstants.DateFormat, CultureInfo.InvariantCulture)),
                Row(GetText(MessageIDs.Time), now.ToString(TestConstants.TimeFormat, CultureInfo.InvariantCulture)),
                Row(GetText(MessageIDs.StatusHeader), statusText)
            };
            lines.AddRange(monitors.Values.Select(monitor => Row(monitor)));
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

        /// <summary>
        /// The message of a status, by its name (each status has one); a status the test does
        /// not know (Unknown) shows as N/A.
        /// </summary>
        private string StatusText(TestStatus status)
        {
            MessageIDs message;
            return GetText(Enum.TryParse(status.ToString(), out message) ? message : MessageIDs.NA_Text);
        }

        private string GetText(MessageIDs id)
        {
            return stringProvider.GetString(id);
        }
    }
}
