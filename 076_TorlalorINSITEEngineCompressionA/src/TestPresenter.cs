using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
// Both the message logger and Windows Forms have a MessageBox: the presenter's is the dialog.
using MessageBox = System.Windows.Forms.MessageBox;

namespace Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest
{
    /// <summary>
    /// Presenter class.  Handle button press and other events.
    /// Use connections:
    /// ITestPresenter - To start presenter.
    /// ITestPresenterEvents - To notify that labels and buttons need updating.
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        #region Attributes

        /// <summary>
        /// Member that holds the ITestView view
        /// </summary>
        private ITestView testView;

        /// <summary>
        /// Member that holds the ITestModel model
        /// </summary>
        private ITestModel testModel;

        /// <summary>
        /// Localized string provider
        /// </summary>
        private ILocalizedStringProvider stringProvider;

        /// <summary>
        /// Lock that serializes the handling of monitor events.
        /// </summary>
        private object eventsLock = null;

        /// <summary>
        /// Member that holds the events provider
        /// </summary>
        private IEventPublisher eventPublisher;

        /// <summary>
        /// Object we use to display errors
        /// </summary>
        private IErrorDisplay errorDisplay;

        /// <summary>
        /// MonitorID for a cylinder and lookup
        /// </summary>
        private Dictionary<string, int> cylinderMonitors = new Dictionary<string, int>();

        #endregion


        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public TestPresenter()
        {
        }

        /// <summary>
        /// Constructor that sets the view
        /// </summary>
        /// <param name="testView">view for the presenter</param>
        public TestPresenter(ITestView testView)
        {
            this.testView = testView;

            // The view's events went to no one: they are the presenter's calls.
            testView.Initialize += this.Init;
            testView.SetModel += this.SetModel;
            testView.LoadUIPage += this.LoadUIPage;
            testView.UnloadUIPage += this.Unload;
            testView.UpdateInstructionArea += this.UpdateInstructionArea;
            testView.OnStartTest += this.StartTest;
            testView.OnStopTest += this.StopTest;
            testView.TestActiveRequested += this.IsTestRunning;
            testView.CanExitRequested += this.IsTestRunning;
        }

        /// <summary>
        /// Whether the test runs on the ECM (the page cannot be left then).
        /// </summary>
        private bool IsTestRunning()
        {
            return this.testModel != null && this.testModel.CurrentTestState == TestState.Running;
        }

        #endregion Constructors

        /// <summary>
        /// Always reports success, so every caller's failure branch around it is never taken as the
        /// code stands.
        /// </summary>
        private bool StopMonitorUpdates()
        {
            return true;
        }

        #region ITestPresenter Implementation

        /// <summary>
        /// Sets the Model that will be used
        /// </summary>
        /// <param name="testModel">The test model instance.</param>
        public void SetModel(ITestModel testModel)
        {
            this.testModel = testModel;

            // The model's events went to no handler: its status, errors and end reach them here.
            testModel.TestStatusUpdated += (o, s) => TestPresenter.HandleErrorChange(this, s);
            testModel.ErrorOccurred += (o, s) => TestPresenter.HandleCylinderChange(this, s);
            testModel.ErrorOccurredInOperation += (o, s) => TestPresenter.HandleResultChange(this, s);
            testModel.TestStopped += (o, s) => this.TestCompleted();
        }

        /// <summary>
        /// A request of the page: Active starts the test, Idle stops it.
        /// </summary>
        public void ProcessEvent(TestState testState)
        {
            if (testState == TestState.Active)
            {
                this.StartTest();
            }
            else
            {
                this.StopTest();
            }
        }

        /// <summary>
        /// Loads the data neccessary to render the ui.
        /// </summary>
        public void LoadUIPage()
        {
            try
            {
                this.UpdateInstructionArea();
                this.testView.SetupCylinderLabels(); // updated dynamically
                this.testView.UpdateCylinderLabels();
                this.testView.UpdateButtons();
            }
            catch (Exception e)
            {
                throw new TestException(EventIDs.FailureToLoadUIPage, e);
            }
        }

        /// <summary>
        /// Updates the instruction area with the relevant message
        /// </summary>
        public void UpdateInstructionArea()
        {
            try
            {
                // The view's UpdateInstructionArea is its event, not a method: the status goes to
                // its status area.
                this.testView.UpdateStatusArea(this.testModel.GetStringToken(TestTokens.TestStatus));
            }
            catch (Exception e)
            {
                throw new TestException(EventIDs.FailureToUpdateInstructionArea, e);
            }
        }

        /// <summary>
        /// Initialize the Test Template. This should be the first method called.
        /// </summary>
        /// <param name="regKeyPath">The path for the application and session
        /// registry keys.</param>
        /// <param name="errorDisplayValue">Error display.</param>
        /// <param name="kernel">The Kernel.  It contains all the top level INSITE
        /// objects such as Event Publisher.  Used for initialization.</param>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            // CanInitialize always returns true, so this early return never happens.
            if (!this.CanInitialize())
            {
                return;
            }

            // Check for valid Application State before continuing to execute
            TestState applicationState;

            Torlalor.INSITE.CNL.Interfaces2.IApplicationService2 applicationService2;

            Torlalor.INSITE.CNL.Interfaces2.IApplicationStateControl applicationStateControl;

