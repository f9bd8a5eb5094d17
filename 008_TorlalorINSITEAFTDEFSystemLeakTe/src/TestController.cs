using System;
using System.Collections.Generic;
using System.Globalization;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.AFTDEFSystemLeakTest
{
    /// <summary>
    /// Joins the test's page and model: it fills the page's monitor grid with a row a TIS, checks
    /// the preconditions of the TIS the user selects, starts and stops them, shows their statuses
    /// and DEF pressure, and counts the time remaining down once the doser is primed.
    /// </summary>
    public class TestController : ITestController
    {
        private readonly ITestView testView;
        private ITestModel testModel;
        private ILocalizedStringProvider stringLocalizer;
        private IErrorDisplay errorDisplay;

        /// <summary>
        /// The TIS of each grid row.
        /// </summary>
        private readonly Dictionary<int, TestParameterDisplayInfo> parameterDictionary = new Dictionary<int, TestParameterDisplayInfo>();

        /// <summary>
        /// Whether the doser of the running test is primed (the countdown runs).
        /// </summary>
        private bool primed;

        public TestController(ITestView testView)
        {
            this.testView = testView;
            this.testView.OnStartTest += StartTest;
            this.testView.OnStopTest += StopTest;
            this.testView.LoadUIPage += LoadUIPage;
            this.testView.Unload += Unload;
            this.testView.SetModel += SetModel;
            this.testView.OnInit += (regKeyPath, errorDisplayValue, kernel) => Init(regKeyPath, errorDisplayValue, kernel);
            this.testView.ExecuteCallbackForIsTestActive += IsTestActive;
            this.testView.ExecuteCallbackForCanExitTest += CanExitTest;
            this.testView.DisplayStartButtonEnable += DisplayStoppedState;
        }

        public void SetModel(ITestModel testModel)
        {
            this.testModel = testModel;
        }

        /// <summary>
        /// Sets the page's texts and follows the model.
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            errorDisplay = errorDisplayValue as IErrorDisplay;
            try
            {
                stringLocalizer = (ILocalizedStringProvider)CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0));
                stringLocalizer.StringTable = AFTDEFSystemLeakTestResources.ResourceManager;

                testModel.DEFDoserPumpOverrideTestStatusUpdated += TestStatusUpdated;
                testModel.ErrorOccurred += ErrorOccurred;
                testModel.ErrorOccurredInOperation += RunOperationStatusChanged;
                testModel.MonitorUpdated += MonitorDataUpdated;
                testModel.TestStopped += TestStopped;

                testView.SetTitle(GetText(TestString.Title));
                testView.SetSubtitle(GetText(TestString.Subtitle));
                testView.InitializeUI(GetText(TestString.StatusHeader), GetText(TestString.MonitorsHeader));
            }
            catch (Exception ex)
            {
                errorDisplay?.ShowError(ex);
            }
        }

        /// <summary>
        /// The page is shown: a grid row for each TIS, with its values and preconditions.
        /// </summary>
        public void LoadUIPage()
        {
            try
            {
                CreateDataRowsDictionary();
                CheckTisIdForSelectedTest();
            }
            catch (Exception ex)
            {
                errorDisplay?.ShowError(ex);
            }
        }

        /// <summary>
        /// Checks the preconditions of the selected TIS: a TIS the ECM supports and lets run is
        /// marked met, one that is not selected or not ready is not.
        /// </summary>
        public void CheckTisIdForSelectedTest()
        {
            List<int> selected = GetSelectedTisIds();
            testModel.CheckPrecondition(selected);
            Dictionary<int, TestState> states = testModel.GetCurrentTestState();
            foreach (KeyValuePair<int, TestParameterDisplayInfo> row in parameterDictionary)
            {
                int tisId = row.Value.TISId;
                bool supported = testModel.TestTisInfo[tisId].Support == TestSupport.Supported;
                bool met = selected.Contains(tisId) && states[tisId] != TestState.Precondition;
                testView.UpdateMonitorGridParameterValue(row.Key, TestConstants.SupportedColumn, supported ? TestConstants.Met : TestConstants.NotMet);
                testView.UpdateMonitorGridParameterValue(row.Key, TestConstants.PreconditionColumn, met ? TestConstants.Met : TestConstants.NotMet);
            }
        }

        /// <summary>
        /// Starts the selected TIS whose preconditions are met; with none selected, or none ready,
        /// the status area says why nothing started. A running test is left as it is.
        /// </summary>
        public void StartTest()
        {
            try
            {
                if (IsTestActive())
                {
                    return;
                }

                List<int> selected = GetSelectedTisIds();
                if (testModel.AllTISDisabled || selected.Count == 0)
                {
                    testView.UpdateStatusArea(GetText(TestString.AllTISDisabledMsg));
                    return;
                }

                CheckTisIdForSelectedTest();
                Dictionary<int, TestState> states = testModel.GetCurrentTestState();
                List<int> ready = selected.FindAll(tisId => states[tisId] != TestState.Precondition && states[tisId] != TestState.Running);
                if (ready.Count == 0)
                {
                    testView.UpdateStatusArea(GetText(TestString.TestFailConditionMsg));
                    return;
                }

                testView.SetCheckBoxState(false);
                testModel.StartTest(ready);
                if (!IsTestActive())
                {
                    testView.SetCheckBoxState(true);
                }
            }
            catch (Exception ex)
            {
                errorDisplay?.ShowError(ex);
            }
        }

        /// <summary>
        /// The technician stops the running TIS.
        /// </summary>
        public void StopTest()
        {
            try
            {
                StopCountdown();
                List<int> running = GetRunningTisIds();
                if (running.Count > 0)
                {
                    testModel.StopTest(running);
                }
                testView.SetCheckBoxState(true);
            }
            catch (Exception ex)
            {
                errorDisplay?.ShowError(ex);
            }
        }

        /// <summary>
        /// The time remaining has run out: each running TIS's last status is read (a doser that
        /// lost pressure ends its TIS with that status), then the TIS still running are stopped.
        /// </summary>
        public void TimerReachedToZero()
        {
            try
            {
                foreach (int tisId in GetRunningTisIds())
                {
                    testModel.CheckStatus(tisId);
                }
                StopCountdown();
                List<int> running = GetRunningTisIds();
                if (running.Count > 0)
                {
                    testModel.StopTest(running);
                }
                testView.SetCheckBoxState(true);
            }
            catch (Exception ex)
            {
                errorDisplay?.ShowError(ex);
            }
        }

        public void Unload()
        {
            if (testModel == null)
            {
                return;
            }

            StopTest();
            testModel.DEFDoserPumpOverrideTestStatusUpdated -= TestStatusUpdated;
            testModel.ErrorOccurred -= ErrorOccurred;
            testModel.ErrorOccurredInOperation -= RunOperationStatusChanged;
            testModel.MonitorUpdated -= MonitorDataUpdated;
            testModel.TestStopped -= TestStopped;
            testModel = null;
        }

        /// <summary>
        /// The TIS's name: its aftertreatment and dosing valve; an unknown TIS by its id.
        /// </summary>
        public string GetSupportedTisDisplayName(string tisID)
        {
            int tisId;
            TestTisInformation tis;
            if (!int.TryParse(tisID, NumberStyles.Integer, CultureInfo.InvariantCulture, out tisId) || !testModel.TestTisInfo.TryGetValue(tisId, out tis))
            {
                return tisID;
            }
            return string.Format(CultureInfo.CurrentCulture, "{0} {1} {2} {3}", GetText(TestString.Aftertreatment), tis.LegIndex, GetText(TestString.DosingValve), tis.DoserIndex);
        }

        /// <summary>
        /// Whether any TIS is selected: with none, the test cannot start, and the status area
        /// says so.
        /// </summary>
        public void DisplayStoppedState(bool buttonState)
        {
            testModel.AllTISDisabled = !buttonState;
            if (!buttonState)
            {
                testView.UpdateStatusArea(GetText(TestString.AllTISDisabledMsg));
            }
        }

        private bool IsTestActive()
        {
            return testModel != null && testModel.GetCurrentTestState().ContainsValue(TestState.Running);
        }

        private bool CanExitTest()
        {
            return !IsTestActive();
        }

        private string GetText(TestString text)
        {
            return stringLocalizer.GetLocalizedString(AFTDEFSystemLeakTestResources.Key(text));
        }

        private List<int> GetSelectedTisIds()
        {
            var tisIds = new List<int>();
            foreach (int row in testView.GetTisNameForSelectedTest())
            {
                TestParameterDisplayInfo info;
                if (parameterDictionary.TryGetValue(row, out info))
                {
                    tisIds.Add(info.TISId);
                }
            }
            return tisIds;
        }

        private List<int> GetRunningTisIds()
        {
            var tisIds = new List<int>();
            foreach (KeyValuePair<int, TestState> state in testModel.GetCurrentTestState())
            {
                if (state.Value == TestState.Running)
                {
                    tisIds.Add(state.Key);
                }
            }
            return tisIds;
        }

        private int GetRow(int tisId)
        {
            return testView.GetRowIdToUpdateMonitoredData(GetSupportedTisDisplayName(tisId.ToString(CultureInfo.InvariantCulture)));
        }

        private void StopCountdown()
        {
            testView.StopTimer();
            testView.PrimerdState = false;
            primed = false;
        }

        /// <summary>
        /// The grid's header, then a row for each TIS of the model, with its values.
        /// </summary>
        private void CreateDataRowsDictionary()
        {
            List<TestParameterDisplayInfo> data = testModel.GetTestTISData();
            testView.UpdateGridRows(data.Count);
            TestString[] columns = { TestString.Column1, TestString.Column2, TestString.Column3, TestString.Column4, TestString.Column5, TestString.Column6 };
            for (int column = 0; column < TestConstants.ColumnCount; column++)
            {
                testView.PopulateMonitorGrid(TestConstants.HeaderRow, column, GetText(columns[column]));
            }
            TestTisInformation first = data.Count > 0 ? testModel.TestTisInfo[data[0].TISId] : null;
            if (first != null)
            {
                testView.PopulateMonitorGrid(TestConstants.HeaderRow, TestConstants.DEFPressureColumn, WithUnit(GetText(TestString.Column4), first.DEFPressureId));
                testView.PopulateMonitorGrid(TestConstants.HeaderRow, TestConstants.TimerColumn, WithUnit(GetText(TestString.Column5), first.TimerId));
            }

            parameterDictionary.Clear();
            for (int index = 0; index < data.Count; index++)
            {
                int row = index + 1;
                parameterDictionary[row] = data[index];
                testView.PopulateMonitorGrid(row, TestConstants.TestColumn, GetSupportedTisDisplayName(data[index].TISId.ToString(CultureInfo.InvariantCulture)));
            }
            UpDateDictionaryValue(parameterDictionary);
        }

        /// <summary>
        /// A column's name and the unit of its parameter: "DEF Pressure (kPa)".
        /// </summary>
        private string WithUnit(string name, string token)
        {
            string unit;
            if (!testModel.ParameterNameUnitInfo.TryGetValue(int.Parse(token, CultureInfo.InvariantCulture), out unit) || string.IsNullOrEmpty(unit))
            {
                return name;
            }
            return name + TestConstants.OpenBraket + unit + TestConstants.CloseBraket;
        }

        /// <summary>
        /// Shows the values of each row's TIS.
        /// </summary>
        private void UpDateDictionaryValue(Dictionary<int, TestParameterDisplayInfo> testParameterDictionary)
        {
            foreach (KeyValuePair<int, TestParameterDisplayInfo> row in testParameterDictionary)
            {
                testView.UpdateMonitorGridParameterValue(row.Key, TestConstants.DEFPressureColumn, row.Value.DEFPressure);
                testView.UpdateMonitorGridParameterValue(row.Key, TestConstants.TimerColumn, row.Value.Timer);
                testView.UpdateMonitorGridParameterValue(row.Key, TestConstants.StatusColumn, row.Value.Status);
            }
        }

        #region Model events

        private void ErrorOccurred(object o, ErrorOccurredEventArgs s)
        {
            errorDisplay?.ShowError(s.Error);
        }

        private void RunOperationStatusChanged(object o, RunOperationEventArgs s)
        {
            errorDisplay?.ShowError(s.Error);
        }

        /// <summary>
        /// A TIS's status: shown in its row and the status area. Once the doser of a running TIS
        /// is primed, the time remaining (the ECM's) counts down.
        /// </summary>
        private void TestStatusUpdated(object o, TestStatusUpdatedEventArgs s)
        {
            string text = testModel.GetDisplayValueForStatusParameter(s.TISId, (int)s.Status);
            int row = GetRow(s.TISId);
            testView.UpdateMonitorGridParameterValue(row, TestConstants.StatusColumn, text);
            testView.UpdateStatusArea(text);

            if (s.Status == Status.DOSER_PRIMED && !primed && testModel.GetCurrentTestState()[s.TISId] == TestState.Running)
            {
                primed = true;
                TestParameterDisplayInfo info = testModel.GetTestTISData().Find(data => data.TISId == s.TISId);
                testView.UpdateMonitorGridParameterValue(row, TestConstants.TimerColumn, info.Timer);
                testView.PrimerdState = true;
                testView.Timing();
            }
        }

        private void MonitorDataUpdated(object o, MonitorUpdatedEventArgs s)
        {
            foreach (KeyValuePair<int, TestParameterDisplayInfo> row in parameterDictionary)
            {
                if (testModel.TestTisInfo[row.Value.TISId].DEFPressureId == s.ParameterId)
                {
                    testView.UpdateMonitorGridParameterValue(row.Key, TestConstants.DEFPressureColumn, s.Value);
                }
            }
        }

        /// <summary>
        /// No TIS runs any more (the technician, the countdown or the ECM ended it).
        /// </summary>
        private void TestStopped(object o, EventArgs s)
        {
            StopCountdown();
            testView.SetCheckBoxState(true);
        }

        #endregion
    }
}
