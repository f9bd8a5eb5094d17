using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.XPath;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using Torlalor.JALNOTEC.DEFDoserPumpOverrideTest;

namespace Torlalor.INSITE.DEFDoserPumpOverrideTest
{
    /// <summary>
    /// Implementation of the ITestController interface.
    /// </summary>
    public class TestController : ITestController
    {
        /// <summary>
        /// The marks of the precondition column: met, not met.
        /// </summary>
        private const string PreconditionMet = "\u2713";
        private const string PreconditionNotMet = "X";

        private ITestView testView;
        private ITestModel testModel;
        private ILocalizedStringProvider stringLocalizer;
        private object containerKernel;
        private IEventPublisher eventPublisher;
        private IErrorDisplay errorDisplay;
        private List<int> tisIdList;
        private Dictionary<int, TestParameterDisplayInfo> parameterDictionary;

        /// <summary>
        /// The status area's line of each TIS test, by TIS id.
        /// </summary>
        private readonly Dictionary<int, string> statusLines = new Dictionary<int, string>();

        #region Start Methods
        #region COM Constructor

        /// <summary>
        /// The parameterless constructor passes a null view, so the parameter list and string
        /// localizer are never set up on this path.
        /// </summary>
        public TestController()
            : this(null)
        {
        }

        #endregion
        #region Non-COM Constructor

        public TestController(ITestView testView)
        {
            this.testView = testView;

            // A null view skips both assignments, and stringLocalizer then stays null.
            if (this.testView != null)
            {
                // The view's parameter interface is handed to TestParameterList here, before any
                // other member can use it.
                TestParameterList.SetComInterface(this.testView.CNLParameters);
                this.stringLocalizer = this.testView.CNLStringLocalizer;

                // Wire up events from view
                this.testView.LoadUIPage += this.LoadUIPage;
                this.testView.OnStartTest += this.StartTest;
                this.testView.OnStopTest += this.StopTest;
                this.testView.Unload += this.Unload;
                this.testView.SetModel += this.SetModel;
                this.testView.OnInit += this.Init;
                this.testView.CellChanged += this.CellChange;
                this.testView.ExecuteCallbackForIsTestActive += this.IsStoppable;
                this.testView.ExecuteCallbackForCanExitTest += () => !this.IsStoppable();
            }
        }
        #endregion

        #region IsTestSupported Method

        /// <summary>
        /// The test is supported when the ECU supports and enables one of its TIS tests at least.
        /// </summary>
        private bool IsTestSupported()
        {
            return !this.testModel.AllTISDisabled;
        }

        #endregion

        #region SetModel Method

        public void SetModel(ITestModel testModel)
        {
            this.testModel = testModel;
        }

        #endregion

        #region GetSupportedTisDisplayName

        /// <summary>
        /// The name of a TIS test's dosing valve: "Aftertreatment leg Dosing Valve doser".
        /// </summary>
        public string GetSupportedTisDisplayName(string tisID)
        {
            int tisId = int.Parse(tisID, System.Globalization.CultureInfo.InvariantCulture);
            foreach (TestParameterDisplayInfo info in this.parameterDictionary.Values)
            {
                if (info.TISId == tisId)
                {
                    int legIndex;
                    int doserIndex;
                    this.SplitLedAndDosingIndex(info.SupportedDosingValve, out legIndex, out doserIndex);
                    return this.GetText(TestString.Aftertreatment) + " " + legIndex + " " + this.GetText(TestString.DosingValve) + " " + doserIndex;
                }
            }
            return null;
        }

        #endregion

        #region LoadUIPage method

        /// <summary>
        /// The page shows the TIS tests in its grid, with the values the ECM holds.
        /// </summary>
        public void LoadUIPage()
        {
            try
            {
                this.CreateDataRowsDictionary();
                this.UpDateDictionaryValue(this.parameterDictionary);
                if (!this.IsTestSupported())
                {
                    this.testView.UpdateStatusArea(this.GetText(TestString.AllTISDisabledMsg));
                }
            }
            catch (Exception ex)
            {
                this.errorDisplay.ShowError(ex);
            }
        }

        #endregion

        #region Init Method

