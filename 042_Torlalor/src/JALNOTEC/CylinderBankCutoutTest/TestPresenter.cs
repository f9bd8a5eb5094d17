namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    using System;
    using Torlalor.JALNOTEC.CNL.Common;
    using Torlalor.JALNOTEC.CNL.Errors;
    using Torlalor.JALNOTEC.CNL.Events;
    using Torlalor.JALNOTEC.CNL.Factory;
    using Torlalor.JALNOTEC.CNL.Localization;
    using Torlalor.JALNOTEC.CNL.SpecialFeatures;
    using Torlalor.JALNOTEC.MessageLogger;
    using RunOperationEventError = Torlalor.INSITE.CylinderBankCutoutTest.RunOperationEventError;

    /// <summary>
    /// Connects one model and one view: model events update the view, and view requests go to the
    /// model. SetModel must run before Init, which subscribes to model events and would otherwise
    /// throw a NullReferenceException.
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        // This is the UI for the test.
        private ITestView view;

        // Is the backend model for the test.
        private ITestModel model;

        private ILocalizedStringProvider languageProvider;

        private object errorCode;

        private IEventPublisher eventPublisher;

        private IErrorDisplay errorDisplay;

        /// <summary>
        /// Leaves the view null, so Init and LoadUIPage would throw; only the constructor taking a
        /// view can run a test.
        /// </summary>
        public TestPresenter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TestPresenter"/> class.
        /// </summary>
        /// <param name="testView">
        /// The test view.
        /// </param>
        public TestPresenter(ITestView testView)
        {
            this.view = testView;
        }

        /// <summary>
        /// Tells the kernel to accept this test as the only one running.
        /// </summary>
        /// <returns>True</returns>
        private bool SingleInstanceTest()
        {
            return true;
        }

        /// <summary>
        /// This method Initializes the test.
        /// </summary>
        /// <param name="testModel">The data model for the test.</param>
        public void SetModel(ITestModel testModel)
        {
            this.model = testModel;
        }

        /// <summary>
        /// Loads the UIPage.
        /// </summary>
        public void LoadUIPage()
        {
            this.view.InitView();
        }

        /// <summary>
        /// This methos initialises the test.
        /// </summary>
        /// <param name="regKeyPath">The full path to the tests registry key.</param>
        /// <param name="errorDisplayValue">This is used to displayerrors.</param>
        /// <param name="kernel">This is the interface to the Test Kernel.</param>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            // Initialize Localization Providder.
            this.languageProvider = (ILocalizedStringProvider)kernel;
            this.errorCode = errorDisplayValue;

            // Register for events.
            this.model.ErrorOccurred += new EventHandler<ErrorOccurredEventArgs>(this.ModelError);
            // Each subscription here has a matching removal in Unload. Calling Init twice adds
            // every handler twice, so each event would then be handled twice.
            this.model.RunOperationCompleted += new EventHandler<RunOperationEventArgs>(this.ModelRunOperationCompleted);
            this.model.TestStatusUpdated += new EventHandler<TestStatusUpdatedEventArgs>(this.ModelTestStatusUpdated);
            this.model.DeactivateTestStatusUpdated += new EventHandler<DeactivateTestStatusUpdatedEventArgs>(this.ModelDeactivateTestStatusUpdated);
            this.model.MaskOverrideStatusUpdated += new EventHandler<MaskOverrideStatusUpdatedEventArgs>(this.ModelMaskOverrideStatusUpdated);
            this.model.MonitorUpdated += new EventHandler<MonitorUpdatedEventArgs>(this.ModelMonitorUpdated);
            this.view.StartTestRequested += new EventHandler(this.ViewStartTestRequested);
            this.view.StopTestRequested += new EventHandler(this.ViewStopTestRequested);
            this.view.DeactivateCylinderCutoutRequested += new EventHandler(this.DeactivateCylinderCutoutRequested);
            this.view.MaskOverrideCylinderCutoutRequested += new EventHandler(this.MaskOverrideCylinderCutoutRequested);
            this.view.CynliderCutOutBankSelected += new EventHandler(this.CylinderCutOutBankSelected);

            // Check for communication.
            if (this.model.IsCommunicatingWithECM() == true)
            {
                // Initialize Error Provider.
                this.errorDisplay = (IErrorDisplay)kernel;
                // errorDisplay is set only on this branch; when the ECM does not answer, it stays
                // null.
                this.errorDisplay.MessageDisplayMode = "None";
            }
            else
            {
                // Display the communication error message.
                this.view.ShowErrorMessage(ErrorType.InformationNotification, StringTokens.CommunicationError);
            }

            // Runs whether or not the ECM answered. The kernel must implement
            // ILocalizedStringProvider and IEventPublisher, and also IErrorDisplay when
            // communicating, or these direct casts throw an InvalidCastException.
            this.eventPublisher = (IEventPublisher)kernel;
            this.eventPublisher.Publish(EventIDs.MsgLogMessageLoggerAvailable);
        }

        /// <summary>
        /// This methods checks if the ECM is configured with Cylinder cutout System.
        /// </summary>
        /// <returns>True if ECM is configured with Cylinder cutout system false otherwise.</returns>
        private bool IsECMConfiguredWithCylinderCutout()
        {
            // A failed read counts as not configured, whatever the out value holds. A successful
            // read of BankSelectedForCutout.None also counts as not configured.
            int monitorOuput = 0;
            int status = this.model.MonitorReadOnlyValue(TestTokens.CylinderCutoutTestEnable, out monitorOuput);

            // Check for parameter error and not just operation success
            if (status == TestConstants.OperationSuccess
                && (BankSelectedForCutout)monitorOuput != BankSelectedForCutout.None)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tab pages are hidden on entry. Both the not-configured exit and the Quit exit re-enable
        /// them before returning.
        /// </summary>
        public void StartTest()
        {
            // Disabling the tab control until the test completes.
            this.view.ShowTabPages = false;
            this.view.StartTest();

            // if the feature is not enabled then when the user hits start test then he must see the below display details.
            if (this.IsECMConfiguredWithCylinderCutout() == false)
            {
                TestError error = new TestError(ErrorType.InformationNotification, StringTokens.CylinderCutoutNotConfigured);
                this.view.ShowErrorMessage(error.ErrorType, error.ErrorID);
                this.view.ShowTabPages = true;
                // The abort is reported after the tab pages are re-enabled; model.TestStart is
                // never called on this path.
                this.view.StopTest(TestResult.Aborted);
                return;
            }

            // update the state machine answer.
            this.model.TestAnswer = this.view.SelectedQuestion;

            // Quit shows the summary without calling model.TestStart.
            if (this.model.TestAnswer == TestAnswers.Quit)
            {
                // if the answer is quit then show the summary screen directly.
                this.view.ShowSummaryDialogue();
                this.view.ShowTabPages = true;
                return;
            }

            int output = 0;

            // display the initial screen.
            this.view.MessageToDisplay = StringTokens.SelectCylinderCutoutBanksAndTest;
            // The bank selection comes from the return value of MonitorValue; the out value is not
            // used.
            this.view.BankSelectionForTestStart = this.model.MonitorValue(TestTokens.CylinderCutoutTestEnable, out output);
            this.view.EnableCutOutTestsBasedOnSelection();
            this.view.MaskOverrideTestResult = StringTokens.NA;
            this.view.DeactivateBankCutoutTestResult = StringTokens.NA;

            // get the check box details.
            this.view.WiresFromHarnessMayBeLoose = this.view.IsPreTestCautionVerified;
            this.view.ThermalManagementIsTurnedOff = this.view.IsPreTestCautionVerified;

            // push the data details to fsm.
            this.model.TestStart(this.view.WiresFromHarnessMayBeLoose, this.view.ThermalManagementIsTurnedOff);

            // get the x symbol to display.
            this.view.TestPass(this.model.TestResult.TestPassResult);
        }

        public void StopTest()
        {
            // A user stop always ends as Aborted.
            this.model.StopTest();
            this.view.StopTest(TestResult.Aborted);
        }

        /// <summary>
        /// Unloads the test and releases the event registrations.
        /// </summary>
        public void Unload()
        {
            // The null checks let Unload run even when SetModel or the view-taking constructor was
            // never used. Removing a newly created delegate works because delegates compare equal
            // by target and method.
            if (this.model != null)
            {
                this.model.ErrorOccurred -= new EventHandler<ErrorOccurredEventArgs>(this.ModelError);
                this.model.RunOperationCompleted -= new EventHandler<RunOperationEventArgs>(this.ModelRunOperationCompleted);
                this.model.TestStatusUpdated -= new EventHandler<TestStatusUpdatedEventArgs>(this.ModelTestStatusUpdated);
                this.model.DeactivateTestStatusUpdated -= new EventHandler<DeactivateTestStatusUpdatedEventArgs>(this.ModelDeactivateTestStatusUpdated);
                this.model.MaskOverrideStatusUpdated -= new EventHandler<MaskOverrideStatusUpdatedEventArgs>(this.ModelMaskOverrideStatusUpdated);
                this.model.MonitorUpdated -= new EventHandler<MonitorUpdatedEventArgs>(this.ModelMonitorUpdated);
            }

            if (this.view != null)
            {
                this.view.StartTestRequested -= new EventHandler(this.ViewStartTestRequested);
                this.view.StopTestRequested -= new EventHandler(this.ViewStopTestRequested);
                this.view.DeactivateCylinderCutoutRequested -= new EventHandler(this.DeactivateCylinderCutoutRequested);
                this.view.MaskOverrideCylinderCutoutRequested -= new EventHandler(this.MaskOverrideCylinderCutoutRequested);
                this.view.CynliderCutOutBankSelected -= new EventHandler(this.CylinderCutOutBankSelected);
            }
        }

        /// <summary>
        /// Event handler for the ErrorOccurred event of the model.
        /// </summary>
        /// <param name="sender">The parameter is not used.</param>
        /// <param name="eventArgs">The event arguments contain the event specific data.</param>
        private void ModelError(object sender, ErrorOccurredEventArgs eventArgs)
        {
            // Provide the error to the main kernel.
            this.view.ShowErrorMessage(eventArgs.Error.ErrorType, eventArgs.Error.ErrorID);
        }

        /// <summary>
        /// Event handler for the RunOperationCompleted event of the model.
        /// </summary>
        /// <param name="sender">The parameter is not used.</param>
        /// <param name="eventArgs">The event arguments contain the event specific data.</param>
        private void ModelRunOperationCompleted(object sender, RunOperationEventArgs eventArgs)
        {
            // Raised for a cutout the ECM did not start or stop.
            StringTokens message = eventArgs.Error == RunOperationEventError.StopOperationFailed ? StringTokens.StopOperationFailed : StringTokens.StartOperationFailed;
            this.view.ShowErrorMessage(ErrorType.InformationNotification, message);
        }

        /// <summary>
        /// Event handler for the TestStatusUpdated event of the model.
        /// </summary>
        /// <param name="sender">The parameter is not used.</param>
        /// <param name="eventArgs">The event arguments contain the event specific data.</param>
        private void ModelTestStatusUpdated(object sender, TestStatusUpdatedEventArgs eventArgs)
        {
            // A completed status only opens the summary. Otherwise the bank selection, the status,
            // the pass mark and the running state are refreshed.
            if (eventArgs.Status.IsTestCompleted == true)
            {
                this.view.ShowSummaryDialogue();
            }
            else
            {
                this.view.MessageToDisplay = StringTokens.CylinderCutoutTestStatus;
                this.view.BankSelectionForTestStart = eventArgs.Status.SelectedBankForCutout;
                this.view.EnableCutOutTestsBasedOnSelection();
                this.view.CylinderCutoutTestStatusUpdate(eventArgs.Status);
                this.view.TestPass(eventArgs.Status.TestPassResult);
                this.view.StartTest();
            }
        }

        private void ModelDeactivateTestStatusUpdated(object sender, DeactivateTestStatusUpdatedEventArgs e)
        {
            this.view.DeactivateBankCutoutTestResult = e.DeactivateTestStatus.DeactivateTestResult;
        }

        private void ModelMaskOverrideStatusUpdated(object sender, MaskOverrideStatusUpdatedEventArgs e)
        {
            this.view.MaskOverrideTestResult = e.MaskOverrideStatus.MaskOverrideTestResult;
        }

        private void ModelMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            this.view.UpdateMonitorValue(e.ParameterId, e.Value);
        }

        private void DeactivateCylinderCutoutRequested(object sender, EventArgs e)
        {
            // The preparation dialog is shown either way; the model is asked to deactivate only
            // when the user has confirmed.
            var verified = this.view.IsDeactivateConfirmationVerified;
            this.view.ShowPreparationDialog(verified);
            if (verified == true)
            {
                this.view.ClearMonitorValueDisplay();
                this.model.DeactivateCynliderCutout(this.view.CylindersSelectedForCutout);
            }
        }

        private void MaskOverrideCylinderCutoutRequested(object sender, EventArgs e)
        {
            // Unlike deactivation, mask override asks for no confirmation before going to the
            // model.
            this.view.ClearMonitorValueDisplay();
            this.model.MaskOverrideCylinderCutout(this.view.CylindersSelectedForCutout);
        }

        private void CylinderCutOutBankSelected(object sender, EventArgs e)
        {
            // Only BankOne and BankTwo reach the model. None or any other value shows an
            // unknown-exception warning that quits on display, and the model is not updated.
            switch (this.view.BankSelectionForTestStart)
            {
                case BankSelectedForCutout.BankOne:
                    this.model.InitialStatusUpdate(BankSelectedForCutout.BankOne);
                    break;

                case BankSelectedForCutout.BankTwo:
                    this.model.InitialStatusUpdate(BankSelectedForCutout.BankTwo);
                    break;

                default:

                    // This is an unexpected exception.
                    TestError unableToContactECM = new TestError(ErrorType.WarningExceptionErrorForAllTest, StringTokens.UnknownException, QuitOnDisplayDialogue.Yes);
                    this.view.ShowErrorMessage(unableToContactECM.ErrorType, unableToContactECM.ErrorID);
                    break;
            }

            // Runs on every branch, including after the warning.
            this.view.TestPass(this.model.TestResult.TestPassResult);
        }

        private void ViewStartTestRequested(object sender, EventArgs e)
        {
            this.StartTest();
        }

        private void ViewStopTestRequested(object sender, EventArgs e)
        {
            this.StopTest();
        }
    }
}
