/*
 * Runs an install or calibrate test screen: it fills the view with localized texts, checks the
 * model's precondition, starts the model in the mode chosen in the view, then follows the reported
 * status until a status or an error ends the test. The view must be given before Init, and Init
 * must run before LoadUIPage or StartTest, since it sets the string provider, event publisher,
 * timer and error texts those use; SetModel supplies the model. While a test runs, a one-second
 * timer asks the model for the status key, and the model's TestStatusUpdated event feeds
 * TestStatusUpdatedService. StopTest undoes what StartTest attached.
 */
namespace Torlalor.INSITE.ExtThrottleActuatorInstallCalibrateTest
{
    using Torlalor.INSITE;
    using Torlalor.INSITE.CNL.Common;
    using Torlalor.INSITE.CNL.Errors;
    using Torlalor.INSITE.CNL.Events;
    using Torlalor.INSITE.CNL.Factory;
    using Torlalor.INSITE.CNL.Help;
    using Torlalor.INSITE.CNL.Localization;
    using Torlalor.INSITE.Kernel.ECMServicesAPI;
    using Torlalor.INSITE.MessageLogger;
    using System;
    using System.Collections.Generic;
    using System.Timers;
    using System.Windows.Forms;

    public class TestPresenter : ITestPresenter
    {
        private ITestView testView;
        private ITestModel testModel;
        private ILocalizedStringProvider stringProvider;
        /// <summary>
        /// Kept from Init only to be passed unchanged to the model's Initialize.
        /// </summary>
        private object kernel;
        private IEventPublisher eventPublisher;
        private IErrorDisplay errorDisplay;
        /// <summary>
        /// Last status shown; Created means none shown yet, and StopTest returns it to Created.
        /// </summary>
        private TestStatus currentTestStatus;
        /// <summary>
        /// Error texts filled by Init and read by casting a TestError to int; reading them before
        /// Init throws on the null list.
        /// </summary>
        private List<string> exceptionMessages;
        /// <summary>
        /// Polls the status every MonitorPollingRate ms while enabled; Init creates it disabled.
        /// </summary>
        public System.Timers.Timer _timer;
        private bool isTestInProgress;
        /// <summary>
        /// SetStartButtonState does nothing while this is null.
        /// </summary>
        private Action<bool> setStartButtonStateAction;

        /// <summary>
        /// Leaves the view null, so Init then fails when it reads its error texts from the view.
        /// </summary>
        public TestPresenter()
        {
        }

        public TestPresenter(ITestView testView)
        {
            this.testView = testView;
        }

        /// <summary>
        /// The model's precondition: true when the test may start; an application without the
        /// test is said so, and a running test is not started again.
        /// </summary>
        private bool ValidatePrecondition()
        {
            TestState state = this.testModel.CheckPrecondition();
            if (state == ExtThrottleActuatorInstallCalibrateTest.TestState.InvalidAppState)
            {
                this.TestState(state);
            }

            // Only PreCondition returns true; states other than InvalidAppState give false with
            // nothing shown.
            return state == ExtThrottleActuatorInstallCalibrateTest.TestState.PreCondition;
        }

        public void SetModel(ITestModel testModel)
        {
            this.testModel = testModel;
        }

        /// <summary>
        /// Shows the texts, the test modes to choose from and the status the ECM reports.
        /// </summary>
        public void LoadUIPage()
        {
            // The string table must be set before any Text call below looks up a message.
            this.stringProvider.StringTable = TestResources.ResourceManager;
            this.testView.SetTitle(this.Text(MessageIDs.Title));
            this.testView.SetSubtitle(this.Text(MessageIDs.Subtitle));
            this.testView.InitializeUI(this.Text(MessageIDs.StatusHeader), this.Text(MessageIDs.InputsHeader), this.Text(MessageIDs.TestModeHeader));
            this.testView.PopulateTestModeDropDownList(new List<string> { this.Text(MessageIDs.InstallTestMode), this.Text(MessageIDs.CalibrateTestMode) });
            // Checked after the texts are set, so the page keeps its labels even without a model.
            if (this.testModel == null)
            {
                this.eventPublisher.FireConditionEvent((int)EventIDs.ErrorOccurred, this.exceptionMessages[(int)TestError.NullTestModel]);
                return;
            }

            // Shows the model's current status, then checks the precondition, whose result is
            // dropped here.
            this.testView.UpdateStatusArea(this.StatusText(this.testModel.CheckTestStatus()));
            this.CheckPrecondition();
        }