        /// <summary>
        /// The model is the page's helper, set before; the view hands over the host's error display
        /// and kernel. The TIS tests come from the parameter information file.
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            this.errorDisplay = errorDisplayValue as IErrorDisplay;
            this.containerKernel = kernel;
            this.eventPublisher = new EventPublisher();
            try
            {
                this.testModel.ErrorOccurred += this.ErrorOccurred;
                this.testModel.ErrorOccurredInOperation += this.RunOperationStatusChanged;
                this.testModel.DEFDoserPumpOverrideTestStatusUpdated += this.TestStatusUpdated;
                this.testModel.MonitorUpdated += this.MonitorDataUpdated;
                this.testModel.TestStopped += this.TestStopped;

                this.testView.SetTitle(this.GetText(TestString.Title));
                this.testView.SetSubtitle(this.GetText(TestString.Subtitle));
                this.testView.InitializeUI(this.GetText(TestString.StatusHeader), this.GetText(TestString.MonitorsHeader));
                this.testView.DisplayCautionMessage(this.GetText(TestString.Instructions), this.GetText(TestString.InstructionsHeader));
                this.testModel.TestTisInfo = TestParameterList.Load(GetParameterInfoFile());
                this.tisIdList = new List<int>();
            }
            catch (Exception ex)
            {
                this.errorDisplay.ShowError(ex);
            }
        }
        #endregion

        #region IsStoppable Method
        /// <summary>
        /// The test can be stopped while one of its TIS tests runs.
        /// </summary>
        private bool IsStoppable()
        {
            return this.testModel != null && this.testModel.GetCurrentTestState().ContainsValue(TestState.Running);
        }
        #endregion

        #region StartTest Method
        /// <summary>
        /// Starts the chosen TIS tests whose precondition is met, once the user confirms the
        /// warning; with none, or none the ECU enables, the status area says why.
        /// </summary>
        public void StartTest()
        {
            if (this.IsStoppable())
            {
                return;
            }

            if (!this.IsTestSupported())
            {
                this.testView.UpdateStatusArea(this.GetText(TestString.AllTISDisabledMsg));
                return;
            }

            this.CheckTisIdForSelectedTest();
            Dictionary<int, TestState> states = this.testModel.GetCurrentTestState();
            List<int> ready = this.tisIdList.FindAll(tisId => states[tisId] == TestState.Precondition);
            if (ready.Count == 0)
            {
                this.testView.UpdateStatusArea(this.GetText(TestString.TestFailConditionMsg));
                return;
            }

            if (this.testView.DisplayWarningMessage(this.GetText(TestString.PopupMessage), this.GetText(TestString.Title)) != DialogResult.OK)
            {
                return;
            }

            this.testView.SetCheckBoxState(false);
            this.eventPublisher.Publish(EventIDs.StartTest);
            this.testModel.StartTest(ready);
            if (!this.IsStoppable())
            {
                this.DisplayStoppedState(true);
            }
        }
        #endregion

        #region CheckTisIdForSelectedTest Method

#pragma warning disable CA1822 // Mark members as static
        /// <summary>
        /// The TIS tests of the chosen rows, and whether each meets its precondition (the
        /// precondition column).
        /// </summary>
        public void CheckTisIdForSelectedTest()
        {
            this.tisIdList = new List<int>();
            foreach (int row in this.testView.GetTisNameForSelectedTest())
            {
                this.tisIdList.Add(this.parameterDictionary[row].TISId);
            }

            this.testModel.CheckPrecondition(this.tisIdList);
            Dictionary<int, TestState> states = this.testModel.GetCurrentTestState();
            foreach (KeyValuePair<int, TestParameterDisplayInfo> row in this.parameterDictionary)
            {
                int tisId = row.Value.TISId;
                if (states[tisId] != TestState.Running)
                {
                    this.testView.UpdateMonitorGridParameterValue(row.Key, TestConstants.column1,
                        !this.tisIdList.Contains(tisId) ? string.Empty : states[tisId] == TestState.Precondition ? PreconditionMet : PreconditionNotMet);
                }
            }
        }
#pragma warning restore CA1822 // Mark members as static
      #endregion
      
      #region StopTest Method

      public void StopTest()
      {
          if (this.IsStoppable())
          {
              this.testModel.StopTest(this.tisIdList);
          }
      }
      #endregion

      #region Unload Method

