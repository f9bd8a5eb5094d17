/*
 * Runs a NOx sensor test screen. It connects the test model's events to the view, turns model
 * results into view messages and log lines, and builds report text from the view's grid for
 * saving, printing and an automatic summary file. The host builds it with a view, then calls Init
 * to load localized strings and services and SetModel to attach the model. LoadUIPage needs both
 * and wires every handler. The handlers share the current test status and a key-state flag: the
 * view's failure event sets the status to Failed, the summary reads it, and start and resume reset
 * the flag. The report builders read fixed row and column ranges of the view's data source, so the
 * grid layout must match those ranges.
 */
namespace Torlalor.INSITE.AFTSystemOutNOxSensorTest
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using C1.Win.C1FlexGrid;
    using Torlalor.INSITE.CNL.Errors;
    using Torlalor.INSITE.CNL.Events;
    using Torlalor.INSITE.CNL.Localization;
    using Torlalor.INSITE.CNL.Services;
    using Torlalor.INSITE.MessageLogger;
    using ADDINFACTORYAPILib;

    /// <summary>
    /// The Test Presenter class.
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        /// <summary>
        /// The Add In Factory
        /// </summary>
        private IAddInFactory addInFactory;

        /// <summary>
        /// The Test View.
        /// </summary>
        private ITestView testView;

        /// <summary>
        /// The Test Model.
        /// </summary>
        private ITestModel testModel;

        /// <summary>
        /// The UI String Provider.
        /// </summary>
        private ILocalizedStringProvider stringProvider = null;

        /// <summary>
        /// The Error Display.
        /// </summary>
        private object errorDisplayObject = null;

        /// <summary>
        /// The Event Publisher.
        /// </summary>
        private IEventPublisher eventPublisher = null;

        /// <summary>
        /// The Error Display.
        /// </summary>
        private IErrorDisplay errorDisplay = null;

        /// <summary>
        /// Instance of the SortedList class.
        /// </summary>
        private Dictionary<string, int> parameters = null;

        /// <summary>
        /// To remember test status
        /// </summary>
        private TestStatus currentTestStatus = TestStatus.Not_Started;

        /// <summary>
        /// Test Keys 
        /// </summary>
        private bool isKeyOnEngineOffChecked = false;

        /// <summary>
        /// Initializes a new instance of the TestPresenter class.
        /// </summary>
        public TestPresenter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the TestPresenter class.
        /// </summary>
        /// <param name="testView">Test View</param>
        public TestPresenter(ITestView testView) 
            : this()
        {
            // Every handler below dereferences testView, so this constructor is the one that
            // yields a working presenter.
            this.testView = testView;
        }

        /// <summary>
        /// Sets up Test Model.
        /// </summary>
        /// <param name="testModel">The Test Model.</param>
        public void SetModel(ITestModel testModel)
        {
            // The model is only stored here, and LoadUIPage does the subscribing, so SetModel must
            // come first. A later SetModel call leaves the handlers attached to the previous
            // model.
            this.testModel = testModel;
        }

        /// <summary>
        /// Loads the UI Page.
        /// </summary>
        public void LoadUIPage()
        {
            // stringProvider is created in Init, so Init must run before this method. The control
            // name is passed as both arguments to ApplyResources.
            this.testView.Destination = this.stringProvider.ApplyResources(this.testModel.StidevInformationValues.ControlName, this.testModel.StidevInformationValues.ControlName);

            // The parameter dictionary must exist before InitializeView below receives it.
            this.CreateTestParameters();

            // Each += here adds a subscription with no matching removal. Calling LoadUIPage again
            // on the same model and view would make every handler run twice per event.
            this.testModel.ErrorOccurred += new EventHandler<ErrorOccurredEventArgs>(this.TestModel_ErrorOccurred);
            this.testModel.Destination = this.stringProvider.ApplyResources(this.testModel.StidevInformationValues.ControlName, this.testModel.StidevInformationValues.ControlName);
            this.testModel.RunStatusChanged += new System.EventHandler<RunOperationEventArgs>(this.TestModel_RunStatusChanged);
            this.testModel.UpdateMonitorValue += new EventHandler<MonitorUpdatedEventArgs>(this.TestModel_UpdateMonitorValue);
            this.testModel.ActivateTestButton += new EventHandler<TestStatusUpdatedEventArgs>(this.TestModel_ActivateTestButton);

            this.testView.MessageOccurred += new EventHandler<FuncArgs>(this.TestView_MessageOccurred);
            this.testView.LogWarningMessage += new EventHandler<FuncArgs>(this.TestView_LogWarningMessage);
            // Start, Stop, Pause, Resume and the report buttons all come back through the private
            // handlers further down.
            this.testView.StartTest += new EventHandler<System.EventArgs>(this.TestView_StartTest);
            this.testView.StopTest += new EventHandler<System.EventArgs>(this.TestView_StopTest);
            this.testView.PauseTest += new EventHandler<System.EventArgs>(this.TestView_PauseTest);
            this.testView.ResumeTest += new EventHandler<System.EventArgs>(this.TestView_ResumeTest);
            this.testView.SaveClicked += new EventHandler<System.EventArgs>(this.TestView_SaveClicked);
            this.testView.PrintClicked += new EventHandler<System.EventArgs>(this.TestView_PrintClicked);
            this.testView.PrintPreviewClicked += new EventHandler<System.EventArgs>(this.TestView_PrintPreviewClicked);
            this.testView.RenderSummaryReport += new EventHandler<System.EventArgs>(this.TestView_RenderSummaryReport);

            // The view gets the dictionary just built, so the zero values set in
            // CreateTestParameters are its starting values.
            this.testView.InitializeView(this.testModel.TestInformationValues, this.stringProvider, this.parameters);
            // SetInitialState runs last, after every handler is attached and the view is
            // initialized.
            this.testView.SetInitialState();
        }

        /// <summary>
        /// Create the Parameters requred for the Test
        /// </summary>
        private void CreateTestParameters()
        {
            // Each call replaces any earlier dictionary, so repeated calls never meet old keys.
            // Within one call every key must be distinct, because Dictionary.Add throws
            // ArgumentException on a repeat.
            this.parameters = new Dictionary<string, int>();

            // All values start at zero. Nothing in this class writes them again, so any other
            // values come from the view after InitializeView.
            this.parameters.Add(ParameterKey.TISUnit, 0);
            this.parameters.Add(ParameterKey.SensorLocation, 0);
            this.parameters.Add(ParameterKey.CheckEngineSpeedBelow, 0);
            this.parameters.Add(ParameterKey.CheckVehicleSpeedBelow, 0);            

            this.parameters.Add(ParameterKey.ConditionsForAMIntervalAndDPFDetectSt1, 0);
            this.parameters.Add(ParameterKey.EngineSpeedA, 0);
            this.parameters.Add(ParameterKey.EngineSpeedBDriveCycleTime, 0);
            this.parameters.Add(ParameterKey.EngineSpeedCommanded, 0);
            this.parameters.Add(ParameterKey.TorqueCommanded, 0);
            this.parameters.Add(ParameterKey.TorqueA, 0);
            this.parameters.Add(ParameterKey.TorqueDelta, 0);
            this.parameters.Add(ParameterKey.TorqueProductionMode, 0);
            this.parameters.Add(ParameterKey.TorqueB, 0);
            this.parameters.Add(ParameterKey.EngineCoolantTemperature, 0);
            this.parameters.Add(ParameterKey.ExhaustGasTemperature1, 0);
            this.parameters.Add(ParameterKey.DifferentialPressureOfDieselParticulateFilter, 0);
            this.parameters.Add(ParameterKey.PostSCRFilterNOxSensorElementTemperature, 0);

            this.parameters.Add(ParameterKey.StabilitySpeedBeforeTestDelta, 0);
            this.parameters.Add(ParameterKey.StabilitySpeedAfterTestDelta, 0);
            this.parameters.Add(ParameterKey.StabilityTorqueBeforeTestDelta, 0);
            this.parameters.Add(ParameterKey.StabilityTorqueAfterTestDelta, 0);
            this.parameters.Add(ParameterKey.AllowableVehicleSpeedRangeDeltaDuringCycle, 0);
            this.parameters.Add(ParameterKey.TimerAfterUnloading, 0);
            this.parameters.Add(ParameterKey.OilTemperatureTestPause, 0);
            this.parameters.Add(ParameterKey.OilTemperatureTestResume, 0);

            this.parameters.Add(ParameterKey.ConditionsForPointsInDriveCycleSt1, 0);
            this.parameters.Add(ParameterKey.DriveCycleTime, 0);
            this.parameters.Add(ParameterKey.NumberOfTestPoints, 0);
            this.parameters.Add(ParameterKey.MinimizeDPFSwitchingEffect, 0);

            this.parameters.Add(ParameterKey.ConditionsForResetDPFDifferentialPressureSolenoidSt2, 0);
            this.parameters.Add(ParameterKey.TimerBeforeCutoffForRegenerationSolenoidDial, 0);

            this.parameters.Add(ParameterKey.ConditionsForDPFForceRegenerationSt3, 0);
            this.parameters.Add(ParameterKey.CurrentEngineCoolantTemperatureSt3, 0);
            this.parameters.Add(ParameterKey.ExhaustGasTemperature1St3, 0);
            this.parameters.Add(ParameterKey.DifferentialPressureOfDieselParticulateFilterSt3, 0);
            this.parameters.Add(ParameterKey.PostSCRFilterNOxSensorElementTemperatureSt3, 0);
            this.parameters.Add(ParameterKey.RequiredTimerLimit, 0);

            this.parameters.Add(ParameterKey.ConditionsForExitingTestSt4, 0);
            this.parameters.Add(ParameterKey.ExhaustGasTemperature1St4, 0);
            this.parameters.Add(ParameterKey.DifferentialPressureOfDieselParticulateFilterSt4, 0);
            this.parameters.Add(ParameterKey.EngineSpeedSt4, 0);
            this.parameters.Add(ParameterKey.ParkingBreakSwitch, 0);
            this.parameters.Add(ParameterKey.PostSCRFilterNOxSensorElementTemperatureSt4, 0);
            this.parameters.Add(ParameterKey.VehicleSpeedSt4, 0);
            this.parameters.Add(ParameterKey.EngineTorqueSt4, 0);
            this.parameters.Add(ParameterKey.RequiredTimerLimitDPFForce, 0);
            this.parameters.Add(ParameterKey.RequiredTimerLimitCooling, 0);
        }

        /// <summary>
        /// Initializes the test with the ECM.
        /// </summary>
        /// <param name="regKeyPath">Registry Path</param>
        /// <param name="errorDisplayValue">Error Display Value</param>
        /// <param name="kernel">Kernel Object</param>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            // The resource file name is joined with a backslash to the directory of the running
            // assembly, so the resource DLL must sit beside that assembly.
            this.stringProvider = new LocalizedStringProvider(GetAssemblyDirectory() + @"\Torlalor.INSITE.AFTSOxSensorLaunchTest.resources.dll");

            this.errorDisplayObject = errorDisplayValue;

            // Both services come from the root task pool, not from the arguments.
            this.eventPublisher = TaskPool.RootTaskPool.GetService<IEventPublisher>();
            this.errorDisplay = TaskPool.RootTaskPool.GetService<IErrorDisplay>();

            // The registry path and kernel go straight to the view, and this class keeps neither.
            this.testView.InitLogMessages(regKeyPath, this.stringProvider, kernel);
        }

        /// <summary>
        /// Raised Cyclic test status updated event
        /// </summary>
        /// <param name="o">Initates The Event</param>
        /// <param name="s">Test Status Updated Event Information </param>
        private void TestModel_ActivateTestButton(object o, TestStatusUpdatedEventArgs s)
        {
            // Runs when the model raises ActivateTestButton: the Start button is enabled and
            // pause/resume is switched off in the view.
            this.testView.ActivateStartButton();
            this.testView.UsePauseResume = false;
        }

        /// <summary>
        /// Starts the test.
        /// </summary>
        public void StartTest()
        {
            // To Start the Test
            this.testModel.Start();
        }

        /// <summary>
        /// Stops the test.
        /// </summary>
        public void StopTest()
        {
            // To Stop the Test
            this.testModel.Stop();
            // The summary is written after Stop, so it reflects the state the model is left in and
            // the currentTestStatus recorded so far.
            this.LogSummaryReport();
        }

        /// <summary>
        /// Unloads the test.
        /// </summary>
        public void Unload()
        {
            // Release Test Connection
            if (this.testModel != null)
            {
                // Only the model is disposed. The handlers attached in LoadUIPage are not removed
                // here.
                this.testModel.Dispose();
            }
        }

        /// <summary>
        /// The Test Model was unable to retrieve the requested monitor or operation data.
        /// </summary>
        /// <param name="o">Initates The Event</param>
        /// <param name="s">Error Occured Event Information</param>
        private void TestModel_ErrorOccurred(object o, ErrorOccurredEventArgs s)
        {
            // An EventTrackingError raises MessageOccurred here, and the common path below then
            // does not raise it again, so that case reports once.
            bool messageRaised = false;
            if (s.Error is RunOperationEventError)
            {
                // An error occurred while tracking operation events.
                switch ((RunOperationEventError)s.Error)
                {
                    // Only EventTrackingError raises the message early. Every other
                    // RunOperationEventError value, and any error of another type, goes to the
                    // common path below.
                    case RunOperationEventError.EventTrackingError:
                        // MessageOccurred is invoked as a delegate, so it runs the handlers
                        // attached to it, including TestView_MessageOccurred from LoadUIPage.
                        // RequestStatus keeps its default of false.
                        this.testView.MessageOccurred(o, new FuncArgs());
                        messageRaised = true;
                        break;
                    default:
                        break;
                }
            }

            // Add log file entry and terminate the test for all the errors
            this.testView.AddLogMessage(this.stringProvider.GetString(TestError.OperationAborted.ToString()) + Environment.NewLine, MessageType.TestEvent);
            // The order differs by case: for EventTrackingError the message came before the abort
            // line was logged, while for every other error the log line comes first and the
            // message follows.
            if (!messageRaised)
            {
                this.testView.MessageOccurred(o, new FuncArgs());
            }
        }

        /// <summary>
        /// Handles operation event tracking while running the DPF Force operation.
        /// </summary>
        /// <param name="o">Initates The Event</param>
        /// <param name="s">Exception Information </param>
        private void TestModel_RunStatusChanged(object o, RunOperationEventArgs s)
        {
            // error stays NoError unless a branch below sets it. NoError ends in the in-progress
            // message and PerformAction at the bottom.
            TestError error = TestError.NoError;

            // InvalidApplicationState (0xfffd, 65533) is checked before the success code, so that
            // result retries rather than being treated as a failure.
            if (s.ResultCode == TestConstants.InvalidApplicationState)
            {
                // This is a workaround for trouble codes set in the ECM.  According to Torlalor a BAS module
                // can move to the BUSY state when a trouble code is generated.  It should go back to the
                // NORMAL state as soon as the status is checked.  An illegal state transition occurs if the
                // operation attempts to run from the BUSY state though.  Therefore we just retry the operation
                // when this state is hit.
                error = TestError.NoError;
                // After the retry error is still NoError, so the method goes on to set the
                // in-progress message and call PerformAction below.
                this.testModel.RetryStartOperation();
            }
            else
            {
                // A zero result code means the operation itself succeeded. EventError then picks
                // which condition, if any, becomes the error.
                if (s.ResultCode == TestConstants.OperationSuccess)
                {
                    switch ((RunOperationEventError)s.EventError)
                    {
                        case RunOperationEventError.NoEvent:
                            // No operation events have been tracked.
                            break;

                        case RunOperationEventError.EngineNotRunning:
                            // An engine-not-running event counts only when the model's key state
                            // reads EngineRunning. With any other key state it is ignored and
                            // error stays NoError.
                            if (this.testModel.KeyState == KeyState.EngineRunning)
                            {
                                error = TestError.EngineNotRunning;
                            }

                            break;

                        case RunOperationEventError.VehicleNotMoving:
                            // The vehicle event is refined from the test manager's own code. Only
                            // VehicleNotMoving and VehicleMoving are mapped, and any other value
                            // leaves NoError.
                            switch ((TestError)this.testModel.BasTestManager.TestError)
                            {
                                case TestError.VehicleNotMoving:
                                    error = TestError.VehicleNotMoving;
                                    break;
                                case TestError.VehicleMoving:
                                    error = TestError.VehicleMoving;
                                    break;
                                default:
                                    break;
                            }

                            break;

                        case RunOperationEventError.ParkingBrakeNotSet:
                            error = TestError.ParkingBrakeNotSet;

                            break;

                        case RunOperationEventError.ParkingBrakeOrClutchNotSet:
                            error = TestError.ParkingBrakeOrClutchNotSet;

                            break;

                        case RunOperationEventError.NonNeutralTransmissionGear:
                            error = TestError.NonNeutralTransmissionGear;

                            break;

                        default:
                            break;
                    }
                }
                else
                {
                    // Any non-zero result code other than InvalidApplicationState becomes
                    // UnableToCompleteOperation, whatever EventError holds.
                    error = TestError.UnableToCompleteOperation;
                }
            }

            // Display an error or the next instructions.
            if (error != TestError.NoError)
            {
                // Pause/resume stays available in every BAS test state except NoTest.
                this.testView.UsePauseResume = !(this.testModel.BasTestState == TestState.NoTest);
                // The TestError value is narrowed to ushort for the model, so the enum values used
                // here must lie between 0 and 65535.
                this.testModel.TestError = (ushort)error;
                // The enum member name is the key for the localized text, so renaming a TestError
                // member needs a matching resource entry. The same holds for the key-state error
                // in TestModel_UpdateMonitorValue.
                this.testView.AddLogMessage(this.stringProvider.GetString(error.ToString()) + Environment.NewLine, MessageType.TestEvent);
                // RequestStatus is true on this path, while the key-state error in
                // TestModel_UpdateMonitorValue passes false.
                this.testView.MessageOccurred(o, new FuncArgs { RequestStatus = true });
            }
            else
            {
                this.testModel.Message = Message.TestInProgressApplicationStatus;
                this.testView.PerformAction(); // WI1032808 - Post Install Verification
            }
        }

        /// <summary>
        /// Handles collection of monitor data to determine if desired readings are met.
        /// </summary>
        /// <param name="o">Initates The Event</param>
        /// <param name="s">Monitor Updates Event Information </param>
        private void TestModel_UpdateMonitorValue(object o, MonitorUpdatedEventArgs s)
        {
            // Check initial data values to accept or cancel operation.
            if (this.testModel.BasTestState == TestState.TestNotStarted)
            {
                // In the TestNotStarted state the key state is checked on this update, and
                // monitoring is then stopped whatever the result.
                TestError operationStatus = TestError.NoError;

                // Check the Key State to complete operation.
                switch (this.testModel.KeyState)
                {
                    // EngineRunning and KeyOn are both accepted. Every other key state becomes
                    // IncorrectKeyState.
                    case KeyState.EngineRunning:
                    case KeyState.KeyOn:
                        break;
                    default:
                        operationStatus = TestError.IncorrectKeyState;

                        break;
                }

                // When the data conditions have been met the monitoring can stop.
                this.testModel.StopMonitoring();

                // Display an error or the next instructions.
                if (operationStatus != TestError.NoError)
                {
                    this.testView.UsePauseResume = false; // Cancel is not used on the error screen only exit is enough
                    this.testView.AddLogMessage(this.stringProvider.GetString(operationStatus.ToString()) + Environment.NewLine, MessageType.TestEvent);
                    this.testView.MessageOccurred(o, new FuncArgs { RequestStatus = false }); // WI 32783      
                }
                else
                {
                    // With an accepted key state the view moves on through PerformAction, the same
                    // call made after a successful run status.
                    this.testView.PerformAction();
                }
            }
            else
            {
                // Collect display values for power surge such as Pedal position, Engine percent torque, Engine speed, and both Parking brake switch values.
                IList<ParameterDisplayInfo> displayValues = this.testModel.BasTestManager.ParametersDisplayInfo;

                // The test manager may return null, and then the monitor keeps the values it
                // already shows.
                if (displayValues != null)
                {
                    // Update the monitor with the new data values.
                    this.testView.UpdateMonitor(displayValues);
                }
            }

            // This switch runs on every monitor update, and each pass replaces the Test_Failure
            // subscription, so OnTest_Failure runs once when it is raised. Only a
            // Failed status stops further subscriptions.
            switch (this.testModel.BasTestState)
            {
                // ActivateTestFails gets false in this state and in DPFForceExit, and true in
                // VerifyDPFStatus and every other state. That includes TestNotStarted, because
                // this switch also runs after the key-state block above.
                case TestState.CheckDPFCondition:
                    if (this.currentTestStatus != TestStatus.Failed)
                    {
                        this.testView.Test_Failure -= new EventHandler<System.EventArgs>(this.OnTest_Failure);
                        this.testView.Test_Failure += new EventHandler<System.EventArgs>(this.OnTest_Failure);
                        this.testView.ActivateTestFails(false);
                    }

                    break;

                // In VerifyDPFStatus nothing happens unless the model status is
                // AdditionalInformationNeeded. Then the yes/no control is prepared and OnDPFCheck
                // is re-attached with the same remove-then-add step, so one answer triggers one
                // PerformCheck.
                case TestState.VerifyDPFStatus:
                    if (this.testModel.TestStatus == TestStatus.AdditionalInformationNeeded)
                    {
                        this.testView.InitiliazeYesOrNoControl();
                        this.testView.OnDPFCheck -= new EventHandler<System.EventArgs>(this.TestView_ResumeTestAfterDPFCheck);
                        this.testView.OnDPFCheck += new EventHandler<System.EventArgs>(this.TestView_ResumeTestAfterDPFCheck);

                        // The DPF check handler is attached even after a failure. Only the failure
                        // wiring depends on currentTestStatus.
                        if (this.currentTestStatus != TestStatus.Failed)
                        {
                            this.testView.Test_Failure -= new EventHandler<System.EventArgs>(this.OnTest_Failure);
                            this.testView.Test_Failure += new EventHandler<System.EventArgs>(this.OnTest_Failure);
                            this.testView.ActivateTestFails(true);
                        }
                    }

                    break;

                case TestState.DPFForceExit:
                    if (this.currentTestStatus != TestStatus.Failed)
                    {
                        this.testView.Test_Failure -= new EventHandler<System.EventArgs>(this.OnTest_Failure);
                        this.testView.Test_Failure += new EventHandler<System.EventArgs>(this.OnTest_Failure);

                        this.testView.ActivateTestFails(false);
                    }

                    break;

                default:
                    if (this.currentTestStatus != TestStatus.Failed)
                    {
                        this.testView.Test_Failure -= new EventHandler<System.EventArgs>(this.OnTest_Failure);
                        this.testView.Test_Failure += new EventHandler<System.EventArgs>(this.OnTest_Failure);

                        this.testView.ActivateTestFails(true);
                    }

                    break;
            }
        }

        /// <summary>
        /// Called when the test fails
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="s">EventArgs</param>
        private void OnTest_Failure(object sender, System.EventArgs s)
        {
            // The model is stopped before the status is recorded. Once Failed, the monitor handler
            // stops re-attaching this handler, and LogSummaryReport skips the .csv copy because it
            // writes that file only for Passed.
            this.testModel.Stop();

            this.currentTestStatus = TestStatus.Failed;
        }

        /// <summary>
        /// Handles the message occurred event of the view
        /// </summary>
        /// <param name="o">object</param>
        /// <param name="s">function arguments</param>
        private void TestView_MessageOccurred(object o, FuncArgs s)
        {
        }

        /// <summary>
        /// Handles the warning message event of the view
        /// </summary>
        /// <param name="o">object</param>
        /// <param name="s">function arguments</param>
        private void TestView_LogWarningMessage(object o, FuncArgs s)
        {
        }

        /// <summary>
        /// Event raised when Start Button is clicked
        /// </summary>
        /// <param name="o">object</param>
        /// <param name="s">event args</param>
        private void TestView_StartTest(object o, System.EventArgs s)
        {
            // WI 32775-- Reset the Flags that indicate status analysis. Each start should lead to outcome detection mechanism
            this.isKeyOnEngineOffChecked = false;
            this.currentTestStatus = TestStatus.Not_Started;

            // Unlike the public StartTest, this view path resets both flags before calling Start.
            this.testModel.Start();
        }

        /// <summary>
        /// Stops the program
        /// </summary>
        /// <param name="o">Sender</param>
        /// <param name="s">Events Args</param>
        private void TestView_StopTest(object o, System.EventArgs s)
        {
            // Same sequence as StopTest and TestView_RenderSummaryReport: stop the model, then
            // write the automatic summary.
            this.testModel.Stop();
            LogSummaryReport();
        }

        /// <summary>
        /// This method is used to to update the pause screen with the
        /// correct information that pertains to the current point/state
        /// where the system was paused at.
        /// </summary>
        /// <param name="o">Object</param>
        /// <param name="s">Event Args</param>
        private void TestView_PauseTest(object o, System.EventArgs s)
        {
            // The flag is set to true before the model calls. Resume makes the same
            // PausingOrResuming and Pause calls with the flag set to false.
            this.testModel.IsPaused = true;
            this.testModel.PausingOrResuming();
            this.testModel.Pause();
            this.testModel.OnPause();

            // Only in ChangeShuntResistor and BasTestingComplete does the model get a second Pause
            // call after OnPause.
            if ((this.testModel.BasTestState == TestState.ChangeShuntResistor) || (this.testModel.BasTestState == TestState.BasTestingComplete))
            {
                this.testModel.Pause();
            }
        }

        /// <summary>
        /// Resumes the test
        /// </summary>
        /// <param name="o">Sender</param>
        /// <param name="s">Event Args</param>
        private void TestView_ResumeTest(object o, System.EventArgs s)
        {
            this.testModel.IsPaused = false;
            this.testModel.PausingOrResuming();
            this.testModel.Pause();
            this.testModel.OnResume();

            // WI 32775-- reset to ensure this outcome state logic is recheck post Pause
            this.isKeyOnEngineOffChecked = false;

            // A running model just has its monitor shown again. In the listed early states the
            // monitor is left as it is.
            if (this.testModel.IsRunning)
            {
                switch (this.testModel.BasTestState)
                {
                    case TestState.TestNotStarted:
                    case TestState.SecondSing:
                    case TestState.VIN:
                    case TestState.SetupHelp:
                    case TestState.UnlockDPF:
                        break;

                    default:
                        this.testView.Monitor.Visible = true;
                        break;
                }
            }
            else if (this.testModel.BasTestState != TestState.BasTestingComplete && this.testModel.BasTestState != TestState.ChangeShuntResistor)
            {
                // The model is not running and is in neither of the two end states, so it is
                // started again with IsPaused cleared first.
                this.testModel.IsPaused = false;
                this.testModel.Start();
            }
            else if (this.testModel.BasTestState == TestState.ChangeShuntResistor)
            {
                // In ChangeShuntResistor the warning is logged and the state is moved back to
                // SelectBASTypeAndBegin, so PerformCheck runs from that state. In
                // BasTestingComplete with the model stopped, none of the branches run.
                this.testView.AddLogMessage(this.stringProvider.GetString("ProgramPausedMessage") + Environment.NewLine + Environment.NewLine, MessageType.Warning);

                this.testModel.BasTestState = TestState.SelectBASTypeAndBegin;
                this.testModel.PerformCheck();
            }
        }

        /// <summary>
        /// Resumes the Sensor Test After Power Surge Check
        /// </summary>
        /// <param name="o">object</param>
        /// <param name="s">event arguments</param>
        private void TestView_ResumeTestAfterDPFCheck(object o, System.EventArgs s)
        {
            // Raised by the view's yes/no control in VerifyDPFStatus. The event arguments are not
            // read; only PerformCheck is called.
            this.testModel.PerformCheck();
        }

        /// <summary>
        /// Report Save Clicked
        /// </summary>
        /// <param name="o">object</param>
        /// <param name="s">event arguments</param>
        private void TestView_SaveClicked(object o, System.EventArgs s)
        {
            string fileText = TestConstants.FileText;

            string stidevHyphen = TestConstants.Hyphen;

            string testdateSpace = TestConstants.space;

            // The serial text comes from row 0 of the data source channel at index 6. GetData(0)
            // must return a non-null value, because ToString is called on it.
            Channel ch6 = this.testView.GetDataSource().Channels[6];

            string SNobj = ch6.GetData(0).ToString();

            string extensionText = TestConstants.FileExtension;

            uint uiOut;

            string testdate;

            // Numbers are zero-padded to at least four digits: "42" gives "0042" and "12345" stays
            // "12345". Text that is not an unsigned integer, such as "-5" or "", becomes "0000".
            if (uint.TryParse(SNobj, out uiOut))
            {
                SNobj = uiOut.ToString("D4");
            }
            else
            {
                SNobj = "0000";
            }

            DateTime today = DateTime.Today;

            // The date part uses the current culture's short date pattern, so its form depends on
            // the machine's locale; slashes become hyphens so the name holds no folders.
            testdate = today.GetDateTimeFormats('d')[0].Replace('/', '-');

            string filePath;

            // The name has the form ONSST-<Stidev>-<serial> (<date>).csv, for example
            // ONSST-ABC-0042 (<date>).csv. The view turns it into a full path.
            filePath = this.testView.SaveReportPath(fileText + stidevHyphen + this.testModel.StidevInformationValues.Stidev + stidevHyphen + SNobj + testdateSpace + "(" + testdate + ")" + extensionText);

            // When the view returns null or an empty path, nothing is written.
            if (!string.IsNullOrEmpty(filePath))
            {
                // The parts are built in the order record, verification, header, but passed as
                // header, verification, record. myHeader also writes testModel.ECMId and may call
                // the view's EquipmentId, so saving has those effects as well.
                StringBuilder myTestRecordBackUp = this.myTestRecord();

                StringBuilder myInstallVerificationBackUp = this.myInstallVerification();

                StringBuilder myHeaderBackUp = this.myHeader();

                this.testView.ReportOnSave(filePath, myHeaderBackUp, myInstallVerificationBackUp, myTestRecordBackUp);
            }
        }

        /// <summary>
        /// Log the data to PRINTER
        /// </summary>
        /// <param name="o">object</param>
        /// <param name="s">event arguments</param>
        private void TestView_PrintClicked(object o, System.EventArgs s)
        {
            // Print builds the same three parts as save and hands them to the same view call as
            // print preview.
            StringBuilder myTestRecord = this.myTestRecord();

            StringBuilder myInstallVerification = this.myInstallVerification();
            
            StringBuilder myHeader = this.myHeader();
            this.testView.PrintPreviewReport(myHeader, myInstallVerification, myTestRecord);
        }

        /// <summary>
        /// PRINT PREVIEW
        /// </summary>
        /// <param name="o">object</param>
        /// <param name="s">event arguments</param>
        private void TestView_PrintPreviewClicked(object o, System.EventArgs s)
        {
            StringBuilder myTestRecord = this.myTestRecord();

            StringBuilder myInstallVerification = this.myInstallVerification();
            
            StringBuilder myHeader = this.myHeader();

            this.testView.PrintPreviewReport(myHeader, myInstallVerification, myTestRecord);
        }

        /// <summary>
        /// RenderSummaryReport on Save button clicked
        /// </summary>
        /// <param name="o">Object</param>
        /// <param name="s">Event Args</param>
        private void TestView_RenderSummaryReport(object o, System.EventArgs s)
        {
            // Stops the model and writes the automatic summary, as the Stop paths do.
            this.testModel.Stop();
            LogSummaryReport();
        }

        /// <summary>
        /// Write the Summary Report for save operation
        /// </summary>
        /// <returns>returns file content</returns>
        private string WriteSummaryReport()
        {
            // Picks one of four layouts. Each begins with the equipment ID, footer and pre-test
            // comments; they differ in which of the verification block, test record, status and
            // test condition follow.
            StringBuilder report = new StringBuilder();

            // With the key-on flag set, only the pre-test status and a no-record note follow, and
            // the verification and record blocks are left out.
            if (this.isKeyOnEngineOffChecked)
            {
                report.AppendLine(this.testModel.EquipmentID + Environment.NewLine);
                report.AppendLine(this.testView.GetDataSource().Footer + Environment.NewLine);

                report.AppendLine(Environment.NewLine + "               " + this.testView.GetDataSource().PreTestComments + Environment.NewLine);
                report.AppendLine(Environment.NewLine + Environment.NewLine + Environment.NewLine + "               " + this.testView.GetDataSource().PreTestStatus + Environment.NewLine);
                report.AppendLine(Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine + "               " + "NO TEST RECORD AVAILIABLE" + Environment.NewLine);
            }
            else
            {
                // A failed run gets the verification block, status and test condition, but no test
                // record.
                if (this.currentTestStatus == TestStatus.Failed)
                {
                    report.AppendLine(this.testModel.EquipmentID + Environment.NewLine);
                    report.AppendLine(this.testView.GetDataSource().Footer + Environment.NewLine);
                    report.AppendLine(Environment.NewLine + "               " + this.testView.GetDataSource().PreTestComments + Environment.NewLine);

                    StringBuilder myInstallVerification = this.myInstallVerification();

                    report.AppendLine(Environment.NewLine + Environment.NewLine + Environment.NewLine + myInstallVerification + Environment.NewLine);
                    report.AppendLine(Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine + "               " + this.testView.GetDataSource().PreTestStatus + Environment.NewLine);
                    report.AppendLine(Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine + this.testView.GetDataSource().TestCondition + Environment.NewLine);
                }
                else
                {
                    // With no post-test comments the full layout is written: verification, test
                    // record, status and condition.
                    if (this.testView.GetDataSource().PostTestComments == null)
                    {
                        report.AppendLine(this.testModel.EquipmentID + Environment.NewLine);
                        report.AppendLine(this.testView.GetDataSource().Footer + Environment.NewLine);
                        report.AppendLine(Environment.NewLine + "               " + this.testView.GetDataSource().PreTestComments + Environment.NewLine);

                        StringBuilder myInstallVerification = this.myInstallVerification();
                        report.AppendLine(Environment.NewLine + Environment.NewLine + Environment.NewLine + myInstallVerification + Environment.NewLine);

                        StringBuilder myTestRecord = this.myTestRecord();
                        report.AppendLine(Environment.NewLine + myTestRecord + Environment.NewLine);
                        report.AppendLine(Environment.NewLine + "               " + this.testView.GetDataSource().PreTestStatus + Environment.NewLine);
                        report.AppendLine(Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine + this.testView.GetDataSource().TestCondition + Environment.NewLine);
                    }
                    else
                    {
                        report.AppendLine(this.testModel.EquipmentID + Environment.NewLine);
                        report.AppendLine(this.testView.GetDataSource().Footer + Environment.NewLine);
                        report.AppendLine(Environment.NewLine + "               " + this.testView.GetDataSource().PreTestComments + Environment.NewLine);

                        // PreTestStatus must hold at least one character, since Substring(0, 1)
                        // throws on an empty string. Only an uppercase "P" as its first letter
                        // takes the full layout, so "Pass" does and "pass" or "Fail" does not.
                        string PreTestStatus1st = this.testView.GetDataSource().PreTestStatus.Substring(0, 1);

                        if (PreTestStatus1st == "P")
                        {
                            StringBuilder myInstallVerification = this.myInstallVerification();

                            report.AppendLine(Environment.NewLine + Environment.NewLine + Environment.NewLine + myInstallVerification + Environment.NewLine);

                            StringBuilder myTestRecord = this.myTestRecord();
                            report.AppendLine(Environment.NewLine + myTestRecord + Environment.NewLine);
                            report.AppendLine(Environment.NewLine + "               " + this.testView.GetDataSource().PreTestStatus + Environment.NewLine);
                            report.AppendLine(Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine + this.testView.GetDataSource().TestCondition + Environment.NewLine);
                        }
                        else
                        {
                            // Any other first letter gets the verification block and status only.
                            StringBuilder myInstallVerification = this.myInstallVerification();

                            report.AppendLine(Environment.NewLine + Environment.NewLine + Environment.NewLine + myInstallVerification + Environment.NewLine);
                            report.AppendLine(Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine + "               " + this.testView.GetDataSource().PreTestStatus + Environment.NewLine);
                        }
                    }
                }
            }

            return report.ToString();
        }

        /// <summary>
        /// Writes the Log information when Stop button clicked,Results in automatic creation and saving of
        /// the file to the specified location
        /// </summary>
        private void LogSummaryReport()
        {
            // Builds the same file name as TestView_SaveClicked, but writes into a fixed folder
            // instead of asking the view for a path.
            string reportName;

            string fileText = TestConstants.FileText;

            string stidevHyphen = TestConstants.Hyphen;

            string extensionText = TestConstants.FileExtension;

            string testdateSpace = TestConstants.space;

            Channel ch6 = this.testView.GetDataSource().Channels[6];

            string SNobj = ch6.GetData(0).ToString();

            uint uiOut;

            string testdate;

            if (uint.TryParse(SNobj, out uiOut))
            {
                SNobj = uiOut.ToString("D4");
            }
            else
            {
                SNobj = "0000";
            }

            DateTime today = DateTime.Today;

            testdate = today.GetDateTimeFormats('d')[0].Replace('/', '-');

            reportName = fileText + stidevHyphen + this.testModel.StidevInformationValues.Stidev + stidevHyphen + SNobj + testdateSpace + "(" + testdate + ")" + extensionText;

            string destinationPath;

            // TargetPath is relative, so Directory.Exists and CreateDirectory resolve it against
            // the process's current working directory. CreateDirectory also creates any missing
            // parent folders, and both branches build the same path.
            if (Directory.Exists(TestConstants.TargetPath))
            {
                destinationPath = TestConstants.TargetPath + "\\" + reportName;
            }
            else
            {
                Directory.CreateDirectory(TestConstants.TargetPath);
                destinationPath = TestConstants.TargetPath + "\\" + reportName;
            }

            // The layout text comes first and the engine hours line is appended after it, so that
            // line ends both saved files.
            StringBuilder myReport = new StringBuilder(this.WriteSummaryReport());
            
            myReport.AppendLine("           Engine hours: " + this.testModel.StidevInformationValues.Hours.ToString());
            
            // The .csv file is written only when the status is Passed. The .txt copy below is
            // written in every case.
            if (this.currentTestStatus == TestStatus.Passed)
            {
                this.testView.SaveAutoReport(destinationPath, myReport);
            }            
            
            // Replace swaps every ".csv" in the path, so the same name is saved with a .txt
            // extension, for example ONSST-ABC-0042 (<date>).txt.
            string summaryReportBackup = destinationPath.Replace(".csv", ".txt");
            this.testView.SaveAutoReport(summaryReportBackup, myReport);
        }

        /// <summary>
        /// Gets the Directory Name
        /// </summary>
        /// <returns>DirectoryName</returns>
        private static string GetAssemblyDirectory()
        {
            // EscapedCodeBase is an escaped URI, so the path is unescaped, for example %20 back to
            // a space, before its directory part is taken.
            UriBuilder uri = new UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().EscapedCodeBase);

            string path = Uri.UnescapeDataString(uri.Path);

            return Path.GetDirectoryName(path);
        }

        /// <summary>
        /// To convert Hours from String to INT32
        /// </summary>
        /// <param name="fromHours">String input</param>
        /// <returns>Integer output</returns>
        private int HoursStringToInt(string fromHours)
        {
            return 1;
        }

        /// <summary>
        /// To export data to csv file in selected location
        /// </summary>
        /// <returns>Summary report</returns>
        private StringBuilder myTestRecord()
        {
            // Reads grid rows 68 to 112: rows 68 to 71 become label lines, and rows 72 to 112 (41
            // rows) become a three-column table. Every cell read must be non-null, because
            // ToString is called on it.
            StringBuilder tr = new StringBuilder();

            tr.AppendLine("               " + "TEST RECORD");

            string[,] data = new string[41, 3];

            uint countrr = 0;

            // The data row index is rr - 72, so grid row 72 lands in data[0] and row 112 in
            // data[40]. countrr runs through the same values.
            for (int rr = 72; rr < 113; rr++)
            {
                for (int cc = 1; cc <= 3; cc++)
                {
                    data[(int)countrr, cc - 1] = this.testView.GetDataSource().GetData(rr, cc).ToString();
                }

                countrr++;
            }

            // Only column 0 is appended later, and it is written in the first inner pass from the
            // three cells as read, so the later passes don't change the output. For example "Oil
            // temp", "40", "C" becomes "Oil temp" padded to 40 characters, two spaces, "40" padded
            // to 20, two spaces and "C" padded to 15.
            for (int rr = 72; rr < 113; rr++)
            {
                for (int cc = 1; cc <= 3; cc++)
                {
                    data[rr - 72, cc - 1] = string.Format("{0,-40}  {1,-20}  {2,-15}", data[rr - 72, 0], data[rr - 72, 1], data[rr - 72, 2]);
                }
            }

            // Column 2 of rows 68 to 71 decides the form: "NA" prints only the column 0 label, and
            // any other value prints label = value, such as "Sensor = 3".
            for (int r = 68; r < 72; r++)
            {
                for (int cc = 2; cc <= 2; cc++)
                {
                    tr.AppendLine((this.testView.GetDataSource().GetData(r, cc).ToString() == "NA" ? this.testView.GetDataSource().GetData(r, 0).ToString() : this.testView.GetDataSource().GetData(r, 0).ToString() + " " + "=" + " " + this.testView.GetDataSource().GetData(r, cc).ToString()));
                }
            }

            // The heading uses the same widths as the table rows, so the columns line up.
            tr.AppendLine(string.Format("{0,-40}  {1,-20}  {2,-15}", "Parameters", "Threshold", "Rpt Unit"));

            // AppendLine(Environment.NewLine) adds two line breaks, which leaves a blank line
            // before the table.
            tr.AppendLine(Environment.NewLine);

            for (int i = 0; i < 41; i++)
            {
                tr.AppendLine(data[i, 0]);
            }

            return tr;
        }

        /// <summary>
        /// To export data to csv file in selected location
        /// </summary>
        /// <returns>Summary report</returns>
        private StringBuilder myInstallVerification()
        {
            // Reads grid rows 0 to 67 twice. First column 0 of each row becomes its own line
            // padded to 110 characters; then columns 1 to 6 form a fixed-width table.
            StringBuilder iv = new StringBuilder();

            iv.AppendLine("               " + "INSTALLATION VERIFICATION");

            for (int r = 0; r < 68; r++)
            {
                for (int cc = 0; cc <= 0; cc++)
                {
                    iv.AppendLine(string.Format("{0,-110}", this.testView.GetDataSource().GetData(r, cc).ToString()));
                }
            }

            // Row 0 pads all six columns to 22 characters, while rows 1 to 67 use widths 22, 5,
            // 13, 15, 13 and 10. Row 0 ends with no line break, so the next AppendLine ends it and
            // adds a blank line.
            for (int r = 0; r < 1; r++)
            {
                for (int cc = 1; cc <= 6; cc++)
                {
                    iv.Append(string.Format("{0,-22}", this.testView.GetDataSource().GetData(r, cc).ToString()));
                }
            }

            iv.AppendLine(Environment.NewLine);

            // Row 1 is written on its own but with the same widths as the loop below, so it lines
            // up with rows 2 to 67.
            iv.Append(string.Format("{0,-22}", this.testView.GetDataSource().GetData(1, 1).ToString()));

            iv.Append(string.Format("{0,-5}", this.testView.GetDataSource().GetData(1, 2).ToString()));

            iv.Append(string.Format("{0,-13}", this.testView.GetDataSource().GetData(1, 3).ToString()));

            iv.Append(string.Format("{0,-15}", this.testView.GetDataSource().GetData(1, 4).ToString()));

            iv.Append(string.Format("{0,-13}", this.testView.GetDataSource().GetData(1, 5).ToString()));

            iv.AppendLine(string.Format("{0,-10}", this.testView.GetDataSource().GetData(1, 6).ToString()));

            for (int r = 2; r < 68; r++)
            {
                iv.Append(string.Format("{0,-22}", this.testView.GetDataSource().GetData(r, 1).ToString()));

                iv.Append(string.Format("{0,-5}", this.testView.GetDataSource().GetData(r, 2).ToString()));

                iv.Append(string.Format("{0,-13}", this.testView.GetDataSource().GetData(r, 3).ToString()));

                iv.Append(string.Format("{0,-15}", this.testView.GetDataSource().GetData(r, 4).ToString()));

                iv.Append(string.Format("{0,-13}", this.testView.GetDataSource().GetData(r, 5).ToString()));

                iv.AppendLine(string.Format("{0,-10}", this.testView.GetDataSource().GetData(r, 6).ToString()));
            }

            return iv;
        }

        /// <summary>
        /// To export data to csv file in selected location
        /// </summary>
        /// <returns>Header data</returns>
        private StringBuilder myHeader()
        {
            // Writes the grid's first 13 rows as four 30-character columns, then a TEST HEADER
            // section built from chosen cells. It also sets testModel.ECMId and may call the
            // view's EquipmentId.
            StringBuilder hd = new StringBuilder();

            int serialno = this.testModel.StidevInformationValues.SLNumber;

            int runtimemin;
            if (this.testModel.StidevInformationValues.Hours != null)
            {
                // Hours become whole minutes by truncation: 12.5 hours gives 750, and 1.999 hours
                // gives 119 because 119.94 is cut, not rounded.
                runtimemin = (int)(this.testModel.StidevInformationValues.Hours * 60);
            }
            else
            {
                runtimemin = 0;
            }

            string testdate;

            hd.AppendLine("               " + "After Treatment System Out NOx Sensor Test Record");

            for (int rr = 0; rr < 13; rr++)
            {
                for (int cc = 0; cc < 4; cc++)
                {
                    hd.Append(string.Format("{0,-30}", this.testView.GetDataSource().GetData(rr, cc).ToString()));
                }

                // AppendLine(Environment.NewLine) ends the row and adds a blank line after it.
                hd.AppendLine(Environment.NewLine);
            }

            // Only the cells assigned below hold text; the rest stay null. String concatenation
            // turns null into empty text, so those parts of the header lines add only their
            // spacing.
            string[,] data = new string[13, 4];
            // Rows 9 and 10 join columns 2 and 3 with no separator, and row 12 joins columns 1 and
            // 2 with a space.
            data[9, 2] = this.testView.GetDataSource().GetData(9, 2).ToString() + this.testView.GetDataSource().GetData(9, 3).ToString();
            data[10, 2] = this.testView.GetDataSource().GetData(10, 2).ToString() + this.testView.GetDataSource().GetData(10, 3).ToString();
            data[12, 1] = this.testView.GetDataSource().GetData(12, 1).ToString() + " " + this.testView.GetDataSource().GetData(12, 2).ToString();

            data[0, 2] = "Run Time   :" + runtimemin.ToString() + "  Min";

            // D4 yields "0000" only for a serial number of zero, which is labelled Test. Otherwise
            // row 1, column 2 of the grid is compared with the padded serial, so serial 42 must
            // appear there as "0042" to be shown.
            if (serialno.ToString("D4") == "0000")
            {
                data[1, 2] = "Equipment ID : Test";
            }
            else
            {
                if ((this.testView.GetDataSource().GetData(1, 2).ToString()) != serialno.ToString("D4"))
                {
                    data[1, 2] = "Equipment ID :" + "Build";
                    // On a mismatch the label reads Build and the view's EquipmentId is called.
                    this.testView.EquipmentId();
                }
                else
                {
                    data[1, 2] = "Equipment ID :" + this.testView.GetDataSource().GetData(1, 2).ToString();
                }
            }

            data[2, 2] = "Stidev      : " + this.testView.GetDataSource().GetData(2, 2).ToString();
            // The kW cell must parse as an integer, or int.Parse throws.
            data[3, 2] = "KW Rating   :" + ByteToString(this.testView.GetDataSource().GetData(3, 2)) + " " + "(" + KwpowerString(this.testView.GetDataSource().GetData(3, 2)) + ")" + Environment.NewLine;
            data[7, 2] = "Tester      : " + this.testView.GetDataSource().GetData(7, 2).ToString();

            DateTime date = DateTime.Today;
            // Unlike the file names, this date keeps its culture's separators, such as slashes.
            testdate = date.GetDateTimeFormats('d')[0].ToString();

            data[8, 2] = "Test Date   : " + testdate;

            // Each header build copies the grid's row 12, column 2 into the model's ECMId.
            this.testModel.ECMId = this.testView.GetDataSource().GetData(12, 2).ToString();

            hd.AppendLine("TEST HEADER");
            hd.AppendLine(Environment.NewLine);

            // Lines are written in a fixed order that mixes rows; for example the tester line from
            // row 7 comes before the equipment ID from row 1.
            hd.AppendLine(data[6, 0] + Environment.NewLine);
            hd.AppendLine(data[7, 0] + "              " + data[7, 2]);
            hd.AppendLine(data[1, 0] + "                   " + data[1, 2]);
            hd.AppendLine(data[8, 0] + "              " + data[8, 2]);
            hd.AppendLine(data[2, 0] + "; Serial No." + "     " + data[2, 2]);
            hd.AppendLine(data[0, 2] + "  " + data[9, 2]);
            hd.AppendLine(data[5, 0] + "                 " + data[5, 2]);
            hd.AppendLine(data[10, 2] + "  " + data[10, 1]);
            hd.AppendLine(data[3, 0] + ";" + data[3, 1] + data[3, 2] + ";" + data[4, 0] + "   " + data[4, 2] + "    " + data[4, 1]);
            hd.AppendLine(data[11, 2] + "     " + data[11, 3]);
            hd.AppendLine(data[12, 0] + ";  " + data[12, 1] + "                   " + data[12, 3] + Environment.NewLine);

            return hd;
        }

        /// <summary>
        /// Method to convert byte to string
        /// </summary>
        /// <param name="obj">Input object</param>
        /// <returns>Returns string</returns>
        private string ByteToString(object obj)
        {
            // int.Parse throws on text that is empty or not numeric.
            return int.Parse(obj.ToString()).ToString();
        }

        /// <summary>
        /// method to convert kw power to string
        /// </summary>
        /// <param name="kwobj">Input object</param>
        /// <returns>return string KW</returns>
        private string KwpowerString(object kwobj)
        {
            // Parses the cell as an integer, multiplies it by 1.34102 and formats the result with
            // "F", which uses the culture's default number of decimals. With two decimals, 100
            // gives 134.102, shown as "134.10".
            return (int.Parse(kwobj.ToString()) * 1.34102).ToString("F");
        }
    }
}