        public void CheckPrecondition()
        {
            // The result is dropped; the call matters only for showing an invalid application
            // state.
            this.ValidatePrecondition();
        }

        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            this.kernel = kernel;
            // Both services come from the shared factory; an object of another type makes the cast
            // throw.
            this.stringProvider = (ILocalizedStringProvider)Factory.Instance.GetObject(CNLObject.LocalizedStringProvider);
            this.eventPublisher = (IEventPublisher)Factory.Instance.GetObject(CNLObject.EventPublisher);

            this.errorDisplay = (IErrorDisplay)errorDisplayValue;

            // A new System.Timers.Timer starts disabled; TestState enables it when the test runs,
            // and its Elapsed handler runs on a thread-pool thread.
            this._timer = new System.Timers.Timer();
            this._timer.Interval = TestConstants.MonitorPollingRate;
            // The timer's handler was never attached, so the status was never polled.
            this._timer.Elapsed += this.MonitorTimerStart;
            this.currentTestStatus = TestStatus.Created;
            // Each text is read from the view by key; the entries sit in the order of TestError's
            // numeric values, since they are indexed by them.
            this.exceptionMessages = new List<string>

            {
                this.testView.GetSOPMessage("msgNullTestModel"),
                this.testView.GetSOPMessage("msgInvalidAppState"),
                this.testView.GetSOPMessage("msgUnknownTestError"),
                this.testView.GetSOPMessage("msgOperationOccError"),
                this.testView.GetSOPMessage("msgInvalidTestState"),
                this.testView.GetSOPMessage("msgInvalidStatusUpdate"),
            };
        }

        /// <summary>
        /// The check before a start: the model's precondition.
        /// </summary>
        private bool Checkltpg()
        {
            return this.ValidatePrecondition();
        }

        public void StartTest()
        {

            if (this.testModel == null)
            {
                this.eventPublisher.FireConditionEvent((int)EventIDs.ErrorOccurred, "msgNullTestModel");
                return;
            }

            // A false precondition ends the start before any handler is attached to the model.
            if (this.Checkltpg() == false)
            {
                return;
            }

            // Attached before Initialize, so any error or completion the model raises from then on
            // reaches the presenter; StopTest detaches them.
            this.testModel.ErrorOccurred += this.TestModelErrorOccurred;
            this.testModel.RunActionCompleted += this.TestModelRunActionCompleted;
            // OperationID is already an int (195), so Convert.ToInt32 leaves it unchanged; the
            // kernel from Init is passed through.
            this.testModel.Initialize(Convert.ToInt32(TestConstants.OperationID), "", this.kernel);
            this.testModel.TestModeToken = TestTokens.TestModeToken;   // 16827833
            this.testModel.TestStateToken = TestTokens.TestStateToken; // 16788037
            // The model gets a monitor rate of 0, while status polling uses the timer's separate
            // 1000 ms interval.
            this.testModel.MonitorUpdateRate = TestConstants.MonitorUpdateRate;

            TestMode selectedTestMode = this.GetSelectedTestMode();

            // With no mode selected the status handler is never attached and the start button
            // stays enabled, but the error and completion handlers stay attached until StopTest.
            // An enum is never null: no mode selected is Unknown.
            if (selectedTestMode == TestMode.Unknown)
            {
                return;
            }

            // The status handler is attached only once a mode is chosen; TestState then starts
            // polling if the model reports Running.
            this.testModel.TestStatusUpdated += this.TestModelTestStatusUpdated;
            this.TestState(this.testModel.GetTestState(selectedTestMode));

            // Reached for any state GetTestState returns, including InvalidAppState or
            // InvalidArgs, as long as a mode was chosen.
            this.SetStartButtonState(false);
        }