      /// <summary>
      /// A running test is stopped; the controller lets go of the model's events.
      /// </summary>
      public void Unload()
      {
          if (this.testModel == null)
          {
              return;
          }

          this.StopTest();
          this.testModel.ErrorOccurred -= this.ErrorOccurred;
          this.testModel.ErrorOccurredInOperation -= this.RunOperationStatusChanged;
          this.testModel.DEFDoserPumpOverrideTestStatusUpdated -= this.TestStatusUpdated;
          this.testModel.MonitorUpdated -= this.MonitorDataUpdated;
          this.testModel.TestStopped -= this.TestStopped;
      }
      #endregion
      #endregion

        #region DisplayStoppedState Method
      
        /// <summary>
        /// The test has stopped: the choice of tests is open again (buttonState) and the grid shows
        /// the values the ECM now holds.
        /// </summary>
        public void DisplayStoppedState(bool buttonState)
        {
            this.testView.SetCheckBoxState(buttonState);
            List<TestParameterDisplayInfo> data = this.testModel.GetTestTISData();
            foreach (int row in new List<int>(this.parameterDictionary.Keys))
            {
                this.parameterDictionary[row] = data.Find(info => info.TISId == this.parameterDictionary[row].TISId);
            }
            this.UpDateDictionaryValue(this.parameterDictionary);
        }
        #endregion

        #region EventHandler

        private void ErrorOccurred(object o, ErrorOccurredEventArgs s)
        {
            this.errorDisplay.ShowError(s.Error);
        }
        #endregion

        private void RunOperationStatusChanged(object o, RunOperationEventArgs s)
        {
            this.errorDisplay.ShowError(s.Error);
        }
        #region TestStatusUpdated

        /// <summary>
        /// A TIS test's status: its line of the status area and its cell of the grid.
        /// </summary>
        private void TestStatusUpdated(object o, TestStatusUpdatedEventArgs s)
        {
            string displayName = this.GetSupportedTisDisplayName(s.TISId.ToString(System.Globalization.CultureInfo.InvariantCulture));
            string status = this.testModel.GetDisplayValueForStatusParameter(s.TISId, (int)s.Status);
            this.statusLines[s.TISId] = displayName + ": " + status;
            this.testView.UpdateStatusArea(string.Join(TestConstants.newLine, this.statusLines.Values));
            int row = this.testView.GetRowIdToUpdateMonitoredData(displayName);
            if (row > 0)
            {
                this.testView.UpdateMonitorGridParameterValue(row, TestConstants.column6, status);
            }
        }

        /// <summary>
        /// The last TIS test has ended.
        /// </summary>
        private void TestStopped(object o, EventArgs s)
        {
            this.DisplayStoppedState(true);
            this.eventPublisher.Publish(EventIDs.ECMTestCompleted);
        }
        #endregion

        #region MonitorDataUpdate
        /// <summary>
        /// A monitored value: the cell of each running TIS test that has the parameter.
        /// </summary>
        private void MonitorDataUpdated(object o, MonitorUpdatedEventArgs s)
        {
            Dictionary<int, TestState> states = this.testModel.GetCurrentTestState();
            foreach (KeyValuePair<int, TestTisInformation> tis in this.testModel.TestTisInfo)
            {
                string[] ids = { tis.Value.DEFPressureId, tis.Value.TimerId, tis.Value.DosingRateId, tis.Value.DosingVolumeId };
                int column = Array.IndexOf(ids, s.ParameterId);
                if (column >= 0 && states[tis.Key] == TestState.Running)
                {
                    int row = this.testView.GetRowIdToUpdateMonitoredData(this.GetSupportedTisDisplayName(tis.Key.ToString(System.Globalization.CultureInfo.InvariantCulture)));
                    if (row > 0)
                    {
                        this.testView.UpdateMonitorGridParameterValue(row, TestConstants.column2 + column, s.Value);
                    }
                }
            }
        }
        #endregion

