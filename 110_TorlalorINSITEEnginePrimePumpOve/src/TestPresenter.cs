namespace Torlalor.INSITE.EnginePrimePumpOverrideTest
{
    using C1.Win.C1FlexGrid;
    using Torlalor.INSITE.CNL.Common;
    using Torlalor.INSITE.CNL.Errors;
    using Torlalor.INSITE.CNL.Events;
    using Torlalor.INSITE.CNL.Factory;
    using Torlalor.INSITE.CNL.Localization;
    using Torlalor.INSITE.Kernel.ECMServicesAPIWrapper;
    using System;
    using System.Globalization;
    /// <summary>
    /// Joins the page and the test's logic through the view's events: fills the page from the ECM
    /// when it loads, starts the override once the precondition holds, stops it, and shows the
    /// status, the monitors and the errors the model reports.
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        private ITestView View;
        private ITestModel Model;
        private ILocalizedStringProvider localizedStringProvider;
        private object errorDisplay;
        private IEventPublisher eventPublisher;
        private IErrorDisplay errorDisplayLogger;
        private static TestPresenter instance;
        /// <summary>
        /// Set once the test has ended: monitor values that arrive after it are not shown.
        /// </summary>
        private bool gridFrozen;
        public TestPresenter()
        {
        }
        /// <summary>
        /// The presenter of the page; it listens to the page's events.
        /// </summary>
        public TestPresenter(ITestView testView)
        {
            View = testView;
            View.SetModel += SetModel;
            View.Initialize += (regKeyPath, errorDisplayValue, kernel) => Init(regKeyPath, errorDisplayValue, kernel);
            View.LoadUIPage += LoadUIPage;
            View.UnloadUIPage += Unload;
            View.OnStartTest += StartTest;
            View.OnStopTest += StopTest;
            View.TestActiveRequested += IsTestActive;
            View.CanExitRequested += () => !IsTestActive();
        }
        private bool ErrorDisplayIsValid()
        {
            return errorDisplayLogger != null;
        }
        public void SetModel(ITestModel testModel)
        {
            Model = testModel;
        }
        /// <summary>
        /// Shows the texts, the monitor grid with the values the ECM holds, and the precondition.
        /// </summary>
        public void LoadUIPage()
        {
            View.SetTitle(Text(MessageIDs.Title));
            View.SetSubtitle(Text(MessageIDs.Subtitle));
            View.InitializeUI(Text(MessageIDs.StatusHeader), Text(MessageIDs.MonitorsHeader));
            View.SetMonitorsGridColumnHeader(Text(MessageIDs.ParameterColumnHeader), Text(MessageIDs.ValueColumnHeader), Text(MessageIDs.UnitColumnHeader));
            if (PopulateFlexGrid())
            {
                UpdateTestSelectionParams();
            }
            SetTestState();
        }
        /// <summary>
        /// The error display and kernel arrive typed as object, so they are stored and cast by the
        /// presenter and not checked by the compiler. The model (set before) is listened to.
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            errorDisplay = errorDisplayValue;
            errorDisplayLogger = errorDisplayValue as IErrorDisplay;
            localizedStringProvider = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            localizedStringProvider.StringTable = TestResources.ResourceManager;
            eventPublisher = new EventPublisher();
            Model.TestStatusUpdated += HandleTestStatusUpdatedEvent;
            Model.ErrorOccurred += HandleErrorOccurredEvent;
            Model.ErrorOccurredInOperation += HandleRunOperationCompletedEvent;
            Model.MonitorUpdated += HandleMonitorUpdatedEvent;
            Model.TestStopped += HandleValidateAndUploadUIRequestEvent;
        }
        /// <summary>
        /// Sizes the monitor grid to its fixed rows and names each supported parameter's row with
        /// its display name and unit; false when the ECM supports none of them.
        /// </summary>
        private bool PopulateFlexGrid()
        {
            View.SetMonitorGridRowCount(TestConstants.RoWOfTestStatus + 1);
            foreach (string parameterId in Model.SupportedMonitorParametersList)
            {
                ParameterDisplayInfo info = Model.GetParameterDisplayInfo(parameterId);
                View.PopulateMonitorGrid(CompareTestParamRowId(parameterId), info.DisplayName, info.DisplayUnit);
            }
            return Model.SupportedMonitorParametersList.Count > 0;
        }
        /// <summary>
        /// Starts the override when none runs and the precondition holds; what keeps the ECM
        /// from taking the start is shown.
        /// </summary>
        public void StartTest()
        {
            if (IsTestActive())
            {
                return;
            }
            SetTestState();
            if (Model.CurrentTestState != TestState.Precondition)
            {
                return;
            }
            switch (Model.StartTest())
            {
                case TestState.Running:
                    gridFrozen = false;
                    eventPublisher.Publish(EventIDs.StartTest);
                    break;
                case TestState.InvalidAppState:
                    View.UpdateStatusArea(Text(MessageIDs.WarningInvalidApplication));
                    break;
                case TestState.InvalidArg:
                    View.UpdateStatusArea(Text(MessageIDs.WarningInvalidArg));
                    break;
            }
        }
        public void StopTest()
        {
            if (IsTestActive())
            {
                Model.StopTest();
            }
        }
        /// <summary>
        /// The page closes: a running override is stopped and the model is no longer listened to.
        /// </summary>
        public void Unload()
        {
            if (Model == null)
            {
                return;
            }
            StopTest();
            Model.TestStatusUpdated -= HandleTestStatusUpdatedEvent;
            Model.ErrorOccurred -= HandleErrorOccurredEvent;
            Model.ErrorOccurredInOperation -= HandleRunOperationCompletedEvent;
            Model.MonitorUpdated -= HandleMonitorUpdatedEvent;
            Model.TestStopped -= HandleValidateAndUploadUIRequestEvent;
            Model = null;
        }
        /// <summary>
        /// A read or a stop that failed: its code goes to the error display, its text to the status.
        /// </summary>
        private void HandleErrorOccurredEvent(object o, ErrorOccurredEventArgs s)
        {
            if (ErrorDisplayIsValid())
            {
                errorDisplayLogger.ShowError(s.Error);
            }
            View.UpdateStatusArea(Text(s.Error == TestError.StopOperationFailed ? MessageIDs.StopTest : MessageIDs.ReadOperationFailed));
        }
        /// <summary>
        /// A start the ECM did not take, or a monitor's read that failed while the test runs.
        /// </summary>
        private void HandleRunOperationCompletedEvent(object o, RunOperationEventArgs s)
        {
            if (ErrorDisplayIsValid())
            {
                errorDisplayLogger.ShowError(s.Error);
            }
            if (s.Error == RunOperationEventError.ReadOperationFailed)
            {
                View.UpdateStatusArea(Text(MessageIDs.ReadOperationFailed));
            }
        }
        private void HandleTestStatusUpdatedEvent(object o, TestStatusUpdatedEventArgs s)
        {
            View.UpdateStatusArea(Text(StatusMessage(s.Status)));
        }
        private void HandleMonitorUpdatedEvent(object o, MonitorUpdatedEventArgs s)
        {
            int row = CompareTestParamRowId(s.ParameterId);
            if (!gridFrozen && row > 0)
            {
                View.UpdateMonitorGridParameterValue(row, s.Value);
            }
        }
        /// <summary>
        /// The test ended (stopped, or ended by the ECM): the grid keeps the values the ECM then
        /// holds.
        /// </summary>
        private void HandleValidateAndUploadUIRequestEvent(object o, EventArgs s)
        {
            FreezeFlexGrid();
            UpdateTestSelectionParams();
            eventPublisher.Publish(EventIDs.StopTest);
        }
        /// <summary>
        /// Checks the precondition on the ECM and shows why the test cannot run; the status the ECM
        /// reports comes with the model's status event.
        /// </summary>
        private void SetTestState()
        {
            switch (Model.CheckPrecondition())
            {
                case TestState.InvalidAppState:
                    View.UpdateStatusArea(Text(MessageIDs.WarningInvalidApplication));
                    break;
                case TestState.InvalidArg:
                    View.UpdateStatusArea(Text(MessageIDs.WarningInvalidArg));
                    break;
            }
        }
        /// <summary>
        /// Shows the value the ECM holds of each supported parameter in its row.
        /// </summary>
        private void UpdateTestSelectionParams()
        {
            foreach (string parameterId in Model.SupportedMonitorParametersList)
            {
                View.UpdateMonitorGridParameterValue(CompareTestParamRowId(parameterId), Model.GetParameterValue(int.Parse(parameterId, CultureInfo.InvariantCulture)));
            }
        }
        private void FreezeFlexGrid()
        {
            gridFrozen = true;
        }
        /// <summary>
        /// The monitor grid's row of a parameter (its id as text); 0, the header row, for one that
        /// has none.
        /// </summary>
        private static int CompareTestParamRowId(object o)
        {
            switch (Convert.ToString(o, CultureInfo.InvariantCulture))
            {
                case TestTokens.FuelRegulatorIntakePressure:
                    return TestConstants.RoWOfFuelRegulatorIntakePressure;
                case TestTokens.PrimingPumpCurrFeedbackCapability:
                    return TestConstants.RoWOfPrimingPumpCurrFeedbackCapability;
                case TestTokens.PrimingPumpCurrent:
                    return TestConstants.RoWOfPrimingPumpCurrent;
                case TestTokens.PrimingPumpDutyCycle:
                    return TestConstants.RoWOfPrimingPumpDutyCycle;
                case TestTokens.PrimingPumpState:
                    return TestConstants.RoWOfPrimingPumpState;
                case TestTokens.TestTimeRemaining:
                    return TestConstants.RoWOfTestTimeRemaining;
                case TestTokens.PrimingPumpCommandedState:
                    return TestConstants.RoWOfPrimingPumpCommandedState;
                case TestTokens.PrimingPumpTestLowBatteryVolThreshold:
                    return TestConstants.RoWOfPrimingPumpTestLowBatteryVolThreshold;
                case TestTokens.TestStatus:
                    return TestConstants.RoWOfTestStatus;
                default:
                    return 0;
            }
        }
        private bool IsTestActive()
        {
            return Model != null && Model.CurrentTestState == TestState.Running;
        }
        private string Text(MessageIDs id)
        {
            return localizedStringProvider.GetLocalizedString(id.ToString());
        }
        /// <summary>
        /// The message of a status the ECM reports; one that could not be read or is none of the
        /// test's has the read failure's.
        /// </summary>
        private static MessageIDs StatusMessage(TestStatus status)
        {
            switch (status)
            {
                case TestStatus.Inactive:
                    return MessageIDs.Inactive;
                case TestStatus.Active:
                    return MessageIDs.Active;
                case TestStatus.EngineSpeedDetected:
                    return MessageIDs.EngineSpeedDetected;
                case TestStatus.ActiveFault:
                    return MessageIDs.ActiveFaults;
                case TestStatus.BatteryVoltageLow:
                    return MessageIDs.BatteryVolLow;
                default:
                    return MessageIDs.ReadOperationFailed;
            }
        }
    }
    internal static class TestConstants
    {
        public const int MonitorUpdateRate = 0;
        public const int MonitorPollingRate = 0;
        public const int OperationSuccess = 0;
        public const int InvalidArg = 1;
        /// <summary>
        /// The value is 0xFFFD, which is 65533. It sits beside OperationSuccess (0) and InvalidArg
        /// (1), so callers compare a result code for equality with these values.
        /// </summary>
        public const int InvalidApplicationState = 0XfffD;
        public const int OperationID = 209;
        /// <summary>
        /// The value of the enable and user-selective tokens when the ECM's application lets the
        /// test run.
        /// </summary>
        public const int TestIsEnabled = 1;
        /// <summary>
        /// The name, value and units columns are 0, 1 and 2. A reading for a row is written into
        /// the value column, and its label and unit sit beside it.
        /// </summary>
        public const int NameColumnIndex = 0;
        public const int ValueColumnIndex = 1;
        public const int UnitsColumnIndex = 2;
        /// <summary>
        /// Parameter rows are numbered from 1, so no parameter here is placed in grid row 0. Each
        /// row number is unique and runs in the same order as the matching ids in TestTokens.
        /// </summary>
        public const int RoWOfFuelRegulatorIntakePressure = 1;
        public const int RoWOfPrimingPumpCurrFeedbackCapability = 2;
        public const int RoWOfPrimingPumpCurrent = 3;
        public const int RoWOfPrimingPumpDutyCycle = 4;
        public const int RoWOfPrimingPumpState = 5;
        public const int RoWOfTestTimeRemaining = 6;
        public const int RoWOfPrimingPumpCommandedState = 7;
        public const int RoWOfPrimingPumpTestLowBatteryVolThreshold = 8;
        /// <summary>
        /// The status row is the last one, so the grid needs at least ten rows, numbered 0 to 9,
        /// for every constant here to be a valid index.
        /// </summary>
        public const int RoWOfTestStatus = 9;
    }
    public class RunOperationEventArgs : EventArgs
    {
        private RunOperationEventError runOperationEventError;
        private static RunOperationEventArgs empty;
        public RunOperationEventError Error
        {
            get
            {
                return runOperationEventError;
            }
            set
            {
                runOperationEventError = value;
            }
        }
        public RunOperationEventArgs(RunOperationEventError error)
        {
            runOperationEventError = error;
        }
    }
    internal static class TestTokens
    {
        /// <summary>
        /// These parameter ids are kept as strings because MonitorUpdatedEventArgs.ParameterId is a
        /// string. A monitor update can be routed to its row by an exact string match, so the text
        /// must not be reformatted or padded.
        /// </summary>
        public const string TestStatus = "16830511";
        public const string TestEnable = "16830527";
        public const string TestUserSelective = "16830397";
        public const string FuelRegulatorIntakePressure = "16794132";
        public const string PrimingPumpCurrFeedbackCapability = "16830396";
        public const string PrimingPumpCurrent = "16830494";
        public const string PrimingPumpDutyCycle = "16830509";
        public const string PrimingPumpState = "16830540";
        public const string TestTimeRemaining = "16830517";
        public const string PrimingPumpCommandedState = "16830538";
        public const string PrimingPumpTestLowBatteryVolThreshold = "16830539";
        /// <summary>
        /// These two ids are ints, unlike the string ids above, so they cannot be compared directly
        /// with a ParameterId.
        /// </summary>
        public const int TestStateToken = 0X1002A45;
        public const int EnginePrimingPumpStateRequested = 0X100D04D;
    }
    public class ErrorOccurredEventArgs : EventArgs
    {
        private TestError error;
        internal static ErrorOccurredEventArgs empty;
        public TestError Error
        {
            get
            {
                return error;
            }
            set
            {
                error = value;
            }
        }
        public ErrorOccurredEventArgs(TestError error)
        {
            this.error = error;
        }
    }
    /// <summary>
    /// This carries one reading as text, paired with the string id of its parameter.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        private string value;
        private string parameterId;
        internal static MonitorUpdatedEventArgs empty;
        public string Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }
        public string ParameterId
        {
            get
            {
                return parameterId;
            }
            set
            {
                parameterId = value;
            }
        }
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            this.parameterId = parameterId;
            this.value = value;
        }
    }
    /// <summary>
    /// This holds the label and unit shown in the name and units columns for one parameter. As a
    /// struct, default(ParameterDisplayInfo) has both strings null, so code that reads them must
    /// handle null.
    /// </summary>
    public struct ParameterDisplayInfo
    {
        private string displayUnit;
        private string displayName;
        private static object empty;
        public string DisplayName
        {
            get
            {
                return displayName;
            }
        }
        public string DisplayUnit
        {
            get
            {
                return displayUnit;
            }
        }
        /// <summary>
        /// The displayUnits argument is stored in the displayUnit field, and DisplayUnit reads that
        /// field.
        /// </summary>
        public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            this.displayName = displayName;
            this.displayUnit = displayUnits;
        }
    }
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        private TestStatus status;
        internal static TestStatusUpdatedEventArgs empty;
        public TestStatus Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }
        public TestStatusUpdatedEventArgs(TestStatus status)
        {
            this.status = status;
        }
    }
}
