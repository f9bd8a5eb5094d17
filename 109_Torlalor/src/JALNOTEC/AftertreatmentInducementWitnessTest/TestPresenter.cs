using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Torlalor.INSITE.AftertreatmentInducementWitnessTest;
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Localization;

namespace Torlalor.JALNOTEC.AftertreatmentInducementWitnessTest
{
    /// <summary>
    /// Joins the test's page and model: it fills the page from the ECM when it loads, takes the
    /// inputs chosen (a test time over the ECM's maximum is refused with the tool tip), allows the
    /// start once they are complete, starts and stops the test, and shows the inducement response,
    /// the monitors and the errors the model reports.
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        private const string ResourceBaseName = "Torlalor.JALNOTEC.AftertreatmentInducementWitnessTest.TestResources";

        /// <summary>
        /// The message of each status; a status the test does not know (Unknown) is one that could
        /// not be read.
        /// </summary>
        private static readonly Dictionary<TestStatus, MessageIDs> StatusMessages = new Dictionary<TestStatus, MessageIDs>
        {
            { TestStatus.Inactive, MessageIDs.Inactive },
            { TestStatus.MostSevereResponse, MessageIDs.MostSevereResponse },
            { TestStatus.ModerateSevereResponse, MessageIDs.ModerateSevereResponse },
            { TestStatus.LeastSevereResponse, MessageIDs.LeastSevereResponse },
            { TestStatus.CriticalResponse, MessageIDs.CriticalResponse },
            { TestStatus.ECMFaults, MessageIDs.ECMFaults },
            { TestStatus.TimerExpired, MessageIDs.TimerExpired },
            { TestStatus.NoEngineSpeed, MessageIDs.NoEngineSpeed },
            { TestStatus.Unknown, MessageIDs.ReadOperationFailed }
        };

        private readonly ITestView testView;
        private ITestModel testModel;
        private LocalizedStringProvider stringProvider;
        private IErrorDisplay errorDisplay;

        // The inducements the ECM may witness (by type: its text and severities), the severities
        // offered for the type chosen, the longest test time (s) and whether the one chosen is
        // within it, and whether the inputs allow the start.
        private Dictionary<int, Dictionary<string, List<int>>> inducements = new Dictionary<int, Dictionary<string, List<int>>>();
        private List<int> severities = new List<int>();
        private int maxTestTime = -1;
        private bool testTimeValid;
        private bool startEnabled;

        /// <summary>
        /// The presenter of the page: it follows the page's events from now on.
        /// </summary>
        public TestPresenter(ITestView testView)
        {
            this.testView = testView;
            testView.SetModel += SetModel;
            testView.Initialize += (regKeyPath, errorDisplayValue, kernel) => Init(regKeyPath, errorDisplayValue, kernel);
            testView.LoadUIPage += LoadUIPage;
            testView.UnloadUIPage += Unload;
            testView.OnStartTest += StartTest;
            testView.OnStopTest += StopTest;
            testView.TestActiveRequested += IsTestActive;
            testView.CanExitRequested += () => !IsTestActive();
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
            stringProvider = LocalizedStringProvider.FromResourceManager(ResourceBaseName, typeof(TestPresenter).Assembly);
            testModel.TestStatusUpdated += OnTestStatusUpdated;
            testModel.ErrorOccurred += OnErrorOccurred;
            testModel.ErrorOccurredInOperation += OnErrorOccurredInOperation;
            testModel.MonitorUpdated += OnMonitorUpdated;
            testModel.TestStopped += OnTestStopped;
        }

        /// <summary>
        /// Fills the page: its texts, the test modes and inducement types, the monitor grid with
        /// the values the ECM holds and the status it reports; the inputs wait for the test mode.
        /// On an application the test is not for, the status area says so and nothing can be
        /// chosen.
        /// </summary>
        public void LoadUIPage()
        {
            testView.SetTitle(GetText(MessageIDs.Title));
            testView.SetSubtitle(GetText(MessageIDs.Subtitle));
            inducements = testModel.ReadParameterLogArray();
            testView.InitializeUI(GetText(MessageIDs.StatusHeader), GetText(MessageIDs.MonitorsHeader), GetText(MessageIDs.AITManualMode), GetText(MessageIDs.AITFullMode),
                inducements.Values.Select(type => type.Keys.First()).ToList(), GetText(MessageIDs.InputsHeader), GetText(MessageIDs.TestMode), GetText(MessageIDs.TestTime),
                GetText(MessageIDs.InducementType), GetText(MessageIDs.InducementSeverity), GetText(MessageIDs.MonitorsColumnName), GetText(MessageIDs.MonitorsColumnValue),
                GetText(MessageIDs.MonitorsColumnUnits));
            DisableStartButton();
            testView.DisableTestTime();
            testView.DisableInducementType();
            testView.DisableInducementSeverity();

            TestState state = testModel.CheckPrecondition();
            List<string> monitors = testModel.SupportedMonitorParametersList;
            testView.SetMonitorGridRowCount(TestConstants.RoWOfMonitorParamater1 + monitors.Count);
            for (int index = 0; index < monitors.Count; index++)
            {
                ParameterDisplayInfo info = testModel.GetParameterDisplayInfo(monitors[index]);
                testView.PopulateMonitorGrid(TestConstants.RoWOfMonitorParamater1 + index, info.DisplayName, info.Unit);
                testView.UpdateMonitorGridParameterValue(TestConstants.RoWOfMonitorParamater1 + index, info.ValueText);
            }

            if (state == TestState.InvalidAppState)
            {
                testView.DisableTestMode();
                testView.UpdateStatusArea(GetText(MessageIDs.InvalidApplicationState));
                return;
            }

            maxTestTime = testModel.ReadMaxTestTime();
            testModel.CheckTestStatus();
        }

