using System;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMTESTAPILib;
using Torlalor.INSITE.MessageLogger;
using System.Collections.Generic;
using ECMSERVICESAPILib;
using Torlalor.INSITE.CNL.Factory;

namespace Torlalor.Insite.AftDEFDoserPumpManualOverrideTest
{
    /// <summary>
    ///  TestPresenter Class
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        #region VIEW AND MODEL REFERENCE FIELDS
        /// <summary>
        /// View Interface Reference
        /// </summary>
        private ITestView _view;

        /// <summary>
        /// Model Interface Reference
        /// </summary>
        private ITestModel _model;
        #endregion

        #region UTILITIES INTERFACE OBJECTS FIELDS
        /// <summary>
        /// ILocalizedStringProvider Interface Reference for localized strings
        /// </summary>
        private ILocalizedStringProvider _localization;
        #endregion
        private object _registryKeyPath;

        /// <summary>
        /// Event publisher interface reference for sending and receiving global INSITE Events
        /// </summary>
        private IEventPublisher _eventPublisher;

        /// <summary>
        /// Error display reference that allows the test to display errors and messages, if needed.
        /// </summary>
        private IErrorDisplay _errorDisplay;

        /// <summary>
        /// Constructor
        /// </summary>
        public TestPresenter() : this(null) { }

        /// <summary>
        /// Constructor with parameter
        /// </summary>
        /// <param name="testView"></param>
        public TestPresenter(ITestView testView)
        {
            // The view may be null when the parameterless constructor is used; every later call
            // through _view assumes a view has been supplied before LoadUIPage, StartTest or
            // Unload run.
            _view = testView;
        }

        #region INTERFACE METHODS
        /// <summary>
        /// MethodsFor ITestPresenter
        /// </summary>
        public void SetModel(ITestModel testModel)
        {
            // The model must be set before any handler runs, since StartTest, StopTest and
            // SetUserInput dereference it without a null check.
            _model = testModel;
        }

        /// <summary>
        /// Load the User Interface page that you created using Special Tests Create Utility
        /// </summary>
        public void LoadUIPage()
        {
            _view.LoadTestVIPanel(_model.MenuName);

            // The texts, the monitor grid with the values the ECM holds and the test's status.
            _model.Load();
            _view.SetTitle(GetMessage(MessageIDs.Title));
            _view.SetSubtitle(GetMessage(MessageIDs.Subtitle));
            _view.InitializeUI(GetMessage(MessageIDs.StatusHeader), GetMessage(MessageIDs.MonitorsHeader), GetMessage(MessageIDs.inputsHeader),
                GetMessage(MessageIDs.TestMode1), GetMessage(MessageIDs.TestMode2), GetMessage(MessageIDs.TestMode3));
            _view.SetMonitorGridRowCount(_model.SupportedMonitorParametersList.Count + 1);
            _view.UpdateGridHeader(GetMessage(MessageIDs.ParameterText), GetMessage(MessageIDs.ValueText), GetMessage(MessageIDs.UnitText));
            for (int row = 1; row <= _model.SupportedMonitorParametersList.Count; row++)
            {
                ParameterDisplayInfo info = _model.GetParameterDisplayInfo(_model.SupportedMonitorParametersList[row - 1]);
                _view.PopulateMonitorGrid(row, info.DisplayName, info.DisplayUnit);
            }
            _model.MonitorUpdated += OnMonitorUpdate;
            HandleSnapShot(this, EventArgs.Empty);
            _view.UpdateReceivedData(0, 0, GetTestStateStatusToString(_model.CheckTestStatus()));
        }

        /// <summary>
        /// The test's text of a message id.
        /// </summary>
        private string GetMessage(MessageIDs id)
        {
            return _localization.GetString(id.ToString());
        }