        private void MonitorTimerStart(object o, EventArgs s)
        {
            // Keeps a tick that comes with no model from calling into null.
            if (this.testModel == null)
            {
                return;
            }

            // Disabled around GetKeys so a slow read doesn't let ticks overlap; if GetKeys throws,
            // the timer stays off.
            this._timer.Enabled = false;

            this.testModel.GetKeys(TestTokens.TestStatus);

            this._timer.Enabled = true;
        }

        public void StopTest()
        {
            // Does nothing without a model, leaving the timer as it is.
            if (this.testModel != null)
            {
                // Timer off first, so no new poll starts against the model being stopped.
                this._timer.Enabled = false;
                this.testModel.TestStatusUpdated -= this.TestModelTestStatusUpdated;
                this.testModel.ErrorOccurred -= this.TestModelErrorOccurred;
                this.testModel.RunActionCompleted -= this.TestModelRunActionCompleted;

                // With the mode cleared, StatusText shows the install text for Active until a mode
                // is set again.
                this.testModel.TestMode = null;
                this.testModel.Stop();
                // Reset so the first status after a restart is shown even if it equals the last
                // one.
                this.currentTestStatus = TestStatus.Created;
            }
        }

        public void Unload()
        {
            this.StopTest();
        }

        private void TestModelErrorOccurred(object o, ErrorOccurredEventArgs s)
        {
            TestError testError = s.Error;
            // None means no error and leaves the test running.
            if (testError == TestError.None)
            {
                return;
            }

            // With no view, or a disposed one, the error is dropped and the test is not stopped.
            if (this.testView != null && this.testView.IsDisposed() == false)
            {
                // NullTestModel and UnknownTestFailure go out as ComboBoxBadSelectedItem, the rest
                // as ErrorOccurred; a value not listed fires nothing but still stops the test.
                switch (testError)
                {
                    case TestError.NullTestModel:
                        this.eventPublisher.FireConditionEvent((int)EventIDs.ComboBoxBadSelectedItem, this.exceptionMessages[(int)TestError.NullTestModel]);
                        break;
                    case TestError.InvalidApplicationState:
                        this.eventPublisher.FireConditionEvent((int)EventIDs.ErrorOccurred, this.exceptionMessages[(int)TestError.InvalidApplicationState]);
                        break;
                    case TestError.UnknownTestFailure:
                        this.eventPublisher.FireConditionEvent((int)EventIDs.ComboBoxBadSelectedItem, this.exceptionMessages[(int)TestError.UnknownTestFailure]);
                        break;
                    case TestError.OperationOccuredError:
                        this.eventPublisher.FireConditionEvent((int)EventIDs.ErrorOccurred, this.exceptionMessages[(int)TestError.OperationOccuredError]);
                        break;
                    case TestError.InvalidTestState:
                        this.eventPublisher.FireConditionEvent((int)EventIDs.ErrorOccurred, this.exceptionMessages[(int)TestError.InvalidTestState]);
                        break;
                    case TestError.InvalidStatusUpdate:
                        this.eventPublisher.FireConditionEvent((int)EventIDs.ErrorOccurred, this.exceptionMessages[(int)TestError.InvalidStatusUpdate]);
                        break;
                }

                this.StopTest();
            }
        }

        private void TestModelRunActionCompleted(object o, RunOperationEventArgs s)
        {
            RunOperationEventError runOperationError = s.Error;
            if (runOperationError == RunOperationEventError.None)
            {
                return;
            }

            if (this.testView != null && this.testView.IsDisposed() == false)
            {
                // InvalidArgs shows the invalid-application-state text; any other error shows the
                // operation error text.
                switch (runOperationError)
                {
                    case RunOperationEventError.InvalidArgs:
                        this.eventPublisher.FireConditionEvent((int)EventIDs.ErrorOccurred, this.exceptionMessages[(int)TestError.InvalidApplicationState]);
                        break;
                    default:
                        this.eventPublisher.FireConditionEvent((int)EventIDs.ErrorOccurred, this.exceptionMessages[(int)TestError.OperationOccuredError]);
                        break;
                }

                this.StopTest();
            }
        }

        private void TestButton_ButtonClick(object o, EventArgs s)
        {
            this.testModel.Stop();
        }

        private void TestModelTestStatusUpdated(object o, TestStatusUpdatedEventArgs s)
        {
            this.TestStatusUpdatedService(s.Status);
        }

