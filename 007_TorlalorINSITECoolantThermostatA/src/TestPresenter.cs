using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.CoolantThermostatActuatorTest
{
    /// <summary>
    /// Joins the page and the test's logic: fills the page from the ECM when it loads, starts and
    /// stops the test, shows the status, the monitors and the errors the model reports, and writes
    /// the results to the external file when a test ends.
    /// </summary>
    public class TestPresenter : ICoolantThermostatActuatorTestPresenter
    {
        /// <summary>
        /// The text of each status the test names; any other shows the N/A text.
        /// </summary>
        private static readonly Dictionary<TestStatus, CoolantThermostatActuatorTestString> StatusMessages = new Dictionary<TestStatus, CoolantThermostatActuatorTestString>
        {
            { TestStatus.INACTIVE, CoolantThermostatActuatorTestString.NotRunning },
            { TestStatus.ACTIVE, CoolantThermostatActuatorTestString.Running },
            { TestStatus.BATTERY_VOLTAGE_LOW, CoolantThermostatActuatorTestString.BatteryVoltageLow },
            { TestStatus.ENGINE_SPEED_DETECTED, CoolantThermostatActuatorTestString.EngineSpeedDetected },
            { TestStatus.FAULT_CONDITIONS_DETECTED, CoolantThermostatActuatorTestString.FaultConditionsDetected },
            { TestStatus.TEST_PASS, CoolantThermostatActuatorTestString.TestPass },
            { TestStatus.TEST_RESPONSE_FAILED, CoolantThermostatActuatorTestString.TestResponseFailed },
            { TestStatus.TEST_OVERSHOOT_FAILED, CoolantThermostatActuatorTestString.TestOvershootFailed },
            { TestStatus.TEST_STABILITY_FAILED, CoolantThermostatActuatorTestString.TestStabilityFailed }
        };

        private readonly ITestView view;
        private ITestModel model;
        private ILocalizedStringProvider strings;
        private IErrorDisplay errorDisplay;

        // The status shown and the monitors' rows (name, value, unit), for the external file
        private string statusText = string.Empty;
        private readonly List<string[]> monitors = new List<string[]>();

        /// <summary>
        /// The presenter of the page; it listens to the page's events.
        /// </summary>
        public TestPresenter(ITestView testView)
        {
            this.view = testView;
            this.view.SetModel += (sender, e) => this.SetModel(e.TestSetModel);
            this.view.OnInit += (sender, e) => this.Init(e.RegKeyPath, e.ErrorDisplay, e.Kernel);
            this.view.LoadUIPage += (sender, e) => this.LoadUIPage();
            this.view.Unload += (sender, e) => this.Unload();
            this.view.OnStartTest += (sender, e) => this.StartTest();
            this.view.OnStopTest += (sender, e) => this.StopTest();
            this.view.ExecuteCallbackForIsTestActive += (sender, e) => e.RequestStatus = this.IsTestActive();
            this.view.ExecuteCallbackForCanExitTest += (sender, e) => e.RequestStatus = !this.IsTestActive();
        }

        public void SetModel(ITestModel testModel)
        {
            this.model = testModel;
        }

        /// <summary>
        /// Keeps the error display, reads the texts from the test's resources and listens to the
        /// model (set before).
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            this.errorDisplay = (IErrorDisplay)errorDisplayValue;
            this.strings = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            this.strings.StringTable = TestResources.ResourceManager;
            this.model.CoolantThermostatActuatorTestStatusUpdated += this.OnTestStatusUpdated;
            this.model.ErrorOccurred += this.OnErrorOccurred;
            this.model.ErrorOccurredInOperation += this.OnErrorOccurredInOperation;
            this.model.MonitorUpdated += this.OnMonitorUpdated;
            this.model.TestStopped += this.OnTestStopped;
        }

        /// <summary>
        /// Shows the texts, the monitors with the values the ECM holds (N/A for one whose read the
        /// ECM blocks or that cannot be read) and the status it reports.
        /// </summary>
        public void LoadUIPage()
        {
            this.view.SetTitleAndSubtitle(this.Text(CoolantThermostatActuatorTestString.Title), this.Text(CoolantThermostatActuatorTestString.Subtitle));
            this.view.InitializeUI(this.Text(CoolantThermostatActuatorTestString.StatusHeader), this.Text(CoolantThermostatActuatorTestString.MonitorText));
            this.view.UpdateGridHeader(this.Text(CoolantThermostatActuatorTestString.ParameterText), this.Text(CoolantThermostatActuatorTestString.ValueText), this.Text(CoolantThermostatActuatorTestString.UnitText));
            List<string> parameters = this.model.SupportedMonitorParametersList;
            this.view.SetMonitorGridRowCount(TestConstants.FirstMonitorRow + parameters.Count);
            this.monitors.Clear();
            for (int index = 0; index < parameters.Count; index++)
            {
                ParameterDisplayInfo info = this.model.GetParameterDisplayInfo(parameters[index]);
                string value = this.model.IsReadBlocked(int.Parse(parameters[index], CultureInfo.InvariantCulture)) ? null : this.model.GetDisplayValue(parameters[index]);
                this.monitors.Add(new[] { info.DisplayName, value ?? this.Text(CoolantThermostatActuatorTestString.NA_Text), info.Unit });
                this.view.PopulateMonitorGrid(TestConstants.FirstMonitorRow + index, info.DisplayName, info.Unit);
                this.view.UpdateMonitorGridParameterValue(TestConstants.FirstMonitorRow + index, this.monitors[index][1]);
            }

            this.model.CheckTestStatus();
        }

        /// <summary>
        /// Starts the test; a running one is not started again.
        /// </summary>
        public void StartTest()
        {
            if (!this.IsTestActive())
            {
                this.model.StartTest();
            }
        }

        public void StopTest()
        {
            if (this.IsTestActive())
            {
                this.model.StopTest();
            }
        }

        /// <summary>
        /// The page closes: a running test is stopped and the model is no longer listened to.
        /// </summary>
        public void Unload()
        {
            if (this.model == null)
            {
                return;
            }

            this.StopTest();
            this.model.CoolantThermostatActuatorTestStatusUpdated -= this.OnTestStatusUpdated;
            this.model.ErrorOccurred -= this.OnErrorOccurred;
            this.model.ErrorOccurredInOperation -= this.OnErrorOccurredInOperation;
            this.model.MonitorUpdated -= this.OnMonitorUpdated;
            this.model.TestStopped -= this.OnTestStopped;
            this.model = null;
        }

        private bool IsTestActive()
        {
            return this.model != null && this.model.GetCurrentTestState() == TestState.Running;
        }

        /// <summary>
        /// The text of a message, by its number.
        /// </summary>
        private string Text(CoolantThermostatActuatorTestString id)
        {
            return this.strings.GetString(((int)id).ToString(CultureInfo.InvariantCulture));
        }

        private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            CoolantThermostatActuatorTestString message;
            this.statusText = this.Text(StatusMessages.TryGetValue(e.Status, out message) ? message : CoolantThermostatActuatorTestString.NA_Text);
            this.view.UpdateStatusArea(this.statusText);
        }

        private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            int index = this.model.SupportedMonitorParametersList.IndexOf(e.ParameterId);
            if (index >= 0 && index < this.monitors.Count)
            {
                this.monitors[index][1] = e.Value;
                this.view.UpdateMonitorGridParameterValue(TestConstants.FirstMonitorRow + index, e.Value);
            }
        }

        /// <summary>
        /// The test ended (stopped, passed, failed or refused by the ECM): its results go to the
        /// external file.
        /// </summary>
        private void OnTestStopped(object sender, EventArgs e)
        {
            this.WriteExternalFile();
        }

        /// <summary>
        /// A value or the status that could not be read: its code goes to the error display.
        /// </summary>
        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            this.errorDisplay.ShowError(e.Error);
        }

        /// <summary>
        /// A start or a stop the ECM did not take.
        /// </summary>
        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            this.errorDisplay.ShowError(e.Error);
        }

        /// <summary>
        /// Writes the tool, its version, the time, the status and the monitors to the file the
        /// model names; a file that cannot be written goes to the error display.
        /// </summary>
        private void WriteExternalFile()
        {
            DateTime now = DateTime.Now;
            List<string> lines = new List<string>
            {
                Row(this.Text(CoolantThermostatActuatorTestString.ToolTitle)),
                Row(this.Text(CoolantThermostatActuatorTestString.ToolVersion), this.model.GetCurrentToolVersion()),
                Row(this.Text(CoolantThermostatActuatorTestString.CSSJobID), this.Text(CoolantThermostatActuatorTestString.NA_Text)),
                Row(this.Text(CoolantThermostatActuatorTestString.Date), now.ToString(this.Text(CoolantThermostatActuatorTestString.DateFormate), CultureInfo.InvariantCulture)),
                Row(this.Text(CoolantThermostatActuatorTestString.Time), now.ToString(this.Text(CoolantThermostatActuatorTestString.MinFormate), CultureInfo.InvariantCulture)),
                Row(this.Text(CoolantThermostatActuatorTestString.StatusHeader), this.statusText),
                Row(this.Text(CoolantThermostatActuatorTestString.ParameterText), this.Text(CoolantThermostatActuatorTestString.ValueText), this.Text(CoolantThermostatActuatorTestString.UnitText))
            };
            lines.AddRange(this.monitors.Select(monitor => Row(monitor)));
            try
            {
                string file = this.model.GetExternalFileName();
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllLines(file, lines, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                this.errorDisplay.ShowError(ex);
            }
        }

        private static string Row(params string[] fields)
        {
            return string.Join(TestConstants.Comma, fields.Select(field => "\"" + (field ?? string.Empty).Replace("\"", "\"\"") + "\""));
        }
    }
}