        #region CellChange
        private void CellChange(object o, EventArgs s)
        {
            this.CheckTisIdForSelectedTest();
        }
        #endregion
        #region UpDateDictionaryValue
        /// <summary>
        /// Shows each row's values in the grid.
        /// </summary>
        private void UpDateDictionaryValue(Dictionary<int, TestParameterDisplayInfo> testParameterDictionary)
        {
            foreach (KeyValuePair<int, TestParameterDisplayInfo> row in testParameterDictionary)
            {
                this.testView.UpdateMonitorGridParameterValue(row.Key, TestConstants.column2, row.Value.DEFPressure);
                this.testView.UpdateMonitorGridParameterValue(row.Key, TestConstants.column3, row.Value.Timer);
                this.testView.UpdateMonitorGridParameterValue(row.Key, TestConstants.column4, row.Value.DosingRate);
                this.testView.UpdateMonitorGridParameterValue(row.Key, TestConstants.column5, row.Value.DosingVolume);
                this.testView.UpdateMonitorGridParameterValue(row.Key, TestConstants.column6, row.Value.Status);
            }
        }
        #endregion

        #region CreateDataRowDictionary
        /// <summary>
        /// A row of the grid for each TIS test (from row 1), named by its dosing valve; the header
        /// row names the columns, with the units of the monitors.
        /// </summary>
        private void CreateDataRowsDictionary()
        {
            this.parameterDictionary = new Dictionary<int, TestParameterDisplayInfo>();
            foreach (TestParameterDisplayInfo info in this.testModel.GetTestTISData())
            {
                this.parameterDictionary.Add(this.parameterDictionary.Count + 1, info);
            }

            this.testView.UpdateGridRows(this.parameterDictionary.Count);
            TestString[] headers = { TestString.Column1, TestString.Column2, TestString.Column3, TestString.Column4, TestString.Column5, TestString.Column6, TestString.Column7 };
            for (int column = TestConstants.column0; column <= TestConstants.column6; column++)
            {
                string unit;
                string header = this.GetText(headers[column]);
                if (this.testModel.ParameterNameUnitInfo.TryGetValue(column, out unit) && !string.IsNullOrEmpty(unit))
                {
                    header += " " + TestConstants.OpenBraket + unit + TestConstants.CloseBraket;
                }
                this.testView.PopulateMonitorGrid(0, column, header);
            }

            foreach (KeyValuePair<int, TestParameterDisplayInfo> row in this.parameterDictionary)
            {
                this.testView.PopulateMonitorGrid(row.Key, TestConstants.column0, this.GetSupportedTisDisplayName(row.Value.TISId.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            }
        }

        /// <summary>
        /// The parameter information file: in the folder the INSITE data pack's registry key names
        /// (its default value), else beside the add-in's library.
        /// </summary>
        private static string GetParameterInfoFile()
        {
            string folder = Microsoft.Win32.Registry.GetValue(TestConstants.regPathForParamInfoFile, null, null) as string;
            return System.IO.Path.Combine(string.IsNullOrEmpty(folder) ? System.IO.Path.GetDirectoryName(typeof(TestController).Assembly.Location) : folder, TestConstants.ParameterInfoFileName);
        }

        private string GetText(TestString text)
        {
            return this.stringLocalizer.GetLocalizedString(text.ToString());
        }
        #endregion

        #region SplitLedAndDosingIndex
       
        /// <summary>
        /// Split the index into a pair of integer values for Leg and Dosing index
        /// </summary>
        /// <param name="dosingValue">The value containing the indexes to be split</param>
        /// <param name="legIndexInt">The leg index value</param>
        /// <param name="doserIndexInt">The dosing index value</param>
        private void SplitLedAndDosingIndex(string dosingValue, out int legIndexInt, out int doserIndexInt)
        {
            // Expects text of the form "leg.doser", e.g. "2.1" gives leg 2 and doser 1; any parts
            // after the second dot are ignored.
            string[] dosingIDString = dosingValue.Split('.');

            // TryParse sets legIndexInt to 0 when the text is not a whole number, so the out value
            // is always assigned.
            bool xres = int.TryParse(dosingIDString[0], out legIndexInt);
#pragma warning disable MA0011
            TestUtility.Investigate(xres == true);
#pragma warning restore MA0011

            // Input with no dot, such as "2", has no second element, so this index throws
            // IndexOutOfRangeException before the doser index is read.
            xres = int.TryParse(dosingIDString[1], out doserIndexInt);
#pragma warning disable MA0011
            // A failed parse is reported through TestUtility.Investigate, but the method still
            // returns, with the doser index set to 0.
            TestUtility.Investigate(xres == true);
#pragma warning restore MA0011
        }
        #endregion
    }
}