            // The published component looked up by name is cast to IApplicationService and then to
            // IApplicationService2; if the kernel returns another type, the cast throws before any
            // error display is set.
            Torlalor.INSITE.CNL.Interfaces.IApplicationService applicationService = (Torlalor.INSITE.CNL.Interfaces.IApplicationService)ECMExtensionMain.GetKernel().GetPublishedComponents("Torlalor.INSITE.Framework.ECMApplicationService");

            applicationService2 = (Torlalor.INSITE.CNL.Interfaces2.IApplicationService2)applicationService;
            applicationStateControl = applicationService2.GetApplicationStateControl();
            // Init only goes on when the application state is DataReady; any other state shows a
            // message box and returns with no model, monitor or callback set up.
            applicationState = TestPresenter.GetTestState(applicationStateControl);
            // Despite the name, IsValidCylinder returns true when the state is not DataReady, so a
            // true result stops initialization here.
            if (TestPresenter.IsValidCylinder((int)applicationState))
            {
                this.stringProvider = (ILocalizedStringProvider)ECMExtensionMain.GetKernel().GetPublishedComponents("Torlalor.INSITE.CNL.IlocalizedStringProvider");
                // Both texts come from the extension's TIS resource table; entry 8 is the message
                // body and entry 7 the caption.
                MessageBox.Show(this.stringProvider.GetTisResourceText((int)TestConstants.ExtensionTISID, 8), this.stringProvider.GetTisResourceText((int)TestConstants.ExtensionTISID, 7), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            this.eventPublisher = (IEventPublisher)ECMExtensionMain.GetKernel().GetPublishedComponents("EventPublisher");
            // The lock object exists only after a state check has passed, so
            // OnNoMoreMonitorMessages ignores any call that arrives before this point.
            this.eventsLock = new object();

            //sets the error display
            this.errorDisplay = (IErrorDisplay)errorDisplayValue;

            // The model is forced to a disabled status, enable and user selection before any
            // monitoring begins, so a failed setup leaves the page inactive.
            TestPresenter.SetRowValue(this.testModel, new TestEventArgs(TestTokens.TestStatus, TestStatus.Disabled));
            TestPresenter.SetCellValue(this.testModel, new TestEventArgs(TestTokens.TestEnable, TestEnable.Disabled));
            TestPresenter.SetRowColumnValue(this.testModel, new TestEventArgs(TestTokens.TestUserSelective, TestUserSelective.Disabled), true);

            try
            {
                this.stringProvider = (ILocalizedStringProvider)ECMExtensionMain.GetKernel().GetPublishedComponents("Torlalor.INSITE.CNL.IlocalizedStringProvider");

                // Clearing first means a second Init does not keep monitor ids from an earlier
                // run.
                this.cylinderMonitors.Clear();

                // set up all core parameters
                TestPresenter.SetCylinderResult(this.testModel, 103, 16785526, 16788778, 16788030);

                // Each call passes a fixed id and three parameter ids to TestModel.SetupParameter;
                // the ids must match what the model expects.
                TestPresenter.SetCylinderResult(this.testModel, 104, 16781331, 16788790, 16788037);

                TestPresenter.SetCylinderResult(this.testModel, 105, 16784428, 16788071, 16788782);

                TestPresenter.SetCylinderResult(this.testModel, 106, 16782469, 16788856, 16788857);

                // set up MonitorUpdated call
                EssError essError = ECMMonitor.RegisterCallback(this.OnMonitorUpdated);
                // A failed callback registration is thrown as a TestException and handled by the
                // catch below, so no cylinder monitors are started.
                if (essError != EssError.None)
                {
                    // Error registering 'MonitorUpdate'.
                    // RunOperationEventError is an enumeration: the error's number and texts go to the exception.
                    throw new TestException(1, (string)TestPresenter.GetRowValue(this.stringProvider, TestTokens.TestStatus), essError.ToString(), essError);
                }

                // Set up cylinders
                for (int i = 1; i <= 20; i++)
                {
                    // Keys run CCV01 to CCV20; D2 pads with zeros, so 5 becomes CCV05.
                    string monitorKey = "CCV" + i.ToString("D2");

                    // StartMonitoring always returns 0, so every key maps to id 0 as the code
                    // stands.
                    int num = this.StartMonitoring(monitorKey);

                    this.cylinderMonitors[monitorKey] = num;
                }

                // IDLE is the inactivity state for this test
                TestPresenter.SetLabelText(this.testModel, new TestEventArgs(TestTokens.TestStatus, TestStatus.Idle));
            }
            catch (Exception ex)
            {
                // The error is shown only when the protector is not protected; it is always logged
                // below.
                if (ErrorProtector.GetErrorProtector().IsNotProtected())
                {
                    //Notify INSITE, the INSITE log file (logmsg.txt),
                    //and the test log file that we can't start properly.
                    this.errorDisplay.DisplayError(ex, "Test Template Test");
                }

                MessageLogger.LogMessage("TestPresenter", "Init", MessageType.Exception, "Exception in Init, message = " + ex.Message, new object[]
                {
                new object[]
                {
                    ErrorProtector.GetErrorProtector()
                }
                });

                // Returning here leaves the status where the failure left it, since the Idle
                // update is skipped.
                return;
            }
            finally
            {
                // This runs on success, on failure and on either early return inside the try, so a
                // protected state never outlasts Init.
                if (ErrorProtector.GetErrorProtector().IsProtected())
                {
                    this.testModel.UnprotectMonitorUpdate();
                    ErrorProtector.GetErrorProtector().Reset();
                }
            }
        }

        private bool CanInitialize()
        {
            return true;
        }

        /// <summary>
        /// The action performed when the start button is pressed
        /// This method signalls the test to start and populate the extent view..
        /// </summary>
        public void StartTest()
        {
            // The Test is entering its active state
            TestPresenter.SetPageValue(this.testModel, new TestEventArgs(TestTokens.TestStatus, TestStatus.Active));

            // Update the UI such that the Start button is disabled and the Stop button is enabled
            this.testView.UpdateButtons();

            // Tell the authority signally the test to start
            TestPresenter.SetResultText(this.testModel, new TestEventArgs(TestTokens.TestEnable, TestEnable.Enabled));

            // Logging starts only after the model has been set to Active and Enabled.
            ECMLoggingServices.StartTestLogging();
        }

        /// <summary>
        /// Abort the test process in response to user input or process interruption, e.g. ECM sudden communication lost.
        /// </summary>
        public void StopTest()
        {
            // The Test is returning to its inactive state
            TestPresenter.SetUnitsText(this.testModel, new TestEventArgs(TestTokens.TestStatus, TestStatus.Idle));

            // Update the UI such that the Start and Stop buttons are properly enabled
            this.testView.UpdateButtons();

            // Tell the authority signally the test to abort
            TestPresenter.SetResultText(this.testModel, new TestEventArgs(TestTokens.TestEnable, TestEnable.Disabled));
        }

        /// <summary>
        /// Unloads display.
        /// </summary>
        public void Unload()
        {
            // Unload casts errorDisplay to ErrorDisplay; if Init returned before setting it, there
            // is nothing to publish to.
            if (this.errorDisplay == null)
            {
                return;
            }

            TestPresenter.SetCylinderStatus(this.errorDisplay, new TestEventArgs(TestTokens.TestStatus, TestStatus.Disabled));
            TestPresenter.SetCylinderStatus(this.errorDisplay, new TestEventArgs(TestTokens.TestEnable, TestEnable.Disabled));
            TestPresenter.SetCylinderStatus(this.errorDisplay, new TestEventArgs(TestTokens.TestUserSelective, TestUserSelective.Disabled));
        }

        /// <summary>
        /// Called when the test has completed.
        /// </summary>
        public void TestCompleted()
        {
            // The test log and the results are taken when the test ends.
            TestPresenter.SetRowStatus(this, new TestStatusUpdatedEventArgs(this.testModel.TestStatus), null);
        }

        #endregion ITestPresenter Implementation

        #region Event Handling + Processing

        /// <summary>
        /// A test exception has occurred, display meaningful error messages to the user
        /// </summary>
        /// <param name="o">unused</param>
        /// <param name="s">Error that occurred</param>
        private void OnErrorOccurred(object o, ErrorOccurredEventArgs s)
        {
            TestPresenter.SetMonitorValue(this.errorDisplay, new TestEventArgs(TestTokens.TestStatus, TestStatus.Disabled));
            TestPresenter.SetMonitorValue(this.errorDisplay, new TestEventArgs(TestTokens.TestEnable, TestEnable.Disabled));
            TestPresenter.SetMonitorValue(this.errorDisplay, new TestEventArgs(TestTokens.TestUserSelective, TestUserSelective.Disabled));
            // The three disables are published before the message box, so the page is inactive
            // while the error is on screen.
            TestPresenter.GetMonitorValue(this.errorDisplay, new DisplayErrorEventArgs(s.Error.ErrorType.ToString(), s.Error.ErrorMessage, s.Error.ErrorDescription));
        }

        /// <summary>
        /// Event handler for any errors that occur during operations the test performs
        /// </summary>
        /// <param name="o">Unused</param>
        /// <param name="s">Error that occurred</param>
        private void OnRunOperationError(object o, RunOperationEventArgs s)
        {
            TestPresenter.SetMonitorValue(this.errorDisplay, new TestEventArgs(TestTokens.TestStatus, TestStatus.Disabled));
            TestPresenter.SetMonitorValue(this.errorDisplay, new TestEventArgs(TestTokens.TestEnable, TestEnable.Disabled));
            TestPresenter.SetMonitorValue(this.errorDisplay, new TestEventArgs(TestTokens.TestUserSelective, TestUserSelective.Disabled));
            // The message box texts come from fixed string-provider ids rather than from the
            // event's error.
            TestPresenter.GetMonitorValue(this.errorDisplay, new DisplayErrorEventArgs((string)TestPresenter.GetRowValue(this.stringProvider, "16822099"), (string)TestPresenter.GetRowValue(this.stringProvider, "16823571"), (string)TestPresenter.GetRowValue(this.stringProvider, "16829393")));
        }

// Handlers and helpers in ENGINECOMPRESSION_LEFT_OUT regions are written against types and members
// no part has (results views, event files, CNL parameters, error protection, view and model
// members), and nothing calls them. See README.
#if ENGINECOMPRESSION_LEFT_OUT
        /// <summary>
        /// The event for when the test state has changed/updated
        /// </summary>
        /// <param name="o">unused</param>
        /// <param name="s">The new Test State</param>
        private void OnTestStateUpdated(object o, TestStatusUpdatedEventArgs s)
        {
            // Update the UI to reflect the state change.
            TestPresenter.SetMonitorText(testView, s);
            this.testView.UpdateButtons();
        }
#endif

        /// <summary>
        /// The event for when the test stats has changed/updated
        /// </summary>
        /// <param name="o">unused</param>
        /// <param name="s">The new Test Status</param>
        private void OnTestStatusUpdated(object o, TestStatusUpdatedEventArgs s)
        {
            // display information to the user about the status
            if (TestPresenter.IsMonitorEnabled(this.testModel, s))
            {
                // The instruction area is refreshed only for statuses the model reports as
                // applicable.
                this.UpdateInstructionArea();
            }
        }

        /// <summary>
        /// Event for when the User Selective parameter is updated
        /// Note that this event handler only gets results to report.
        /// </summary>
        /// <param name="o">unused</param>
        /// <param name="s">New User Selective State</param>
        private void OnUserSelectiveUpdated(object o, TestStatusUpdatedEventArgs s)
        {
        }

        /// <summary>
        /// Event for when the The Test Enable parameter is updated
        /// This event handler updates the test enable when notification occurs.
        /// </summary>
        /// <param name="o">unused</param>
        /// <param name="s">New Test Enable state</param>
        private void OnTestEnableUpdated(object o, TestStatusUpdatedEventArgs s)
        {
            // display information to the user about the status
            if (TestPresenter.IsMonitorEnabled(this.testModel, s))
            {
                this.UpdateInstructionArea();
            }

            // Update buttons
            this.testView.UpdateButtons();
        }

        /// <summary>
        /// Event for when a parameter that is only used for display purposes is updated.
        /// </summary>
        /// <param name="o">unused</param>
        /// <param name="s">The parameter that was updated</param>
        private void OnDisplayParameterUpdated(object o, TestStatusUpdatedEventArgs s)
        {
        }

        /// <summary>
        /// Event for when the ECMAHSTestLog parameter is updated.
        /// </summary>
        /// <param name="o">unused</param>
        /// <param name="s">An empty event that can be checked to see if the test is complete.</param>
        private void OnTestLogUpdated(object o, TestStatusUpdatedEventArgs s)
        {
            // This result is ignored; the else branch below checks it again and logs a failure.
            this.StopMonitorUpdates();
            // A non-null test log error means the test failed; it is shown instead of any results.
            TestError testError = TestPresenter.GetTestError(TestPresenter.GetMonitorResult(this.testModel, TestTokens.ECAHSTestLog));

            // A TestError is never null: None is the log without an error.
            if (testError != TestError.None)
            {
                TestPresenter.SetMonitorValue(this.errorDisplay, new TestEventArgs(TestTokens.TestStatus, TestStatus.Disabled));
                TestPresenter.SetMonitorValue(this.errorDisplay, new TestEventArgs(TestTokens.TestEnable, TestEnable.Disabled));
                TestPresenter.SetMonitorValue(this.errorDisplay, new TestEventArgs(TestTokens.TestUserSelective, TestUserSelective.Disabled));
                TestPresenter.GetMonitorValue(this.errorDisplay, new DisplayErrorEventArgs(testError.ErrorType.ToString(), testError.ErrorMessage, testError.ErrorDescription));
            }
            else
            {
                // quit monitoring updates
                try
                {
                    if (!this.StopMonitorUpdates())
                    {
                        throw new Exception("Could not stop MonitorUpdate");
                    }
                }
                catch (Exception)
                {
                    TestPresenter.LogMessage(this, MessageType.Error, "Unable to stop status");
                }

                // The lock object goes into the text through its ToString, which gives the type
                // name.
                this.LogChannelComplete("End of " + this.eventsLock + " channel");
                this.StopAllMonitors();

                // Check for ECM Reset errors
                EssError essError = EssError.None;
                short ignitionRequired;

                // Any return other than NoError is taken as an ECM reset, and no cylinder results
                // are reported.
                if (ECMConnect.IsECMStlReset(ref essError, out ignitionRequired) != ErrorType.NoError)
                {
                    TestError resetError = TestPresenter.GetTestError(TestPresenter.GetMonitorResult(this.testModel, TestTokens.ECAHSTestLog));

                    if (resetError != TestError.None)
                    {
                        this.errorDisplay.DisplayError(new TestException(1, (string)TestPresenter.GetRowValue(this.stringProvider, "16827569"), resetError.ErrorType.ToString(), resetError.ErrorMessage, resetError.ErrorDescription), "Test Template Test");

                        this.errorDisplay.DisplayError(new TestException(2, (string)TestPresenter.GetRowValue(this.stringProvider, "16827569"), (string)TestPresenter.GetRowValue(this.stringProvider, "16820511"), (string)TestPresenter.GetRowValue(this.stringProvider, "16822101")), "Test Template Test");
                    }

                    // Empty string because only reporting
                    this.testView.UpdateTestResult(string.Empty);
                }
                else
                {
                    // Convert.ToInt32 throws on a value that is not numeric, and that exception
                    // leaves this handler unhandled.
                    int cylinderCount = Convert.ToInt32(TestPresenter.GetParameterText(this.testModel, TestTokens.NumberOfCylinders), CultureInfo.InvariantCulture);

                    // A check to make sure the controller identifies the actual number of cylinders for the engine
                    if (cylinderCount <= 0 || cylinderCount > this.testView.GetCompressionLabelCount())
                    {
                        string errorText = this.stringProvider.GetText(ERROR_IDS.NO_COMPRESSION_INFORMATION);
                        string moreInfo = this.stringProvider.GetText(ERROR_IDS.TIMEOUT_WAITING_FOR_ECM_RESPONSE);

                        this.errorDisplay.DisplayError(new TestException(2, (string)TestPresenter.GetRowValue(this.stringProvider, "16827569"), (string)TestPresenter.GetRowValue(this.stringProvider, TestTokens.ECTestStatus), errorText, moreInfo), "Test Template Test");

                        // Empty string because only reporting
                        this.testView.UpdateTestResult(string.Empty);
                    }
                    else
                    {
                        // Results are read from tokens CVT01 upward, one per cylinder; with 4
                        // cylinders that is CVT01 to CVT04, sent as "a,b,c,d".
                        string[] compressionValues = new string[cylinderCount];

                        for (int i = 0; i < cylinderCount; i++)
                        {
                            // Get the log data
                            string token = "CVT" + (i + 1).ToString("D2");
                            object compressionValue = TestPresenter.GetParameterText(this.testModel, token);

                            // A null value becomes an empty string, so an empty slot shows as two
                            // commas next to each other.
                            compressionValues[i] = Convert.ToString(compressionValue, CultureInfo.InvariantCulture);
                        }

                        // Send the data to updatetest result
                        this.testView.UpdateTestResult(string.Join(",", compressionValues));
                    }
                }

                // Logging is stopped before the Idle status is published and before the wait
                // below.
                this.FinishTestLogging();

                // Update buttons.
                TestPresenter.SetMonitorRow(this.errorDisplay, new TestEventArgs(TestTokens.TestStatus, TestStatus.Idle), true);

                try
                {
                    // Give other presenters a chance to get LogMessage stop.
                    System.Threading.Thread.Sleep(5000);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Event handler for receiving data updates from The ECU
        /// </summary>
        /// <param name="o">unused</param>
        /// <param name="s">parameter update for the monitor event</param>
        private void OnMonitorDataReceived(object o, System.EventArgs s)
        {
            MonitorUpdatedEventArgs args = s as MonitorUpdatedEventArgs;

            // Updates whose parameter is not valid are dropped.
            if (args != null && TestPresenter.IsSaved(args.Parameter))
            {
                bool found = false;

                foreach (var cyl in this.cylinderMonitors)
                {
                    // Ids are compared by absolute value, so a negative stored id matches its
                    // positive form.
                    if (TestPresenter.CompareValues(args.Parameter.Identifier, Math.Abs(cyl.Value)) == 0)
                    {
                        found = true;
                        break;
                    }
                }

                if (found)
                {
                    // The label update runs when any cylinder monitor matches; the data is not
                    // filtered per cylinder.
                    this.testView.UpdateCylinderLabels(new ByteArray(args.Parameter.Data, TestConstants.MonitorUpdateRate, (int)args.Parameter.Data.Length));
                }
            }
        }

        /// <summary>
        /// Event for when the Monitor is updated
        /// </summary>
        /// <param name="o">unused</param>
        /// <param name="s">Monitor Update Event contents</param>
        private void OnMonitorUpdated(object o, MonitorUpdatedEventArgs s)
        {
            TestPresenter.HandleStatusChange(this, s);
        }

        /// <summary>
        /// Event for receiving the notification of no more monitor messages.
        /// </summary>
        /// <param name="o">unused</param>
        /// <param name="s">monitor event indicating there are no more monitor messages</param>
        private void OnNoMoreMonitorMessages(object o, System.EventArgs s)
        {
            if (this.eventsLock != null)
            {
                // Holding the lock keeps the Active check and the disable together against other
                // monitor events.
                lock (this.eventsLock)
                {
                    if (TestPresenter.GetTestStatus(TestPresenter.GetModelTestState(this.testModel)) == TestStatus.Active)
                    {
                        // Trigger termination of the test
                        TestPresenter.SetCellValue(this.testModel, new TestEventArgs(TestTokens.TestEnable, TestEnable.Disabled));
                    }
                }
            }
        }

        #endregion Event Handling + Processing

        #region Helper Functions

        private void FinishTestLogging()
        {
            TestPresenter.SetCylinderStatus(this.errorDisplay, new TestEventArgs(TestTokens.TestStatus, TestStatus.Disabled));
            TestPresenter.SetCylinderStatus(this.errorDisplay, new TestEventArgs(TestTokens.TestEnable, TestEnable.Disabled));
            TestPresenter.SetCylinderStatus(this.errorDisplay, new TestEventArgs(TestTokens.TestUserSelective, TestUserSelective.Disabled));
            // Log file temps are not collected here, unlike CompleteTestLogging.
            ECMLoggingServices.StopTestLogging();

            // Note that ECMLoggingServices.CollectLogFileTemps() is NOT called.
        }

        private void ShowUnexpectedExitMessage()
        {
            TestPresenter.GetMonitorValue(this.errorDisplay, new DisplayErrorEventArgs((string)TestPresenter.GetRowValue(this.stringProvider, "16820511"), (string)TestPresenter.GetRowValue(this.stringProvider, "16822101"), string.Empty));
        }

        private void LogChannelComplete(string o)
        {
            MessageLogger.LogMessage("TestPresenter", "Init", MessageType.Event, "called from TestPresenter_WRChannelComplete", new object[]
            {
                new object[]
                {
                    "MessageSource: ",
                    o
                }
            });
        }

        private void StopAllMonitors()
        {
            try
            {
                // Quit monitoring stl events (as well as monitor updates)
                if (!this.StopMonitorUpdates())
                {
                    throw new Exception("was unable to stop sStlUpdate");
                }
            }
            catch (Exception)
            {
                // If there was an error when terminating the message monitor.
                // We already called this function once and it failed.  Or
                // we were in the middle of stopping monitor updates when
                // it failed
                if (this.cylinderMonitors.Count < 1)
                {
                    MessageLogger.LogMessage("TestPresenter", "RunTest", MessageType.Error, "Unable to stop status", new object[]
                    {
                        new object[]
                        {
                            "Could not stop Monitors for",
                            "ECMAHSTestLog",
                            "WR Thread complete",
                        },
                    });
                }
            }
        }

        private void TerminateMonitors()
        {
            // kill any monitors that might be lingering around.
            MessageLogger.LogMessage("TestPresenter", "Init", MessageType.Event, "Monitor termination called", new object[]
            {
            new object[]
            {
                this.eventsLock
            }
            });

            try
            {
                if (this.StopMonitorUpdates() == false)
                {
                    throw new Exception("was unable to stop MonitorUpdate");
                }
            }
            catch
            {
                MessageLogger.LogMessage("TestPresenter", "Unload", MessageType.Event, "Unable to stop monitor (TestPresenter.UnLoad())", new object[]
                {
                    new object[]
                    {
                        this.eventsLock
                    }
                });
            }

            // Runs even when stopping failed, so the id map is always empty afterwards.
            this.cylinderMonitors.Clear();
        }

        private int StartMonitoring(string o)
        {
            // The monitor's id (the parameter's); 0 when the ECM has no parameter of that name.
            int num = ECMMonitor.StartMonitor(o);
            MessageLogger.LogMessage("TestPresenter", "TestPresenter.StartMonitoringEventStatus", MessageType.Detailed, "Number of Events to monitor: " + num.ToString(), new object[]
            {
            new object[]
            {
                ErrorProtector.GetErrorProtector()
            }
            });

            return num;
        }

        private void CompleteTestLogging()
        {
            TestPresenter.SetCylinderStatus(this.errorDisplay, new TestEventArgs(TestTokens.TestUserSelective, TestUserSelective.Disabled));
            ECMLoggingServices.StopTestLogging();
            ECMLoggingServices.CollectLogFileTemps();
        }

        #endregion Helper Functions

        internal static void HandleStatusChange(object o, object s)
        {
            ((TestPresenter)o).OnMonitorDataReceived(o, (System.EventArgs)s);
        }

        internal static void HandleCylinderChange(object o, object s)
        {
            ((TestPresenter)o).OnErrorOccurred(o, (ErrorOccurredEventArgs)s);
        }

        internal static void HandleResultChange(object o, object s)
        {
            ((TestPresenter)o).OnRunOperationError(o, (RunOperationEventArgs)s);
        }

#if ENGINECOMPRESSION_LEFT_OUT
        internal static void HandleMonitorChange(object o, object s)
        {
            ((TestPresenter)o).OnTestStateUpdated(o, (TestStatusUpdatedEventArgs)s);
        }
#endif

        internal static void HandleErrorChange(object o, object s)
        {
            ((TestPresenter)o).OnTestStatusUpdated(o, (TestStatusUpdatedEventArgs)s);
        }

        internal static TestState GetTestState(object o)
        {
            // The state is the application's, not the test's: it is passed on as its number.
            return (TestState)((Torlalor.INSITE.CNL.Interfaces2.IApplicationStateControl)o).GetState();
        }

        internal static bool IsValidCylinder(int o)
        {
            // True for every state except DataReady.
            return (ECMApplicationState)o != ECMApplicationState.DataReady;
        }

        internal static void SetRowValue(object o, object s)
        {
            ((TestModel)o).UpdateTestStatus((TestEventArgs)s);
        }

        internal static void SetCellValue(object o, object s)
        {
            ((TestModel)o).UpdateTestEnable((TestEventArgs)s);
        }

#if ENGINECOMPRESSION_LEFT_OUT
        internal static object GetEnumValue(object o, System.Enum s)
        {
            // Subscriptions and unsubscriptions both use the fixed category 18; the two must match
            // for an unsubscribe to take effect.
            return((IEventSubscriber)o).Subscribe((byte)18, ((System.Enum)s));
        }
#endif

        internal static void SetRowColumnValue(object o, object s, object u)
        {
            ((TestModel)o).UpdateTestUserSelective((Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest.TestEventArgs)s, (System.Boolean)u);
        }

        internal static void SetCylinderResult(object o, object s, object u, object v, object w)
        {
            // The callers pass a group and three parameters; the fourth was not taken.
            ((TestModel)o).SetupParameter((System.Int32)s, (System.Int32)u, (System.Int32)v, (System.Int32)w);
        }

#if ENGINECOMPRESSION_LEFT_OUT
        internal static object GetCylinderName(object o)
        {
            return((TestModel)o).MonitorAVIFile;
        }

        internal static object GetCellText(object o, object s)
        {
            return((RunOperationEventError)o).AddMoreInfo((System.Exception)s);
        }
#endif

        internal static void LogMessage(object o, MessageType s, object u)
        {
            MessageLogger.LogMessage("TestPresenter", "StopMonitors", s, "Could not stop all Monitors for engine compression", new object[]
            {
                new object[]
                {
                    u
                }
            });
        }

        internal static object GetCylinderResult(int o)
        {
            return null;
        }

#if ENGINECOMPRESSION_LEFT_OUT
        internal static ParameterDisplayInfo GetParameterInfo(object o, object s)
        {
            return((IParameter)o).GetDisplayInfo((CNL.Common.IParameterWithRdsFormat)s);
        }
#endif

        internal static object GetRowValue(object o, object s)
        {
            return((ILocalizedStringProvider)o).GetText((System.String)s);
        }

#if ENGINECOMPRESSION_LEFT_OUT
        internal static object GetEventValue(object o, Torlalor.INSITE.CNL.Common.EventIDs s, int u, object v)
        {
            return((ILocalizedStringProvider)o).GetText((Torlalor.INSITE.CNL.Common.EventIDs)s, (System.Int32)u, (System.Object)v);
        }

        internal static void SetEnumValue(object o, System.Enum s)
        {
            ((IEventSubscriber)o).Unsubscribe((byte)18, (System.Enum)s);
        }
#endif

        internal static void SetStatusText(object o, object s)
        {
            ((TestModel)o).UpdateTestEnable((Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest.TestEventArgs)s);
        }

        internal static void SetRowStatus(object o, object s, object u)
        {
            ((TestPresenter)o).OnTestLogUpdated((System.Object)o, (TestStatusUpdatedEventArgs)s);
        }

#if ENGINECOMPRESSION_LEFT_OUT
        internal static void RaiseEvent(object o, Torlalor.INSITE.CNL.Common.EventIDs s)
        {
            ((ErrorDisplay)o).UpdateBusyIndicator((Torlalor.INSITE.CNL.Common.EventIDs)s);
        }

        internal static object GetColumnValue(object o, object s, object u)
        {
            return((Torlalor.INSITE.CNL.Errors.IErrorDisplay)o).ShowMessageBox((System.String)s, (System.String)u);
        }

        internal static System.Windows.Forms.DialogResult ShowConfirmDialog(object o, object s, object u)
        {
            return((Torlalor.INSITE.CNL.Errors.IErrorDisplay)o).ShowMessageBoxChoice((System.String)s, (System.String)u);
        }
#endif

        internal static TestState GetModelTestState(object o)
        {
            return((TestModel)o).TestState;
        }

        internal static void SetCylinderStatus(object o, object s)
        {
            ((ErrorDisplay)o).PublishEvent((System.EventArgs)s);
        }

        internal static object GetDefaultValue()
        {
            return null;
        }

        internal static void SetPageValue(object o, object s)
        {
            ((TestModel)o).UpdateTestStatus((TestEventArgs)s);
        }

        internal static void SetResultText(object o, object s)
        {
            ((TestModel)o).UpdateTestEnable((TestEventArgs)s);
        }

        internal static void SetUnitsText(object o, object s)
        {
            ((TestModel)o).UpdateTestStatus((TestEventArgs)s);
        }

        internal static TestError GetTestError(object o)
        {
            return((TestError)o);
        }

        internal static RunOperationEventError GetOperationError(object o)
        {
            return((RunOperationEventError)o);
        }

        internal static TestStatus GetTestStatus(object o)
        {
            return((TestStatus)o);
        }

        internal static void SetMonitorValue(object o, object s)
        {
            ((ErrorDisplay)o).PublishEvent((Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest.TestEventArgs)s);
        }

        internal static void SetMonitorRow(object o, object s, object u)
        {
            ((ErrorDisplay)o).PublishEvent((Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest.TestEventArgs)s, (System.Boolean)u);
        }

        internal static object GetMonitorValue(object o, object s)
        {
            return((Torlalor.INSITE.CNL.Errors.IErrorDisplay)o).ShowMessageBox((Torlalor.INSITE.CNL.Errors.DisplayErrorEventArgs)s);
        }

        internal static void SetLabelText(object o, object s)
        {
            ((TestModel)o).UpdateTestStatus((TestEventArgs)s);
        }

        internal static int GetRowCount(object o, object s)
        {
            // Returns -1 when the text is not found.
            return((String)o).IndexOf((System.String)s);
        }

        internal static void ClearRows(object o)
        {
        }

#if ENGINECOMPRESSION_LEFT_OUT
        internal static object GetCylinderValue(object o)
        {
            return ((Torlalor.INSITE.CNL.Common.IErrorProtect)o).IsProtected();
        }

        internal static object GetCylinderText(object o)
        {
            return((ErrorProtector)o).GetError();
        }
#endif

        internal static void SetCylinderValue(object o, int row, object s)
        {
            ((C1.Win.C1FlexGrid.C1FlexGrid)o).SetData((System.Int32)row, 0, (System.Object)s);
        }

        internal static void ClearCylinders(object o)
        {
        }

#if ENGINECOMPRESSION_LEFT_OUT
        internal static int GetCylinderCount(object o)
        {
            return((Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest.ResultsViewDisplayName)o).Extent.Count;
        }

        internal static object GetRowText(object o, object s)
        {
            return((Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest.ResultsViewDisplayName)o).Extent[((Int32)s)];
        }
#endif

        internal static int GetRowIndex(object o)
        {
            return((System.Collections.Generic.List<System.Int32>)o).Count;
        }

        internal static object GetCellValue(object o, int s)
        {
            return((List<int>)o)[((int)s)];
        }

#if ENGINECOMPRESSION_LEFT_OUT
        internal static bool IsRowEnabled(object o, object s)
        {
            // True when the model's enable value differs from the one in the event.
            return((TestModel)o).TestEnable != ((Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest.TestEventArgs)s).Value;
        }

        internal static object GetRowResult(object o, object s, object u)
        {
            return((Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest.ITestView)o).GetDisplayProperty((System.String)s, (System.Object[])u);
        }

        internal static object GetCylinderResultValue(object o, int s)
        {
            return((Torlalor.INSITE.CNL.Common.ByteArray)o).ToByteSubset(((int)s));
        }
#endif

        internal static void SetRowResult(object o, int row, object s, object u)
        {
            ((C1.Win.C1FlexGrid.C1FlexGrid)o).SetData((System.Int32)row, 1, (System.Object)s);
        }

        internal static void SetRowCount(object o, int rowCount)
        {
            ((System.Collections.Generic.List<System.Int32>)o).Add((System.Int32)rowCount);
        }

        internal static void ClearResults(object o)
        {
        }

        internal static object CreateResultsTable()
        {
            return "         ";
        }

        internal static void SetColumnValue(object o, object s)
        {
            ((C1.Win.C1FlexGrid.C1FlexGrid)o).Text = (System.String)s;
        }

        internal static object GetMonitorRow(object o, object s, object u, object v)
        {
            // A null first or third argument formats as empty text.
            return String.Format("{0}{1}{2}", ((System.Object)s), ((System.String)u), ((System.Object)v));
        }

#if ENGINECOMPRESSION_LEFT_OUT
        internal static void SetMonitorText(object o, object s)
        {
            ((ITestView)o).UpdateTestStatus((TestStatusUpdatedEventArgs)s);
        }
#endif

        internal static bool IsMonitorEnabled(object o, object s)
        {
            return((TestModel)o).IsStatusApplicable((TestStatusUpdatedEventArgs)s);
        }

        internal static object GetMonitorResult(object o, object s)
        {
            return((TestModel)o).GetStlError((System.String)s);
        }

        internal static object GetCylinderRow(object o, int s)
        {
            return((List<String>)o)[((int)s)];
        }

#if ENGINECOMPRESSION_LEFT_OUT
        internal static object GetResultText(object o)
        {
            return((Torlalor.INSITE.CNL.Common.ByteArray)o).ToPureByteArray();
        }
#endif

        internal static object GetResultValue(object o)
        {
            return null;
        }

        internal static int GetResultCount(object o)
        {
            return((C1.Win.C1FlexGrid.C1FlexGrid)o).Rows.Count;
        }

#if ENGINECOMPRESSION_LEFT_OUT
        internal static object GetParameterValue(object o, int parameterId)
        {
            return((Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest.TestModel)o).GetParameterDisplayName(((int)parameterId));
        }
#endif

        internal static object GetParameterText(object o, object s)
        {
            return((TestModel)o).GetStringToken((System.String)s);
        }

#if ENGINECOMPRESSION_LEFT_OUT
        internal static object GetParameterName(object o)
        {
            return((TestModel)o).MonitorAVIFile;
        }

        internal static object GetParameterRow(object o, int s)
        {
            return((InsiteFile.InsiteEvent)o)[((int)s)];
        }
#endif

        internal static double GetElapsedSeconds(object o)
        {
            return((System.IConvertible)o).ToDouble(((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));
        }

        internal static double ScaleValue(double o, int s)
        {
            return 0;
        }

        internal static int GetWarningCount(object o)
        {
            return 0;
        }

        internal static int GetErrorCount(object o)
        {
            return((System.Collections.ICollection)o).Count;
        }

        internal static void ResetCounters(object o)
        {
            ((C1.Win.C1FlexGrid.C1FlexGrid)o).Redraw = true;
        }

        internal static System.DateTime GetStartTime()
        {
            return((System.DateTime)System.DateTime.UtcNow);
        }

        internal static object GetLastValue(object o, object s)
        {
            return ErrorProtector.GetErrorProtector();
        }

#if ENGINECOMPRESSION_LEFT_OUT
        internal static object GetLastRow(object o, object s, object u)
        {
            return((ILocalizedStringProvider)o).GetText((Error)s, (System.Object[])u);
        }
#endif

        internal static int CompareValues(object o, object s)
        {
            // Throws if the first argument is not IComparable, or when CompareTo rejects the other
            // value's type.
            return ((System.IComparable)o).CompareTo(s);
        }

#if ENGINECOMPRESSION_LEFT_OUT
        internal static object GetSavedValue(object o, int s, int u)
        {
            return((Torlalor.INSITE.CNL.Common.ByteArray)o).GetBytes(((int)s), ((int)u));
        }
#endif

        internal static bool IsSaved(object o)
        {
            return((Torlalor.INSITE.CNL.Interfaces2.ICNLParameter2)o).Valid;
        }

#if ENGINECOMPRESSION_LEFT_OUT
        internal static object GetSavedText(object o)
        {
            return((IParameterData)o);
        }
#endif
    }
}