        public void SetStartButtonState(bool state)
        {
            if (this.setStartButtonStateAction == null)
            {
                return;
            }

            this.setStartButtonStateAction(state);
        }

        /// <summary>
        /// Returns the TestMode selected in the TestView.
        /// </summary>
        private TestMode GetSelectedTestMode()
        {
            return this.testView.GetSelectedTestMode();
        }

        /// <summary>
        /// A status the ECM reports, shown once; a status that ends the test (install or
        /// calibration complete, fail, ECM prohibited, install required: with its pop-up) stops it.
        /// </summary>
        private void TestStatusUpdatedService(TestStatus o)
        {
            // Example: Active reported twice updates the view once; Active then Fail shows Fail
            // and stops the test.
            if (o == this.currentTestStatus)
            {
                return;
            }

            // Stored before the switch; a terminal status then calls StopTest, which resets this
            // to Created.
            this.currentTestStatus = o;
            this.testView.UpdateStatusArea(this.StatusText(o));
            switch (o)
            {
                // Only InstallRequired shows a pop-up before stopping; Inactive and Active only
                // update the text.
                case TestStatus.InstallRequired:
                    this.testView.DisplayInstallRequired(this.Text(MessageIDs.InstallPopUp), this.Text(MessageIDs.PopUpHeader));
                    this.StopTest();
                    break;
                case TestStatus.InstallComplete:
                case TestStatus.CalibrationComplete:
                case TestStatus.Fail:
                case TestStatus.ECMProhibited:
                    this.StopTest();
                    break;
            }
        }

        /// <summary>
        /// The state the test is in after its start: a running test's status is polled (and read
        /// at once); an application without the test or invalid arguments are said so.
        /// </summary>
        private void TestState(TestState o)
        {
            // Other states, PreCondition among them, change nothing here.
            switch (o)
            {
                case ExtThrottleActuatorInstallCalibrateTest.TestState.Running:
                    // The direct read right after enabling shows the status without waiting for
                    // the first 1000 ms tick.
                    this._timer.Enabled = true;
                    this.testModel.GetKeys(TestTokens.TestStatus);
                    break;
                case ExtThrottleActuatorInstallCalibrateTest.TestState.InvalidAppState:
                    this.testView.UpdateStatusArea(this.Text(MessageIDs.InvalidAppState));
                    break;
                case ExtThrottleActuatorInstallCalibrateTest.TestState.InvalidArgs:
                    this.testView.UpdateStatusArea(this.Text(MessageIDs.InvalidArgs));
                    break;
            }
        }

        /// <summary>
        /// The text of a message, by its number.
        /// </summary>
        private string Text(MessageIDs id)
        {
            // The id's number, formatted in the invariant culture, is the lookup key: an id whose
            // value is 12 looks up "12".
            return this.stringProvider.GetLocalizedString(((int)id).ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The text of a status; a status read from no test is the unknown failure.
        /// </summary>
        private string StatusText(TestStatus status)
        {
            switch (status)
            {
                case TestStatus.Inactive:
                    return this.Text(MessageIDs.TestStop);
                case TestStatus.Active:
                    // Needs the model: Active picks the calibrate text only when the model's mode
                    // is Calibrate, otherwise the install text, including when the mode is null.
                    return this.Text(this.testModel.TestMode == TestMode.Calibrate ? MessageIDs.ActiveCalibrate : MessageIDs.ActiveInstall);
                case TestStatus.InstallComplete:
                    return this.Text(MessageIDs.InstallComplete);
                case TestStatus.CalibrationComplete:
                    return this.Text(MessageIDs.CalibrationComplete);
                case TestStatus.InstallRequired:
                    return this.Text(MessageIDs.InstallRequired);
                case TestStatus.ECMProhibited:
                    return this.Text(MessageIDs.ECMProhibited);
                case TestStatus.Fail:
                    return this.Text(MessageIDs.Fail);
                default:
                    // Statuses with no case, Created among them, fall here and show the
                    // unknown-failure text from Init.
                    return this.exceptionMessages[(int)TestError.UnknownTestFailure];
            }
        }
    }

}
