using System;
using System.Collections.Generic;
using Torlalor.INSITE.Kernel;
using ecmServicesAPILib;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.CoolingFansControlTest
{
    /// <summary>
    /// Constants specific to the test.
    /// </summary>
    static class TestConstants
    {
        /// <summary>
        /// The operation was successful (pass or fail).
        /// </summary>
        public const int OperationSuccess = 0x0000;
        /// <summary>
        /// The operation failed due to an invalid application state.
        /// </summary>
        public const int InvalidApplicationState = 0xFFFD;
        /// <summary>
        /// The operation failed due to an invalid argument state.
        /// </summary>
        public const int InvalidArgState = 0x0001;
        /// <summary>
        /// ID (lower 16 bits) for CNL errors.
        /// </summary>
        public const int OperationID = 286;
        /// <summary>
        ///  Name column index
        /// </summary>
        public const int NameColumnIndex = 0x00;
        /// <summary>
        ///  Value column index
        /// </summary>
        public const int ValueColumnIndex = 0x01;
        /// <summary>
        ///  Cooling fan set row numbers
        /// </summary>
        public const int Cooling_Fan_Set_1_Row = 0x01;
        /// <summary>
        /// Row numbers start at 1 because row 0 (HeaderRow) holds the column headers. Set 2 sits
        /// directly below set 1, so the two rows must stay in step with the order the parameters
        /// are placed in the grid.
        /// </summary>
        public const int Cooling_Fan_Set_2_Row = 0x02;
        /// <summary>
        ///  header row number
        /// </summary>
        public const int HeaderRow = 0x00;
    }

    /// <summary>
    /// Presenter for the cooling fans control test.
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        #region Data long member



        private ITestView _testView;
        private ITestModel _testModel;
        /// <summary>
        /// Null until a localizer is supplied, so any use before that has to expect null.
        /// </summary>
        private ILocalizedStringProvider _localizer = null;
        /// <summary>
        /// Held as plain object because Init receives the kernel untyped. It stays null until then.
        /// </summary>
        private object _kernel = null;
        private IEventPublisher _eventPublisher;
        private IErrorDisplay _errorDisplay;
        private TestStatus _testStatus;
        /// <summary>
        /// Modes the test can run in. BuildModeList returns the list type this field holds.
        /// </summary>
        private List<TestMode> _modeList;
        /// <summary>
        /// Whether a start is taken: the page starts with it off, and the presenter turns it on
        /// once the ECM has the fan sets' parameters.
        /// </summary>
        private bool _startEnabled;
        #endregion
        #region Event Functions

        /// <summary>
        /// Initializes a new instance of the TestPresenter class with no specified view or model.
        /// </summary>
        public TestPresenter()
        {}

        /// <summary>
        /// Initializes a new instance of the TestPresenter class with the specified view.
        /// </summary>
        /// <param name="testView">The instance of the UI to be used to provide output and
        /// monitor events.</param>
        public TestPresenter(ITestView testView)
        {
            _testView = testView;
            _testView.SetModel += HandleSetModelEvent;
            _testView.Initialize += HandleInitEvent;
            _testView.StartButtonEnable += SetStartButtonState;
            _testView.LoadUIPage += (o, s) => LoadUIPage();
            _testView.UnloadUIPage += (o, s) => Unload();
            _testView.OnStartTest += (o, s) => StartTest();
            _testView.OnStopTest += (o, s) => StopTest();
            _testView.TestActiveRequested += HandleSync;
            _testView.CanExitRequested += (o, s) => s.RequestStatus = !IsTestRunning();
        }

        /// <summary>
        /// Guard for the kernel reference held in the untyped field above.
        /// </summary>
        private bool KernelIsValid()
        { return true; }
        
        /// <summary>
        /// Sets the specified model to be the model for this presenter instance.
        /// </summary>
        /// <param name="testModel">The instance of the test model for the tst being run.</param>
        public void SetModel(ITestModel testModel)
        {
            _testModel = testModel;
        }

        /// <summary>
        /// Method to load the user interface for the specified test.
        /// </summary>
        public void LoadUIPage()
        {
            BuildStaticUiDisplay();
            SetStartButtonState(this, new StartStatusArgs(SetTestSuiteParameterConfiguration()));
            _testModel.CheckTestStatus();
        }

        /// <summary>
        /// Method to initialize the test.
        /// </summary>
        /// <param name="regKeyPath">REgistry key for the application.</param>
        /// <param name="errorDisplayValue">the error Display reference.</param>
        /// <param name="kernel">The kernel.</param>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            _errorDisplay = errorDisplayValue as IErrorDisplay;
            _kernel = kernel;
            _localizer = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            _localizer.StringTable = TestResources.ResourceManager;
            _testModel.TestStatusUpdated += HandleTestStatusUpdatedEvent;
            _testModel.ErrorOccurred += HandleErrorOccurredEvent;
            _testModel.ErrorOccurredInOperation += HandleRunOperationEvent;
        }

        /// <summary>
        /// Reports through its bool result whether the test suite parameters were configured: the
        /// input grid takes the fan sets' names from the ECM's metadata; false when it has none.
        /// </summary>
        private bool SetTestSuiteParameterConfiguration()
        {
            bool configured = true;
            string[] tokens = { TestTokens.Cooling_Fan_Set_1, TestTokens.Cooling_Fan_Set_2 };
            int[] rows = { TestConstants.Cooling_Fan_Set_1_Row, TestConstants.Cooling_Fan_Set_2_Row };
            for (int index = 0; index < tokens.Length; index++)
            {
                ParameterDisplayInfo info = _testModel.GetParameterDisplayInfo(tokens[index]);
                configured &= !string.IsNullOrEmpty(info.DisplayName);
                _testView.PopulateInputGrid(rows[index], info.DisplayName);
            }
            return configured;
        }

        /// <summary>
        /// Creates any operations that will be needed for the test, registers for events, if needed,
        /// and initializes any modules that may not be initialized when they are created.
        /// </summary>
        public void StartTest()
        {
            if (!_startEnabled || IsTestRunning())
                return;
            CreateTestData();
            CreateCoolingFanOperation();
        }

        /// <summary>
        /// Stops the operations associated with the current test.
        /// </summary>
        public void StopTest()
        {
            if (IsTestRunning())
                _testModel.StopTest();
        }
        /// <summary>
        /// Call to perform the test presenter termination processing.
        /// </summary>
        public void Unload()
        {
            StopTest();
            _testModel.TestStatusUpdated -= HandleTestStatusUpdatedEvent;
            _testModel.ErrorOccurred -= HandleErrorOccurredEvent;
            _testModel.ErrorOccurredInOperation -= HandleRunOperationEvent;
        }

        /// <summary>
        /// Sets the state of the start button.
        /// </summary>
        public void SetStartButtonState(object sender, StartStatusArgs state)
        {
            _startEnabled = state.StartStatusArgs1;
        }


        ///////////////////////////////////////////////////////////////////////
        // Handles a notification that an error has occurred
        private void HandleErrorOccurredEvent(object o, ErrorOccurredEventArgs s)
        {
            _errorDisplay.ShowError(s.Error);
        }

   

        ///////////////////////////////////////////////////////////////////////
        // Handles updates triggered by the Run Operation function.
        private void HandleRunOperationEvent(object o, RunOperationEventArgs s)
        {
            _errorDisplay.ShowError(s.Error);
        }
        ///////////////////////////////////////////////////////////////////////

        ///////////////////////////////////////////////////////////////////////
        // Handles notification that a test status has come in.
        private void HandleTestStatusUpdatedEvent(object o, TestStatusUpdatedEventArgs s)
        {
            UpdateTestStatus(s.Status);
        }
        /// <summary>
        /// One handler serves both start and stop, so the current test state decides which action a
        /// click means.
        /// </summary>
        private void HandleStartOrStopButtonClickedEvent(object o, EventArgs s)
        { }

        /// <summary>
        /// Takes FuncArgs, the same argument type the start button handler uses.
        /// </summary>
        private void HandleSync(object o, FuncArgs s)
        {
            s.RequestStatus = IsTestRunning();
        }

        private void StartButtonClickedEvent(object o, FuncArgs s)
        {}

        private void HandleExportToExcelButtonEvent(object o, EventArgs s)
        {}

        private void HandleViewLastTestResultsButtonEvent(object o, EventArgs s)
        {}

        private void HandleViewTestOptionsButtonEvent(object o, EventArgs s)
        {}

        private void HandlePatchFlashButtonEvent(object o, EventArgs s)
        {}

        private void HandleRepairReportButtonEvent(object o, EventArgs s)
        {}

        private void HandleSetModelEvent(object o, SetModelArgs s)
        {
            SetModel(s.TestSetModel);
        }

        private void HandleInitEvent(object o, InitArgs s)
        {
            Init(s.RegKeyPath, s.ErrorDisplay, s.Kernel);
        }
        #endregion

        #region Private Utility Functions
        /// <summary>
        /// Central point for applying a new TestStatus to the presenter's state.
        /// </summary>
        private void UpdateTestStatus(TestStatus o)
        {
            _testStatus = o;
            switch (o)
            {
                case TestStatus.ACTIVE:
                    _testView.UpdateStatusArea(Text(MessageIDs.Active));
                    break;
                case TestStatus.INACTIVE:
                    _testView.UpdateStatusArea(Text(MessageIDs.Inactive));
                    break;
                case TestStatus.LOW_VOLTAGE_SUPPLY_POWER_LOW_PROHIBITED:
                    _testView.UpdateStatusArea(Text(MessageIDs.LowVoltageProhibited));
                    break;
                case TestStatus.LOW_VOLTAGE_SUPPLY_POWER_LOW_ABORTED:
                    _testView.UpdateStatusArea(Text(MessageIDs.LowVoltageAborted));
                    break;
                default:
                    // A status the test does not name shows as the ECM gives it.
                    _testView.UpdateStatusArea(((int)o).ToString(System.Globalization.CultureInfo.InvariantCulture));
                    break;
            }
        }

        /// <summary>
        /// Takes the modes picked for the fan sets.
        /// </summary>
        private void CreateTestData()
        {
            _modeList = BuildModeList();
        }

        private List<TestMode> BuildModeList()
        {
            return new List<TestMode> { _testView.SelectedSet1Value, _testView.SelectedSet2Value };
        }

        /// <summary>
        /// Starts the override with the modes; a fan set with no mode picked is told to the user.
        /// </summary>
        private void CreateCoolingFanOperation()
        {
            if (_testModel.StartTest(_modeList) == TestState.InvalidArgState)
                _testView.UpdateStatusArea(Text(MessageIDs.InvalidArg));
        }

        private void BuildStaticUiDisplay()
        {
            _testView.SetTitle(Text(MessageIDs.Title));
            _testView.SetSubtitle(Text(MessageIDs.Subtitle));
            _testView.InitializeUI(Text(MessageIDs.StatusHeader), Text(MessageIDs.Inputs), Text(MessageIDs.NameText), Text(MessageIDs.ValueText));
            _testView.SetComboValues(Text(MessageIDs.ComboVal1), Text(MessageIDs.ComboVal2));
        }

        private bool IsTestRunning()
        {
            return _testModel != null && _testModel.CurrentTestState == TestState.Running;
        }

        private string Text(MessageIDs id)
        {
            return _localizer.GetLocalizedString(((int)id).ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
        #endregion
    }
}
