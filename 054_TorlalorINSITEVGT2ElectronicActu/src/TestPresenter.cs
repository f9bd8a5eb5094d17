using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.MessageLogger;
using System;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
// The message logger has a MessageBox of its own: the prompt is the Windows Forms one.
using MessageBox = System.Windows.Forms.MessageBox;

namespace Torlalor.INSITE.VGT2ElectronicActuatorInstallAndCalibration
{
    /// <summary>
    /// TestPresenter is responsible for handling the event on TestModel and TestView level. 
    /// </summary>
    public partial class TestPresenter : ITestPresenter
    {
        /// <summary>
        /// ITestView instance
        /// </summary>
        private ITestView testView;

        /// <summary>
        /// ITestModel instance
        /// </summary>
        private ITestModel testModel;

        /// <summary>
        /// Localization
        /// </summary>
        private ILocalizedStringProvider localization;

        /// <summary>
        /// Kernel reference
        /// </summary>
        private object kernel;

        /// <summary>
        /// The event publisher.
        /// </summary>
        private IEventPublisher eventPublisher;

        /// <summary>
        /// The error display.
        /// </summary>
        private IErrorDisplay errorDisplay;

        /// <summary>
        /// VGT Electronic Actuator Install And Initialization Mode
        /// </summary>
        private SupportedTestMode supportedModes;

        /// <summary>
        /// Determine whether the monitor is not already set or not.
        /// </summary>
        private Boolean isMonitorSet = false;

        /// <summary>
        /// The test status values.
        /// </summary>
        private TestStatus testStatus = TestStatus.Default;

        /// <summary>
        /// The VGT Electronic Actuator Install And Initialization Instructions.
        /// </summary>
        private TestMode testMode = TestMode.Default;

        /// <summary>
        /// Monitor event handler
        /// </summary>
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private event Action<bool> MonitorCompleteEvent = delegate { };

        /// <summary>
        /// Initializes a new instance of the <see cref="TestPresenter"/> class.
        /// </summary>
        public TestPresenter()
            : this(new TestView())
        {
        }

        /// <summary>
        /// Setting the value for test view and subscribing to its events.
        /// </summary>
        /// <param name="testView">ITestView value</param>
        public TestPresenter(ITestView testView)
        {
            // Only the view is stored here. The model comes later through SetModel, and the event
            // publisher and error display come through Init.
            this.testView = testView;
        }

        /// <summary>
        /// Gets a value indicating whether to support batching.
        /// </summary>
        private bool CanSupportBatching()
        {
            // Batching is always reported as supported.
            return true;
        }

        #region ITestPresenter Members

        /// <summary>
        /// Set test Model method 
        /// </summary>
        /// <param name="testModel">ITestModel test model</param>
        public void SetModel(ITestModel testModel)
        {
            // CheckPreCondition, StartTest, StopTest and Unload all call into this model, so it
            // must be set before any of them run.
            this.testModel = testModel;
        }

        /// <summary>
        /// Loads the UI page 
        /// </summary>
        public void LoadUIPage()
        {
            // Method to display UI pages and widgets.
            SetStartButtonState(false);
        }

        /// <summary>
        /// To initialize the component before starting the test.
        /// </summary>
        /// <param name="regKeyPath">regKeyPath</param>
        /// <param name="errorDisplayValue">errorDisplayValue</param>
        /// <param name="kernel">INSITE kernel object</param>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            // The publisher and error display are resolved before InitializationComplete is
            // raised, so listeners and later calls such as StopTest can use them.
            eventPublisher = ProvideEventPublisher(kernel);
            errorDisplay = ProvideErrorDisplay(errorDisplayValue);
            OnInitializationCompleteEvent(new InitializationCompleteEventArgs(null));
        }

        /// <summary>
        /// Pre condition to check supported test modes.
        /// </summary>
        public void CheckPreCondition()
        {
            // Check for the TestView UI connected event.
            if (this.testView != null)
            {
                //Check whether the device is connected.
                if (this.testModel.CheckDeviceConnection())
                {
                    // Load UI page.
                    this.LoadUIPage();
                    //Reset flag
                    Paused_VGT2IAC = false;
                }
            }
            // This is raised whether or not the device is connected, so it does not mean the
            // precondition passed.
            OnPreConditionCompleteEvent(new PreConditionCompleteEventArgs(null));
        }