        /// <summary>
        /// Interface method Init
        /// </summary>
        /// <param name="regKeyPath"></param>
        /// <param name="errorDisplayValue"></param>
        /// <param name="kernel"></param>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            // The path is kept as an object, so callers reading it back need a cast to string.
            _registryKeyPath = regKeyPath;
            // A value that is not an IErrorDisplay leaves _errorDisplay null, and HandleSnapShot
            // would then throw when reporting a failed snapshot.
            _errorDisplay = errorDisplayValue as IErrorDisplay;
            _eventPublisher = new EventPublisher();
            _localization = (ILocalizedStringProvider)CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0));
            _localization.StringTable = TestResources.ResourceManager;
        }
        #endregion

        #region PRIVATE METHODS
        /// <summary>
        /// Gets Test start up conditions from INSITE. This method is called when Test is loaded into INSITE.
        /// </summary>
        /// <returns></returns>
        private bool GetTestStartupConditions()
        {
            // A test that runs already is not started again.
            return _model.CurrentTestState != TestState.Running;
        }

        /// <summary>
        /// Converts TestStatusEnum value to String
        /// </summary>
        /// <param name="testStatusValue"></param>
        /// <returns></returns>
        private String GetTestStateStatusToString(TestStatusEnum testStatusValue)
        {
            // The presenter's outcomes have fixed English texts; the statuses the ECM reports
            // have the test's texts.
            String testStatusStr = null;
            switch (testStatusValue)
            {
                case TestStatusEnum.PASS:
                    testStatusStr = "Pass";
                    break;
                case TestStatusEnum.RUNNING:
                    testStatusStr = "Execution in Progress";
                    break;
                case TestStatusEnum.STOPPED:
                    testStatusStr = "Execution Stopped";
                    break;
                case TestStatusEnum.FAIL:
                    testStatusStr = "Fail";
                    break;
                case TestStatusEnum.COMPLETED:
                    testStatusStr = "Completed";
                    break;
                case TestStatusEnum.NOTSTARTED:
                    testStatusStr = "Not Run";
                    break;
                case TestStatusEnum.VOIDED:
                    testStatusStr = "Voided";
                    break;
                case TestStatusEnum.NORESULT:
                    testStatusStr = "No Result";
                    break;
                case TestStatusEnum.INACTIVE:
                    testStatusStr = GetMessage(MessageIDs.Inactive_MsgId3252);
                    break;
                case TestStatusEnum.ACTIVE:
                    testStatusStr = GetMessage(MessageIDs.Active_MsgId3251);
                    break;
                case TestStatusEnum.SCR_DOSER_PRIMING:
                    testStatusStr = GetMessage(MessageIDs.PRIMING_MsgId3253);
                    break;
                case TestStatusEnum.SCR_DOSER_DOSING:
                    testStatusStr = GetMessage(MessageIDs.DOSING_MsgId3254);
                    break;
                case TestStatusEnum.SCR_DOSER_PURGING:
                    testStatusStr = GetMessage(MessageIDs.PURGING_MsgId3255);
                    break;
                case TestStatusEnum.ACTIVE_PUMP_FAULT:
                    testStatusStr = GetMessage(MessageIDs.ActPumpFault_MsgId3258);
                    break;
                case TestStatusEnum.SCR_POST_DOSER_PURGING:
                    testStatusStr = GetMessage(MessageIDs.PostDSRPurging_MsgId3259);
                    break;
                case TestStatusEnum.PROHIBITED_ENGINE_RUNNING:
                    testStatusStr = GetMessage(MessageIDs.ProhibEngRun_MsgId3432);
                    break;
                case TestStatusEnum.ABORT_ENGINE_STOPPED:
                    testStatusStr = GetMessage(MessageIDs.AbortEngStop_MsgId3256);
                    break;
                case TestStatusEnum.TEST_COMPLETED:
                    testStatusStr = GetMessage(MessageIDs.Completed_MsgId3257);
                    break;
                case TestStatusEnum.WAITING_FOR_ENGINE_RUNNING:
                    testStatusStr = GetMessage(MessageIDs.WaitingForEng_MsgId3433);
                    break;
                default:
                    // Any status not listed yields an empty string, so the view shows a blank
                    // status instead of throwing.
                    testStatusStr = "";
                    break;
            }
            return testStatusStr;
        }
        #endregion

        #region HANDLERS FOR EVENTS: TestView and TestModel

        /// <summary>
        /// Start Test Button Handler method. INSITE calls this when the user clicks Run.
        /// </summary>
        public void StartTest()
        {
            // Register Event Handlers for any INSITE Events created by the Visual Studio project that affects the project flow 
            _model.ErrorOccurred -= new EventHandler<ErrorOccurredEventArgs>(ErrorOccurredHandler);
            _model.ErrorOccurred += new EventHandler<ErrorOccurredEventArgs>(ErrorOccurredHandler);
            // Handlers are detached before being added on every StartTest call, so running twice
            // without Unload in between leaves one copy of each handler attached.
            _model.RunOperationEventOccurred -= new EventHandler<RunOperationEventArgs>(RunOperationEventHandler);
            _model.RunOperationEventOccurred += new EventHandler<RunOperationEventArgs>(RunOperationEventHandler);
            _model.TestStatusUpdated -= new EventHandler<TestStatusUpdatedEventArgs>(TestPresenter_TestStatusUpdated);
            _model.TestStatusUpdated += new EventHandler<TestStatusUpdatedEventArgs>(TestPresenter_TestStatusUpdated);

            // Steps run in order: startup conditions, then PreRunAdjustments, then StartTest; each
            // later step runs only if the earlier one returned true.
            bool bRet = GetTestStartupConditions();
            if (bRet)
            {
                // handle any pre-operation setup that is specific to each test mode operation
                bRet = _model.PreRunAdjustments();

                if (bRet)
                {
                    // _eventPublisher and _localization are dereferenced here, so both must be
                    // assigned before StartTest or it throws NullReferenceException.
                    _eventPublisher.Publish(new ErrorMessageEvent(_localization.GetString("AFTERR9833"), MessageType.StatusLog));
                    bRet = _model.StartTest() == TestState.Running;
                    if(!bRet)
                    {
                         _eventPublisher.Publish(new ErrorMessageEvent(_localization.GetString("AFTERR9834"), MessageType.StatusLog));
                        // After a failed start, CheckForErrors lets the model raise ErrorOccurred,
                        // which routes to StopTestOperation through the handler attached above.
                        _model.CheckForErrors();
                    }
                    else
                    {
                        _view.SetTestInProgress(true);
                    }
                }
                else
                {
                    _eventPublisher.Publish(new ErrorMessageEvent(_localization.GetString("AFTERR9835"), MessageType.StatusLog));
                    _model.CheckForErrors();
                }
            }
            else
            {
                _eventPublisher.Publish(new ErrorMessageEvent(_localization.GetString("INLOCAFT0257"), MessageType.StatusLog));
            }
        }

        /// <summary>
        /// This function is responsible for start and stop of the test
        /// </summary>
        public void ToggleButton()
        {
            _view.ToggleButton();
        }

        /// <summary>
        /// Stop Test Button Handler method. This method is called by INSITE when the user clicks Stop.  
        /// </summary>
        public void StopTest()
        {
            StopTestOperation();                
        }

        /// <summary>
        /// Unload Handler. INSITE calls this when the user tries to exit or unload this Test. 
        /// The method should release and unregister any handlers, objects, references, variables, etc. 
        /// </summary>
        public void Unload()
        {
            // Unregister Event Handler references
                _model.ErrorOccurred -= new EventHandler<ErrorOccurredEventArgs>(ErrorOccurredHandler);
            _model.RunOperationEventOccurred -= new EventHandler<RunOperationEventArgs>(RunOperationEventHandler);
            // Removing a freshly created delegate over the same method and target matches the one
            // added in StartTest, so this detaches it the same as the method-group form.
            _model.TestStatusUpdated -= TestPresenter_TestStatusUpdated;
            _model.MonitorUpdated -= OnMonitorUpdate;

            // Clears the in-progress state even if no test was started.
            _view.SetTestInProgress(false);
        }

        /// <summary>
        /// Error Event Handler. This is raised from the Model if there was an error during the operation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ErrorOccurredHandler(object sender, ErrorOccurredEventArgs e)
        {
            StopTestOperation();
        }

        /// <summary>
        /// Called when the results of RunOperation have been returned.
        /// Checks the status received in the EventArgs to determine if
        /// the operation was successful.
        /// </summary>
        private void RunOperationEventHandler(object sender, RunOperationEventArgs e)
        {
            // Any result from RunOperation ends the test; the error in e is not inspected.
            StopTestOperation();
        }

        /// <summary>
        /// Test Status Updated Event Handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TestPresenter_TestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            // COMPLETED and FAIL stop the test; RUNNING and all other states leave it running.
            switch (e.Status)
            {
                case TestStatusEnum.RUNNING:
                    break;
                case TestStatusEnum.COMPLETED:
                case TestStatusEnum.FAIL:
                    StopTestOperation();
                    break;
                default:
                    break;
            }

            // Only states other than RUNNING, COMPLETED and FAIL are written to the view, so a
            // stop caused by the first switch is not shown as text here.
            switch (e.Status)
            {
                case TestStatusEnum.RUNNING:
                case TestStatusEnum.COMPLETED:
                case TestStatusEnum.FAIL:
                    break;
                default:
                    _view.UpdateReceivedData(0, 0, GetTestStateStatusToString(e.Status));
                    break;
            }

            UpdatePopups(e.Status);
        }

        /// <summary>
        /// The pop-ups of the statuses: waiting for the engine to run, and the post-SCR DSR purge,
        /// during which the test mode cannot be chosen.
        /// </summary>
        private void UpdatePopups(TestStatusEnum status)
        {
            if (status == TestStatusEnum.WAITING_FOR_ENGINE_RUNNING)
                _view.Display_WaitEngRun_Popup(GetMessage(MessageIDs.WarningHeader), GetMessage(MessageIDs.PopUpMsgId3437));
            else
                _view.Close_WaitEngRun_Popup();

            if (status == TestStatusEnum.SCR_POST_DOSER_PURGING)
            {
                _view.DisableInputArea();
                _view.Display_PostSCRDSR_Popup(GetMessage(MessageIDs.WarningHeader), GetMessage(MessageIDs.PopUpMsgId3262), GetMessage(MessageIDs.Btn_OK));
            }
            else
            {
                _view.Close_SCRPostDSR_Popup();
                _view.EnableInputArea();
            }
        }

        /// <summary>
        /// Handler for monitor update
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMonitorUpdate(object sender, MonitorUpdatedEventArgs e)
        {
            String message;

            int row;
            string[] data;

            // Updates with no model, no args or an empty parameter id are dropped before any view
            // call.
            if (_model == null || e == null || string.IsNullOrEmpty(e.ParameterId))
                return;

            switch (e.ParameterId)
            {
                case TestTokens.TestTimer:
                    message = string.Format(_localization.GetString("TestTimer"), e.Value);
                    row = TestConstants.RowOf_TestTimer;
                    data = new[] { message };
                    _view.SetParameterReceivedList(row, ref data);
                    break;
                case TestTokens.TestMode:
                    message = string.Format(_localization.GetString("TestMode"), e.Value);
                    row = TestConstants.RowOf_TestMode;
                    data = new[] { message };
                    _view.SetParameterReceivedList(row, ref data);
                    break;
                case TestTokens.AftDEFDoserPumpFrequency:

                    // Each row's text is a format string with a {0} placeholder for e.Value.
                    message = string.Format(_localization.GetString("SnapshotAftDEFDoserPumpFrequency"), e.Value);
                    row = TestConstants.RowOf_AftDEFDoserPumpFrequency;
                    data = new[] { message };
                    _view.SetParameterReceivedList(row, ref data);
                    break;

                case TestTokens.TestTime:
                    message = string.Format(_localization.GetString("TestTime"), e.Value);
                    row = TestConstants.RowOf_TestTime;
                    data = new[] { message };
                    _view.SetParameterReceivedList(row, ref data);
                    break;

                case TestTokens.AftDieselExhaustFluidPressureSensorVoltage:
                    message = string.Format(_localization.GetString("AftDieselExhaustFluidPressureSensorVoltage"), e.Value);
                    row = TestConstants.RowOf_AftDEFPressureSensorVoltage;
                    data = new[] { message };
                    _view.SetParameterReceivedList(row, ref data);
                    break;

                case TestTokens.AftDEFPressurePeakValue:
                    message = string.Format(_localization.GetString("AftDEFPressurePeakValue"), e.Value);
                    row = TestConstants.RowOf_AftDEFPressurePeakValue;
                    data = new[] { message };
                    _view.SetParameterReceivedList(row, ref data);
                    break;

                case TestTokens.AftDEFPressureAverageValue:
                    message = string.Format(_localization.GetString("AftDEFPressureAverageValue"), e.Value);
                    row = TestConstants.RowOf_AftDEFPressureAverageValue;
                    data = new[] { message };
                    _view.SetParameterReceivedList(row, ref data);
                    break;
            }
        }
        #endregion

        #region TestModel and TestView initiated events
        /// <summary>
        /// SnapShot Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleSnapShot(object sender, System.EventArgs e)
        {
            #region Example: Start the snapshot operation in the Model
            // _errorDisplay is not checked, so a failed snapshot with no error display throws
            // here.
            if (_model == null)
                return;
            if (!_model.SnapShot())
                _errorDisplay.AddErrorMsg(new ErrorType(_localization.GetString("INLOCAFT0213"), (ushort)164), new System.Diagnostics.StackTrace(true));
            #endregion
        }

        /// <summary>
        /// Monitor Parameters Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleMonitorParameterData(object sender, FuncArgs e)
        {
            #region Example: Start the Monitor Parameters operation in the Model and update the parameter list
            // The parameter list must be an IList<string>; anything else is ignored without error.
            if (_model == null || e.Wparam == null || !(e.Wparam is IList<string>))
                return;

            if (!_model.MonitorParameterData((IList<string>)e.Wparam))
                return;

            // The display map is optional and only applied after monitoring started successfully.
            if (e.Lparam != null && (e.Lparam is Dictionary<string, ParameterDisplayInfo>))
                _model.UpdateParameterList((Dictionary<string, ParameterDisplayInfo>)e.Lparam);
            #endregion
        }

        /// <summary>
        /// Snapshot Parameters Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleSnapshotParameterData(object sender, FuncArgs e)
        {
            #region Example: Start the Snapshot Parameters operation in the Model and update the parameter list
            // Unlike the monitor handler, nothing is checked before the cast, so a null model or a
            // Wparam of another type throws.
            if (!_model.SnapShotParameterData((IList<string>)e.Wparam))
                return;

            if (e.Lparam != null && (e.Lparam is Dictionary<string, ParameterDisplayInfo>))
                _model.UpdateParameterList((Dictionary<string, ParameterDisplayInfo>)e.Lparam);
            #endregion
        }

        /// <summary>
        /// Clear Snapshot Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleClearSnapshot(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// GetParameterDefinitions Event Handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleGetParameterDefinitions(object sender, System.EventArgs e)
        {
            #region Example: Call the GetParameterDefinitions in the model to get the list of selected parameters
            _model.GetParameterDefinitions();
            #endregion
        }


        #endregion

        #region TestView INITIATED EVENTS
        /// <summary>
        /// Event Handler to set user input Test mode 
        /// </summary>
        /// <param name="testModeValue"></param>
		public void SetUserInput(TestMode testModeValue)
        {
            _model.SetUserInput = testModeValue;
            // A running test takes the new mode at once.
            if (_model.CurrentTestState == TestState.Running)
                _model.ModeChangedResendOperation();
        }

        /// <summary>
        /// Event Handler to cancel the Pump Command and force the status to stopped
        /// </summary>
        public void ResendOperation()
        {
            // Clears the resend flag in the view before stopping, so the option is off even if
            // StopTest throws.
            _view.SetReSendOperation(false);
            StopTestOperation();
        }

        #endregion

        #region HANDLERS FOR CUSTOM TEST EVENTS
        /// <summary>
        ///     Stops the currently running Test Operation and unloads the local variables and
        ///     event handlers please use Unload() handler to unload any handlers, objects,
        ///     references, variables, etc. 
        /// </summary>
        private void StopTestOperation()
        {
            // The model is stopped before the view is told the test is over; event handlers stay
            // attached until Unload.
            _model.StopTest();
            _view.SetTestInProgress(false);
        }
        #endregion
    }
}
