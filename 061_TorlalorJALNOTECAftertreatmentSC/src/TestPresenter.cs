/*
 * Connects a view and a model through events: the constructor subscribes to the view's events, and
 * SetModel subscribes to the model's status, monitor, error and stop events, which Unload detaches
 * again. Init must run before anything that fetches a text, because GetString uses the string
 * provider that only Init creates. LoadUIPage fills the monitor grid and records each parameter's
 * grid row in monitorRows, and OnMonitorUpdated later uses that map to place each new value.
 * StartTest and StopTest call the model directly, so a model must have been set first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Localization;

namespace Torlalor.JALNOTEC.AftertreatmentSCRAirSupplyValveClickTestRightBank
{
    /// <summary>
    /// Joins the click test's view and model: it answers the view's events, hands the picked
    /// click time to the model, starts and stops the test, and shows the model's status, monitor
    /// values and errors on the view.
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        #region Fields

        /// <summary>
        /// Fixed for the presenter's lifetime, while testModel is replaced each time SetModel runs.
        /// </summary>
        private readonly ITestView testView;
        private ITestModel testModel;
        /// <summary>
        /// Null until Init runs, so any call to GetString before then fails.
        /// </summary>
        private ILocalizedStringProvider stringProvider;
        /// <summary>
        /// Null when Init was given something that is not an IErrorDisplay, and ShowError then
        /// shows nothing.
        /// </summary>
        private IErrorDisplay errorDisplay;

        // The grid row of each monitor parameter (its token)
        private readonly Dictionary<string, int> monitorRows = new Dictionary<string, int>();

        #endregion

        #region Constructors

        /// <summary>
        /// The presenter of the view: it follows the view's events from now on.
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
            // Leaving the page is allowed when there is no model or its test is not Running.
            // TestActiveRequested answers the opposite, so the two answers always disagree.
            testView.CanExitRequested += (sender, e) => e.RequestStatus = testModel == null || testModel.CurrentTestState != TestState.Running;
            testView.TestActiveRequested += (sender, e) => e.RequestStatus = testModel != null && testModel.CurrentTestState == TestState.Running;
        }

        #endregion

        #region ITestPresenter

        public void SetModel(ITestModel testModel)
        {
            // Each call adds the handlers once to the model it is given, and Unload removes them.
            this.testModel = testModel;
            if (testModel != null)
            {
                testModel.TestStatusUpdated += OnTestStatusUpdated;
                testModel.ErrorOccurred += OnErrorOccurred;
                testModel.ErrorOccurredInOperation += OnErrorOccurredInOperation;
                testModel.MonitorUpdated += OnMonitorUpdated;
                testModel.TestStopped += OnTestStopped;
            }
        }

        /// <summary>
        /// Keeps the error display and sets the page's texts.
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            // The 'as' cast turns any other type into null instead of throwing.
            errorDisplay = errorDisplayValue as IErrorDisplay;
            // Loads the page's texts from the assembly's TestResources.
            stringProvider = LocalizedStringProvider.FromResourceManager(TestConstants.ResourceBaseName, typeof(TestPresenter).Assembly);

            testView.SetTitle(GetString(MessageIDs.Title));
            testView.SetSubtitle(GetString(MessageIDs.Subtitle));
            testView.InitializeUI(GetString(MessageIDs.StatusHeader), GetString(MessageIDs.MonitorsHeader), GetString(MessageIDs.InputHeader));
            testView.UpdateGridHeader(GetString(MessageIDs.ParameterText), GetString(MessageIDs.ValueText), GetString(MessageIDs.UnitText));
            testView.InitToolTip();
            testView.UpdateToolTip(GetString(MessageIDs.ToolTip));
        }

        /// <summary>
        /// Shows what the ECM holds: the monitor parameters, the click time (in the picker) and
        /// the test status.
        /// </summary>
        public void LoadUIPage()
        {
            if (testModel == null)
            {
                return;
            }
            // Load reads the ECM's click time and status. SetMonitorParameters then rebuilds the
            // list that is read just below, so it must run before that read.
            testModel.Load();
            testModel.SetMonitorParameters();

            List<string> parameters = testModel.SupportedMonitorParametersList;
            // Row 0 holds the heading, so the grid gets one extra row. With the two parameters the
            // model sets (click time, engine speed), that is 3 rows, and the parameters use rows 1
            // and 2.
            testView.SetMonitorGridRowCount(parameters.Count + 1);
            // Cleared so a reload does not keep rows from an earlier list.
            monitorRows.Clear();
            for (int i = 0; i < parameters.Count; i++)
            {
                int row = i + 1;
                monitorRows[parameters[i]] = row;
                ParameterDisplayInfo displayInfo = testModel.GetParameterDisplayInfo(parameters[i]);
                testView.PopulateMonitorGrid(row, displayInfo.DisplayName, displayInfo.DisplayUnit);
                testView.UpdateMonitorGridParameterValue(row, testModel.GetDisplayValue(parameters[i]));
            }

            testView.SetInputParameterName(testModel.GetParameterDisplayInfo(TestTokens.ClickTime).DisplayName);
            int clickTime;
            // When the value cannot be read, GetDisplayValue returns an empty string, TryParse
            // fails, and the picker keeps whatever it held.
            if (int.TryParse(testModel.GetDisplayValue(TestTokens.ClickTime), NumberStyles.Integer, CultureInfo.InvariantCulture, out clickTime))
            {
                testView.UpdateClickTime(clickTime);
                testView.SetInputParameterValue();
            }
            testView.EnableInputParameter(true);
            // This reads the status from the ECM again rather than reusing the one Load read.
            testView.UpdateStatusArea(GetStatusText(testModel.CheckTestStatus()));
        }

        /// <summary>
        /// Starts the test with the click time the model holds: the picker is locked while it runs;
        /// a click time the ECM does not take is refused and the picker shows the last one again.
        /// </summary>
        public void StartTest()
        {
            // The TestModel shown returns only Running, InvalidAppState, InvalidArg or
            // OperationFailed, and all four are handled here.
            switch (testModel.StartTest())
            {
                case TestState.Running:
                    // The picker stays locked until OnTestStopped enables it again.
                    testView.EnableInputParameter(false);
                    testView.UpdateStatusArea(GetString(MessageIDs.Running));
                    break;
                case TestState.InvalidArg:
                    testView.UpdateStatusArea(GetString(MessageIDs.INVALID_ARG));
                    testView.SetInputParameterValue();
                    break;
                case TestState.OperationFailed:
                case TestState.InvalidAppState:
                    testView.UpdateStatusArea(GetString(MessageIDs.ReadOperationFailed));
                    break;
            }
        }

        public void StopTest()
        {
            // The returned state is not used; the view is updated by the model's TestStatusUpdated
            // and TestStopped events. If the stop fails, the model raises ErrorOccurred and no
            // TestStopped, so the picker stays disabled.
            testModel.StopTest();
        }

        public void Unload()
        {
            if (testModel != null)
            {
                // A running test is stopped while the handlers are still attached, so its final
                // status and stop event still reach the view.
                if (testModel.CurrentTestState == TestState.Running)
                {
                    testModel.StopTest();
                }
                testModel.TestStatusUpdated -= OnTestStatusUpdated;
                testModel.ErrorOccurred -= OnErrorOccurred;
                testModel.ErrorOccurredInOperation -= OnErrorOccurredInOperation;
                testModel.MonitorUpdated -= OnMonitorUpdated;
                testModel.TestStopped -= OnTestStopped;
            }
            testView.DisposeToolTip();
        }

        /// <summary>
        /// The user picked a click time: the model runs the test with it.
        /// </summary>
        public void ClickTimeSelected(DateTimePicker dtPickerTime)
        {
            GetInputParameterValue(dtPickerTime);
        }

        /// <summary>
        /// Hands the picker's value, as it is now, to the model.
        /// </summary>
        public void GetInputParameterValue(DateTimePicker dtPickerTime)
        {
            // For example, a picker showing 00:01:30 gives 90 seconds, which is above the
            // 60-second maximum, so the next StartTest returns InvalidArg.
            testModel.SetClickTime(dtPickerTime.Value);
        }

        #endregion

        #region Model events

        private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            testView.UpdateStatusArea(GetStatusText(e.Status));
        }

        private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            int row;
            // Tokens without a grid row, including any that arrive before LoadUIPage has run, are
            // ignored.
            if (monitorRows.TryGetValue(e.ParameterId, out row))
            {
                testView.UpdateMonitorGridParameterValue(row, e.Value);
            }
        }

        private void OnTestStopped(object sender, EventArgs e)
        {
            testView.EnableInputParameter(true);
        }

        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            // The text shown is the enum member's name, not a localized string.
            ShowError(e.Error.ToString(), e.Exception);
        }

        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            ShowError(e.Error.ToString(), e.Exception);
        }

        #endregion

        #region Private methods

        private void ShowError(string error, Exception exception)
        {
            if (errorDisplay != null)
            {
                // For example, a failed stop shows "StopOperationFailed: " followed by the
                // exception's message.
                errorDisplay.ShowError(exception != null ? error + ": " + exception.Message : error);
            }
        }

        private string GetString(MessageIDs id)
        {
            return stringProvider.GetString(id);
        }

        /// <summary>
        /// The text of a status the ECM reports.
        /// </summary>
        private string GetStatusText(TestStatus status)
        {
            switch (status)
            {
                case TestStatus.NotRunning:
                    return GetString(MessageIDs.NotRunning);
                case TestStatus.Running:
                    return GetString(MessageIDs.Running);
                case TestStatus.Initiated:
                    return GetString(MessageIDs.Initiated);
                case TestStatus.EngineRunning:
                    return GetString(MessageIDs.EngineRunning);
                case TestStatus.ActiveFault:
                    return GetString(MessageIDs.ActiveFault);
                case TestStatus.PrimingState:
                    return GetString(MessageIDs.PrimingState);
                case TestStatus.DosingState:
                    return GetString(MessageIDs.DosingState);
                case TestStatus.PurgingState:
                    return GetString(MessageIDs.PurgingState);
                // Unknown and any status without its own case show the read-failure text.
                default:
                    return GetString(MessageIDs.ReadOperationFailed);
            }
        }

        #endregion
    }
}