        /// <summary>
        /// Starts the test with the inputs chosen; inputs that do not allow it are said in the
        /// status area and nothing is sent. A running test is not started again.
        /// </summary>
        public void StartTest()
        {
            if (IsTestActive())
            {
                return;
            }

            TestState state = startEnabled ? testModel.StartTest() : TestState.InvalidArg;
            if (state == TestState.Running)
            {
                testView.DisableInputParameteres();
            }
            else if (state == TestState.InvalidArg || state == TestState.InvalidAppState)
            {
                testView.UpdateStatusArea(GetText(state == TestState.InvalidArg ? MessageIDs.InvalidArg : MessageIDs.InvalidApplicationState));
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
        /// The page closes: a running test is stopped and the model is no longer listened to.
        /// </summary>
        public void Unload()
        {
            if (testModel == null)
            {
                return;
            }

            StopTest();
            testModel.TestStatusUpdated -= OnTestStatusUpdated;
            testModel.ErrorOccurred -= OnErrorOccurred;
            testModel.ErrorOccurredInOperation -= OnErrorOccurredInOperation;
            testModel.MonitorUpdated -= OnMonitorUpdated;
            testModel.TestStopped -= OnTestStopped;
            testModel = null;
        }

        /// <summary>
        /// The test mode chosen (its place in the list: manual, full): the test time may be chosen,
        /// and for a manual test the inducement type and severity (a full test goes through them
        /// on the ECM).
        /// </summary>
        public void TestModeSelected(ComboBox cmbBoxTestMode)
        {
            testModel.SetTestMode(cmbBoxTestMode.SelectedIndex.ToString(CultureInfo.InvariantCulture));
            testView.EnableTestTime();
            if (cmbBoxTestMode.SelectedIndex == (int)TestModes.Manual)
            {
                testView.EnableInducementType();
                testView.EnableInducementSeverity();
            }
            else
            {
                testView.DisableInducementType();
                testView.DisableInducementSeverity();
            }
            UpdateStartCondition();
        }

        /// <summary>
        /// The test time chosen: one over the ECM's maximum is refused (the tool tip says so and
        /// the start is not allowed), else it is taken.
        /// </summary>
        public void TestTimeSelected(DateTimePicker dtPickerTestTime)
        {
            testTimeValid = dtPickerTestTime.Value.TimeOfDay.TotalSeconds <= maxTestTime;
            testView.UpdateToolTip(testTimeValid ? string.Empty : TestConstants.TooltipMessage);
            if (testTimeValid)
            {
                testModel.SetTestTime(dtPickerTestTime.Value);
            }
            UpdateStartCondition();
        }

        /// <summary>
        /// The inducement type chosen: the severities it may be witnessed at are offered.
        /// </summary>
        public void InducementTypeSelected(ComboBox cmbBoxInducementType)
        {
            string type = Convert.ToString(cmbBoxInducementType.SelectedItem, CultureInfo.InvariantCulture);
            testModel.SetInducementType(type);
            testModel.SetInducementSeverity(-1);
            Dictionary<string, List<int>> inducement = inducements.Values.FirstOrDefault(entry => entry.ContainsKey(type));
            severities = inducement == null ? new List<int>() : inducement[type];
            testView.InitializeSeverities(severities.Select(testModel.SeverityValues).ToList());
            UpdateStartCondition();
        }

        public void InducementSeveritySelected(ComboBox cmbBoxInducementSeverity)
        {
            int index = cmbBoxInducementSeverity.SelectedIndex;
            testModel.SetInducementSeverity(index >= 0 && index < severities.Count ? severities[index] : -1);
            UpdateStartCondition();
        }

        public void EnableStartButton()
        {
            startEnabled = true;
        }

        public void DisableStartButton()
        {
            startEnabled = false;
        }

        #endregion

        private bool IsTestActive()
        {
            return testModel != null && testModel.CurrentTestState == TestState.Running;
        }

        /// <summary>
        /// With a test time over the maximum the start is not allowed; else the page tells from
        /// its inputs whether they are complete.
        /// </summary>
        private void UpdateStartCondition()
        {
            if (testTimeValid)
            {
                testView.TestModeStartEnableCondition();
            }
            else
            {
                DisableStartButton();
            }
        }

        private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            MessageIDs message;
            testView.UpdateStatusArea(GetText(StatusMessages.TryGetValue(e.Status, out message) ? message : MessageIDs.ReadOperationFailed));
        }

        private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            int index = testModel.SupportedMonitorParametersList.IndexOf(e.ParameterId);
            if (index >= 0)
            {
                testView.UpdateMonitorGridParameterValue(TestConstants.RoWOfMonitorParamater1 + index, e.Value);
            }
        }

        private void OnTestStopped(object sender, EventArgs e)
        {
            testView.EnableInputParameteres();
        }

        /// <summary>
        /// A value or status that could not be read, or a stop the ECM did not take: its code goes
        /// to the error display.
        /// </summary>
        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            errorDisplay?.ShowError(e.Error);
        }

        /// <summary>
        /// A start the ECM did not take, or a monitor's read that failed while the test runs.
        /// </summary>
        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            errorDisplay?.ShowError(e.Error);
        }

        private string GetText(MessageIDs id)
        {
            return stringProvider.GetString(id);
        }
    }
}