        /// <summary>
        /// Start Test 
        /// </summary>
        public void StartTest()
        {
            // Clear details from UI.
            this.testView.ClearResults();

            // Verifies the state of test instance.
            if (this.testModel == null && this.testView == null && this.testModel.TestStatusValue == TestStatus.Pause)
            {
                return;
            }

            // The page is reloaded and its controls enabled only when the previous monitor run did
            // not fail.
            if (!this.testModel.IsMonitorFailed)
            {
                // Initialize and clear table.
                LoadUIPage();
                this.EnableUIPageControls();
            }
            //Reset flag
            Paused_VGT2IAC = false;
            // IsMonitorFailed is read again after StartMonitor. If this start fails, the option
            // controls and the Start button are left untouched.
            this.testModel.StartMonitor();
            if (!this.testModel.IsMonitorFailed)
            {
                // Whichever mode is selected, all three option controls are disabled while the
                // step runs. StopTest enables them again.
                if (GetInstallValue() == KnownParameters.Installmode)
                {
                    this.testView.SetInstallOptionState(false);
                    this.testView.SetCalibrateOptionState(false);
                    this.testView.SetRetryOptionState(false);
                }
                else if (GetCalibrateValue() == KnownParameters.Calibratemode)
                {
                    this.testView.SetInstallOptionState(false);
                    this.testView.SetCalibrateOptionState(false);
                    this.testView.SetRetryOptionState(false);
                }
                if (GetRetryValue() == KnownParameters.Retry)
                {
                    // controls enable/disable settings when Retry is enabled
                    this.testView.SetInstallOptionState(false);
                    this.testView.SetCalibrateOptionState(false);
                    this.testView.SetRetryOptionState(false);
                }
                // The Start button is disabled only when the monitor started. OnStopMonitor,
                // OnUnloadTest, completion, errors and a cancelled prompt enable it again.
                this.SetStartButtonState(false);
            }
        }

        #region IModularWidget Members

        /// <summary>
        /// Stop Monitor saving the Values 
        /// </summary>
        public void StopTest()
        {
            // A step that already completed or aborted is not stopped again and is not reported as
            // aborted by the user.
            if (this.testModel.TestStatusValue != TestStatus.Completed && this.testModel.TestStatusValue != TestStatus.Aborted)
            {
                //Stop monitoring.
                this.testModel.StopMonitor();
                eventPublisher.Publish(this, CommonEvents.TestAbortedByUserEvent);
            }

            // The options are re-enabled on every stop, even when no monitoring was running.
            this.testView.SetInstallOptionState(true);
            this.testView.SetRetryOptionState(true);
            this.testView.SetCalibrateOptionState(true);
            // A failure while saving the logs is shown to the technician instead of being thrown.
            try
            {
                // saving Log to text file
                string logFilePath = testModel.GetLogFilePath();
                // The log path serves both as a directory and as the file name prefix, so it must
                // end with a separator. For example, the name becomes logFilePath + SerialNumber +
                // "-" + timestamp + "-VGT2IAC.csv".
                if (!Directory.Exists(logFilePath))
                    Directory.CreateDirectory(logFilePath);

                StringBuilder logFileName;
                logFileName = new StringBuilder();
                logFileName.Append(logFilePath);
                logFileName.Append(KnownParameters.SerialNumber);
                logFileName.Append(TestConstants.Hyphen);
                logFileName.Append(DateTime.Now.ToString(KnownParameters.FileNameDateTimeFormat));
                logFileName.Append(TestConstants.Hyphen);
                logFileName.Append(TestConstants.FileText);
                logFileName.Append(TestConstants.FileExtension);

                // If a file with this name already exists, for example after a second stop within
                // the same timestamp, nothing is written.
                if (!File.Exists(logFileName.ToString()))
                {
                    // The created file was held open while the model wrote it, so the write was
                    // refused: it is closed first.
                    File.Create(logFileName.ToString()).Dispose();
                    testModel.WriteLogFile(logFileName.ToString());
                }

                // saving Log to XML file
                string xmlFilePath = testModel.GetXMLFilePath();
                if (!Directory.Exists(xmlFilePath))
                    Directory.CreateDirectory(xmlFilePath);
                // The XML file name is fixed, so only the first stop writes it. Later stops leave
                // the existing file unchanged.
                xmlFilePath = Path.Combine(xmlFilePath, KnownParameters.IACFileName);
                if (!File.Exists(xmlFilePath))
                    testModel.WriteToXMLFile(xmlFilePath);
            }
            catch (Exception ex)
            {
                // The HResult is passed to the view together with the message.
                this.testView.DisplayMessage(ex.Message, ex.HResult);
            }
        }

