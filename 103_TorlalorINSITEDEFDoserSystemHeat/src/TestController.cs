using System;
using System.Collections.Generic;
using System.Globalization;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.DEFDoserSystemHeaterTest
{
    /// <summary>
    /// Joins the test's page and model: it fills the page's monitor grid with a row a heater TIS,
    /// checks which of the TIS the user selects can run, starts and stops them, and shows their
    /// statuses, timers and attempts.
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
        private readonly Dictionary<int, TisParameters> parameterDictionary = new Dictionary<int, TisParameters>();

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
                stringLocalizer.StringTable = DEFDoserSystemHeaterTestResources.ResourceManager;

                testModel.TestStatusUpdated += TestStatusUpdated;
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
        /// The page is shown: a grid row for each heater TIS, with its values and whether it can run.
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
        /// Checks the selected TIS: one the ECM supports and lets run is marked in the selection
        /// column, one that is not selected or not ready is not; with none selected, the status
        /// area says so.
        /// </summary>
        public void CheckTisIdForSelectedTest()
        {
            List<int> selected = GetSelectedTisIds();
            if (selected.Count == 0)
            {
                testView.UpdateStatusArea(GetText(TestString.AllTISDisabledMsg));
            }
            testModel.CheckPrecondition(selected);
            Dictionary<int, TestState> states = testModel.GetCurrentTestState();
            foreach (KeyValuePair<int, TisParameters> row in parameterDictionary)
            {
                int tisId = row.Value.TISId;
                bool ready = selected.Contains(tisId) && testModel.TestTisInfo[tisId].Support == DEFDoserSystemHeaterTestSupport.Supported && states[tisId] != TestState.Precondition;
                testView.UpdateMonitorGridParameterValue(row.Key, TestConstants.SelectionColumn, ready ? TestConstants.Met : TestConstants.NotMet);
            }
        }

        /// <summary>
        /// Starts the selected TIS that can run; with none selected, or none ready, the status
        /// area says why nothing started. A running test is left as it is.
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
                List<int> running = GetRunningTisIds();
                if (running.Count > 0)
                {
                    testModel.StopTest(running);
                }
                DisplayStoppedState(true);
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
            testModel.TestStatusUpdated -= TestStatusUpdated;
            testModel.ErrorOccurred -= ErrorOccurred;
            testModel.ErrorOccurredInOperation -= RunOperationStatusChanged;
            testModel.MonitorUpdated -= MonitorDataUpdated;
            testModel.TestStopped -= TestStopped;
            testModel = null;
        }

        /// <summary>
        /// The TIS's name: its aftertreatment and heater relay; an unknown TIS by its id.
        /// </summary>
        public string GetSupportedTisDisplayName(string tisID)
        {
            int tisId;
            TestTisInformation tis;
            if (!int.TryParse(tisID, NumberStyles.Integer, CultureInfo.InvariantCulture, out tisId) || !testModel.TestTisInfo.TryGetValue(tisId, out tis))
            {
                return tisID;
            }
            return string.Format(CultureInfo.CurrentCulture, "{0} {1} {2}", GetText(TestString.Aftertreatment), tis.LegIndex, GetText(tis.RelayName));
        }

        /// <summary>
        /// The test has stopped (or cannot start): the TIS can be selected again as the flag says.
        /// </summary>
        public void DisplayStoppedState(bool buttonState)
        {
            testView.SetCheckBoxState(buttonState);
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
            return stringLocalizer.GetLocalizedString(DEFDoserSystemHeaterTestResources.Key(text));
        }

        private List<int> GetSelectedTisIds()
        {
            var tisIds = new List<int>();
            foreach (int row in testView.GetTisNameForSelectedTest())
            {
                TisParameters info;
                if (parameterDictionary.TryGetValue(row, out info))
                {
                    tisIds.Add(info.TISId);
                }
            }
            testModel.AllTISDisabled = tisIds.Count == 0;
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

        /// <summary>
        /// The grid's header, then a row for each TIS of the model, with its values.
        /// </summary>
        private void CreateDataRowsDictionary()
        {
            List<TisParameters> data = testModel.GetTestDataToDisplay();
            testView.UpdateGridRows(data.Count);
            TestString[] columns = { TestString.Relay_Header, TestString.Selection_Header, TestString.Timer_Header, TestString.NumberofAttempts_Header, TestString.MaximumRetries_Header, TestString.Status_Header };
            for (int column = 0; column < TestConstants.ColumnCount; column++)
            {
                testView.PopulateMonitorGrid(TestConstants.HeaderRow, column, GetText(columns[column]));
            }
            if (data.Count > 0)
            {
                testView.PopulateMonitorGrid(TestConstants.HeaderRow, TestConstants.TimerColumn, WithUnit(GetText(TestString.Timer_Header), testModel.TestTisInfo[data[0].TISId].TimerId));
            }

            parameterDictionary.Clear();
            for (int index = 0; index < data.Count; index++)
            {
                int row = index + 1;
                parameterDictionary[row] = data[index];
                testView.PopulateMonitorGrid(row, TestConstants.RelayColumn, GetSupportedTisDisplayName(data[index].TISId.ToString(CultureInfo.InvariantCulture)));
            }
            UpDateDictionaryValue(parameterDictionary);
        }

        /// <summary>
        /// A column's name and the unit of its parameter: "Timer (s)".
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
        private void UpDateDictionaryValue(Dictionary<int, TisParameters> testParameterDictionary)
        {
            foreach (KeyValuePair<int, TisParameters> row in testParameterDictionary)
            {
                testView.UpdateMonitorGridParameterValue(row.Key, TestConstants.TimerColumn, row.Value.Timer);
                testView.UpdateMonitorGridParameterValue(row.Key, TestConstants.NumberOfAttemptsColumn, row.Value.NumberOfAttempts);
                testView.UpdateMonitorGridParameterValue(row.Key, TestConstants.MaximumRetriesColumn, row.Value.MaximumRetries);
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
        /// A TIS's status: shown in its row and, with the TIS's name, in the status area.
        /// </summary>
        private void TestStatusUpdated(object o, TestStatusUpdatedEventArgs s)
        {
            string text = testModel.GetDisplayValueForStatusParameter(s.TISId, (int)s.Status);
            testView.UpdateMonitorGridParameterValue(GetRow(s.TISId), TestConstants.StatusColumn, text);
            testView.UpdateStatusArea(GetSupportedTisDisplayName(s.TISId.ToString(CultureInfo.InvariantCulture)) + TestConstants.StatusSeparator + text);
        }

        /// <summary>
        /// A running TIS's timer or attempts.
        /// </summary>
        private void MonitorDataUpdated(object o, MonitorUpdatedEventArgs s)
        {
            foreach (KeyValuePair<int, TisParameters> row in parameterDictionary)
            {
                TestTisInformation tis = testModel.TestTisInfo[row.Value.TISId];
                if (tis.TimerId == s.ParameterId)
                {
                    testView.UpdateMonitorGridParameterValue(row.Key, TestConstants.TimerColumn, s.Value);
                }
                else if (tis.NumberOfAttemptsId == s.ParameterId)
                {
                    testView.UpdateMonitorGridParameterValue(row.Key, TestConstants.NumberOfAttemptsColumn, s.Value);
                }
            }
        }

        /// <summary>
        /// No TIS runs any more (the technician or the ECM ended it).
        /// </summary>
        private void TestStopped(object o, EventArgs s)
        {
            DisplayStoppedState(true);
        }

        #endregion
    }
}