        /// <summary>
        /// Unload
        /// </summary>
        public void Unload()
        {
            // Both model resources are released before UnloadComplete is raised.
            this.testModel.UnloadCSSHelper();
            this.testModel.UnloadParameters();
            OnUnloadCompleteEvent(new UnloadCompleteEventArgs(null));
        }

        #endregion

        /// <summary>
        /// Error occurred event handler method
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event argument.</param>
        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            // Any ErrorType other than Critical or Warning leaves errorType at its
            // default-constructed value.
            TestError errorType = new TestError();
            // Every error clears IsLoadTest, including warnings.
            IsLoadTest = false;
            switch (e.ErrorType)
            {
                case ErrorType.Critical:
                    errorType = TestError.Critical;
                    break;

                case ErrorType.Warning:
                    errorType = TestError.Warning;
                    break;
            }
            // The error display receives both the incoming error type and the mapped TestError as
            // integers.
            this.errorDisplay.DisplayError(KnownParameters.VGTcssHelperComponent, (int)e.ErrorType, (int)errorType, e.Description);
            // While paused, the step is not marked complete and the buttons keep their state.
            if (testStatus != TestStatus.Pause)
            {
                // An error also marks the view as Completed, which re-enables Start and disables
                // Stop.
                ChangeTestStatus();
                this.SetStartButtonState(true);
                UpdateStopButton(false);
            }
        }

        /// <summary>
        /// Runs operation event handler method.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="args">the event argument.</param>
        private void OnRunOperationHandler(object sender, RunOperationEventArgs args)
        {
            // Only Success counts as success. Every other error value publishes TestBlockError.
            bool isOperationSucceeded = args.Error == RunOperationEventError.Success;
            eventPublisher.Publish(
                this,
                isOperationSucceeded ? CommonEvents.TestOperationComplete : CommonEvents.TestBlockError,
                1);
            OnTestOperationEventPublisher(isOperationSucceeded);
        }

        /// <summary>
        /// Test operation event publisher method
        /// </summary>
        private void OnTestOperationEventPublisher()
        {
            // The prompt defaults to the install text. Retry takes precedence over Calibrate when
            // picking the message.
            string strMsg = KnownParameters.InstallModeEntryMsg;
            if (GetRetryValue() == KnownParameters.Retry)
            {
                strMsg = KnownParameters.ConfigureModeEntryMsg;
            }
            else if (GetCalibrateValue() == KnownParameters.Calibratemode)
            {
                strMsg = KnownParameters.CalibrateModeEntryMsg;
            }
            if (TestStatusValue != TestStatus.Pause)
            {
                // Cancel is the default button, so pressing Enter without choosing aborts the
                // step.
                if (MessageBox.Show(strMsg, KnownParameters.InitializationInstruction, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                {
                    // Retry is checked before Install, and Install before Calibrate. If none
                    // matches, OK does nothing.
                    if (GetRetryValue() == KnownParameters.Retry)
                    {
                        this.testModel.ConfigurationStatus();
                    }
                    else if (GetInstallValue() == KnownParameters.Installmode)
                    {
                        this.testModel.InstallStatus();
                    }
                    else if (GetCalibrateValue() == KnownParameters.Calibratemode)
                    {
                        this.testModel.CalibrateStatus();
                    }
                }
                else
                {
                    // Cancelling aborts the request, re-enables Start, disables Stop and the page
                    // controls, and marks the view as Completed.
                    this.testModel.RequestTestAbort();
                    this.SetStartButtonState(true);
                    UpdateStopButton(false);
                    this.DisableUIPageControls();
                    ChangeTestStatus();
                }
            }
            else
            {
                // When paused, no prompt is shown. The pause flag is cleared and configuration
                // runs whatever mode is selected.
                this.testModel.PauseForCompletion = false;
                this.testModel.ConfigurationStatus();
            }
        }

        /// <summary>
        /// Update page's data values
        /// </summary>
        private void UpdateData()
        {
            // The serial number the logs are named by, and the status the ECM reports.
            KnownParameters.SerialNumber = this.testModel.GetDisplayValue(TestTokens.EngineSerialNumber);
            this.testView.UpdateStatusArea(this.StatusText(this.testModel.TestStatus));
        }

        /// <summary>
        /// Monitor updated event handler method.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event argument.</param>
        private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            this.UpdateData();
            // Tables are filled and controls enabled only on the first update. Later updates only
            // call UpdateData.
            if (e.UpdateCount == 1)
            {
                this.UpdateTables(e.Results);
                if (e.Monitoring)
                {
                    this.EnableUIPageControls();
                }
            }
        }

        /// <summary>
        /// Loads the test.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event argument.</param>
        private void OnLoadTest(object sender, EventArgs e)
        {
            this.LoadUIPage();
            eventPublisher.Publish(this, CommonEvents.TestStartEvent);
        }

        /// <summary>
        /// Starts the monitor method.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event argument.</param>
        private void OnStartMonitor(object sender, EventArgs e)
        {
            // Rows 1 to 8 of column 1 are seeded: row 1 gets One and the rest get Zero. Nothing is
            // seeded if the table does not exist.
            if (null != IACUserTable)
            {
                AddResult(1, 1, KnownParameters.One);
                AddResult(2, 1, KnownParameters.Zero);
                AddResult(3, 1, KnownParameters.Zero);
                AddResult(4, 1, KnownParameters.Zero);
                AddResult(5, 1, KnownParameters.Zero);
                AddResult(6, 1, KnownParameters.Zero);
                AddResult(7, 1, KnownParameters.Zero);
                AddResult(8, 1, KnownParameters.Zero);
            }
        }

        /// <summary>
        /// Stops the monitor method.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event argument.</param>
        private void OnStopMonitor(object sender, EventArgs e)
        {
            this.SetStartButtonState(true);
        }

        /// <summary>
        /// Unloads the test.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event argument.</param>
        private void OnUnloadTest(object sender, EventArgs e)
        {
            this.SetStartButtonState(true);
        }

        /// <summary>
        /// Set model method 
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event argument.</param>
        private void OnSetModel(object sender, SetModelArgs e)
        {
            this.SetModel(this.testModel);
        }

        /// <summary>
        /// Initialize component method
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event argument.</param>
        private void OnInitialize(object sender, InitArgs e)
        {
            this.Init(this.testModel.RegKeyPath, this.errorDisplay, this.kernel);
        }

        /// <summary>
        /// Set start button state method to set the state.
        /// </summary>
        /// <param name="state">bool value</param>
        public void SetStartButtonState(bool state)
        {
            this.testView.SetStartButtonState(state);
        }

        /// <summary>
        /// Change test status value for test view's UI controller.
        /// </summary>
        private void ChangeTestStatus()
        {
            // The view is always set to Completed, whether the step finished, failed or was
            // cancelled.
            this.testView.ChangeTestStatus(TestStatus.Completed);
        }

        /// <summary>
        /// Analyze data before enrollment
        /// Check all the parameters if theyre in between the given range.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event argument.</param>
        private void TestModel_TestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            // Enum.ToObject does not check the value, so a number with no named TestState still
            // passes through.
            var testState = (TestState)Enum.ToObject(typeof(TestState), e.ResultTestState);
            if (testState == TestState.Complete)
            {
                // Start is re-enabled only on Complete, but every state is forwarded.
                SetStartButtonState(true);
            }
            
            this.OnTestStatusUpdated(testState);
        }

        /// <summary>
        /// Pauses the test method
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event argument.</param>
        private void OnZPSCPaused(object sender, EventArgs e)
        {
            // Each event toggles the step. It stops first, saving the logs, and resumes on the
            // next event. CheckPreCondition and StartTest clear the flag, so the first event after
            // a start always pauses.
            if (Paused_VGT2IAC)
            {
                Paused_VGT2IAC = false;
                // The flag is cleared before restarting so the next event pauses again.
                this.StartTest();
            }
            else
            {
                Paused_VGT2IAC = true;
                // The flag is set before StopTest so the next event resumes.
                this.StopTest();
            }
        }

        /// <summary>
        /// Stops the and reset test
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event argument.</param>
        private void OnStopAndResetTest(object sender, EventArgs e)
        {
            VGT2StopAndResetSequence();
        }

        /// <summary>
        /// Updates the Progress Indicator on INSITE Device Tabs.
        /// </summary>
        private void SendTestUpdate(TestStatus status)
        {
            // Progress on the device tabs follows from setting TestStatusValue.
            TestStatusValue = status;
        }

        /// <summary>
        /// Determines whether this instance is correct test mode.
        /// </summary>
        private bool IsCorrectTestMode(TestMode testMode)
        {
            // Every test mode is accepted.
            return true;
        }

        /// <summary>
        /// Sends to tab.
        /// </summary>
        private void SendToTab(TestState testState)
        {
            OnProgressStateChanged(testState);
        }

        /// <summary>
        /// Method to update current progress.
        /// </summary>
        private void UpdateTestProgress(string currentProgress)
        {
            // Progress is passed to the view as text.
            testView.UpdateProgressBar(currentProgress);
        }

        #endregion
    }
}
