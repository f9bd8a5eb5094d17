/*
 * Connects the test view, the test model and the kernel's event publisher. The view constructor
 * ties the view to this presenter, and SetModel must run before Init and Unload because both use
 * testModel. Init maps monitor parameter IDs to grid rows and subscribes handlers to the
 * publisher. Start, stop and apply requests show a wait cursor and a progress dialog keyed by an
 * EventIDs value. Publisher events then send errors to the error display and monitor values into
 * the grid until Unload deregisters parameters and removes the handlers.
 */
using System;
using System.Collections.Generic;

using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.FuelLevelOverrideTest
{
    public class TestPresenter : ITestPresenter
    {
        #region Constructors

        /// <summary>
        /// Leaves testView unset, so members that touch the view need the other constructor.
        /// </summary>
        public TestPresenter()
        {
        }

        /// <summary>
        /// The view gets its presenter before Setup runs, so Setup already finds TestPresenter set
        /// to this instance.
        /// </summary>
        public TestPresenter(ITestView testView)
        {
            this.testView = testView;

            testView.TestPresenter = this;
            testView.Setup();
        }

        #endregion

        #region ITestPresenter
        /// <summary>
        /// Changed only by TestStarted, TestFinished, TestStopped and Unload; until one of them
        /// runs it holds the enum's default value.
        /// </summary>
        public TestState CurrentTestState
        {
            get { return currentTestState; }
        }

        public void SetModel(ITestModel testModel)
        {
            this.testModel = testModel;
        }

        public void LoadUIPage()
        {
        }

        public void ChangeStartButtonState (bool isEnable)
        {
            testView.EnableStartButton(isEnable);
        }

        /// <summary>
        /// Both errorDisplayValue and kernel are cast with "as", so an object of the wrong type
        /// leaves errorDisplay or eventPublisher null rather than throwing.
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            localizedStringProvider = testModel.Initialize(regKeyPath);
            // The monitor rows follow the model's monitor parameters in their order.
            for (int index = 0; index < testModel.SupportedMonitorParametersList.Count; index++)
            {
                // Rows start at RoWOfMonitorParamater1 (1), so a list of IDs "A", "B" maps A to
                // row 1 and B to row 2; a repeated ID keeps the later row, and a second Init
                // overwrites entries without clearing old ones.
                parameterRowMapping[testModel.SupportedMonitorParametersList[index]] = TestConstants.RoWOfMonitorParamater1 + index;
            }
            errorDisplay = errorDisplayValue as IErrorDisplay;
            this.kernel = kernel;
            eventPublisher = kernel as IEventPublisher;

            if (eventPublisher != null)
            {
                // Each handler is removed before it is added, so calling Init more than once never
                // attaches a handler twice; removing a handler that is not attached does nothing,
                // and a new delegate for the same method and instance counts as equal for removal.
                eventPublisher.ErrorOccurred -= new EventHandler<ErrorOccurredEventArgs>(ErrorOccurred);
                eventPublisher.RunOperation -= new EventHandler<RunOperationEventArgs>(RunOperation);
                eventPublisher.TestStatusUpdate -= new EventHandler<TestStatus>(TestStatusUpdate);
                eventPublisher.MessageIDUpdate -= new EventHandler<MessageIDs>(MessageIDUpdate);
                eventPublisher.ResetUI -= new EventHandler<bool>(ResetUI);
                eventPublisher.MonitorUpdate -= new EventHandler<MonitorUpdatedEventArgs>(MonitorUpdate);
                eventPublisher.ApplyNewValue_Clicked -= new EventHandler(NewApplyValue_Clicked);

                eventPublisher.ErrorOccurred += new EventHandler<ErrorOccurredEventArgs>(ErrorOccurred);
                eventPublisher.RunOperation += new EventHandler<RunOperationEventArgs>(RunOperation);
                eventPublisher.TestStatusUpdate += new EventHandler<TestStatus>(TestStatusUpdate);
                eventPublisher.MessageIDUpdate += new EventHandler<MessageIDs>(MessageIDUpdate);
                eventPublisher.ResetUI += new EventHandler<bool>(ResetUI);
                eventPublisher.MonitorUpdate += new EventHandler<MonitorUpdatedEventArgs>(MonitorUpdate);
                eventPublisher.ApplyNewValue_Clicked += new EventHandler(NewApplyValue_Clicked);
            }
        }

        /// <summary>
        /// Both view controls get the same value, converted from int to decimal, and the view moves
        /// to TestReady while currentTestState is left as it was.
        /// </summary>
        public void SetUserInput(int numericUpDownValue)
        {
            testView.NumUpDownInputControl.Value = (decimal)numericUpDownValue;
            testView.NumUpDownSetValueControl.Value = (decimal)numericUpDownValue;
            testView.ChangeUIStates(TestState.TestReady);
        }

        /// <summary>
        /// Only shows the wait cursor and the progress dialog; currentTestState changes later, in
        /// TestStarted.
        /// </summary>
        public void StartTest()
        {
            testView.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            testView.ShowProgressDialog(EventIDs.StartTest);
        }

        public void StopTest()
        {
            testView.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            testView.ShowProgressDialog(EventIDs.StopTest);
        }

        public void Unload()
        {
            // Any exception in this block is swallowed: the state still becomes TestNotReady, but
            // the handlers after the failing statement stay subscribed.
            try
            {
                // Parameters are deregistered only when the model has a current parameter.
                if (testModel.CurrentParameter != null)
                {
                    testModel.DeRegisterParameters(testModel.GetSelectedParameters());
                }
                currentTestState = TestState.TestNotReady;

                eventPublisher.ErrorOccurred -= new EventHandler<ErrorOccurredEventArgs>(ErrorOccurred);
                eventPublisher.RunOperation -= new EventHandler<RunOperationEventArgs>(RunOperation);
                eventPublisher.TestStatusUpdate -= new EventHandler<TestStatus>(TestStatusUpdate);
                eventPublisher.MessageIDUpdate -= new EventHandler<MessageIDs>(MessageIDUpdate);
                eventPublisher.ResetUI -= new EventHandler<bool>(ResetUI);
                eventPublisher.MonitorUpdate -= new EventHandler<MonitorUpdatedEventArgs>(MonitorUpdate);
                eventPublisher.ApplyNewValue_Clicked -= new EventHandler(NewApplyValue_Clicked);
            }
            catch
            {
                currentTestState = TestState.TestNotReady;
            }
        }
        #endregion ITestPresenter

        #region Event handlers

        public void ApplyNewValue()
        {
            testView.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            testView.ShowProgressDialog(EventIDs.ApplyNewValue);
        }

        #region Error handlers
        /// <summary>
        /// Errors that arrive after the operation was cancelled are dropped without being shown.
        /// </summary>
        void ErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            if (eventPublisher.TestOperationCancelled)
                return;
            TestError error = e.Error;
            // The message text is looked up by error.MessageID.ToString(); with message "X", label
            // "Error ID" and number 42 the result is "X" followed by a blank line and "Error ID:
            // 42".
            string errorString = string.Format("{0}\n\n{1}: {2}", localizedStringProvider[error.MessageID.ToString()], localizedStringProvider["ErrorID"], error.ErrorNum);
            errorDisplay.ShowError(errorString);
        }

        /// <summary>
        /// A null error is ignored; the three known error types show the test's own message, and
        /// any other type shows the localized text for an unhandled type.
        /// </summary>
        void RunOperation(object sender, RunOperationEventArgs e)
        {
            RunOperationEventError error = e.Error;
            if (error != null)
            {
                switch (error.Type)
                {
                    case ErrorType.StartOperationUnsuccessful:
                        // Operation could not be started; notify user with error.Test.ErrorDisplayMessage()
                        errorDisplay.ShowError(error.Test.ErrorDisplayMessage());
                        break;
                    case ErrorType.CancelOperationUnsuccessful:
                        // Operation could not be cancelled; notify user with error.Test.ErrorDisplayMessage()
                        errorDisplay.ShowError(error.Test.ErrorDisplayMessage());
                        break;
                    case ErrorType.UnexpectedOperationTerminated:
                        // Operation produced an unexpected termination; notify user with error.Test.ErrorDisplayMessage()
                        errorDisplay.ShowError(error.Test.ErrorDisplayMessage());
                        break;
                    default:
                        // There should be no other Operation event errors
                        errorDisplay.ShowError(localizedStringProvider["RunOperationEventError_UnhandledErrorType"]);
                        break;
                }
            }
        #endregion Error handlers
        }
        #region Event handlers
        void NewApplyValue_Clicked(object sender, EventArgs e)
        {
            ApplyNewValue();
        }

        /// <summary>
        /// Restores the normal cursor that StartTest replaced, then records the started state in
        /// the view and in currentTestState.
        /// </summary>
        void TestStarted()
        {
            testView.Cursor = System.Windows.Forms.Cursors.Default;
            testView.ChangeUIStates(TestState.TestStarted);
            currentTestState = TestState.TestStarted;
        }

        /// <summary>
        /// Swaps the progress bar for the status box and shows e.ToString(), which for an enum
        /// value gives its member name.
        /// </summary>
        void TestStatusUpdate(object sender, TestStatus e)
        {
            testView.TestStatusProgressBar.Visible = false;
            testView.TestStatusBox.Visible = true;
            testView.TestStatus.Text = e.ToString();
        }

        /// <summary>
        /// Unlike TestStopped, leaves the cursor and the status box as they are.
        /// </summary>
        void TestFinished()
        {
            testView.ChangeUIStates(TestState.TestFinished);
            currentTestState = TestState.TestFinished;
        }

        /// <summary>
        /// The status text is a fixed English string here, not one taken from
        /// localizedStringProvider.
        /// </summary>
        void TestStopped()
        {
            testView.Cursor = System.Windows.Forms.Cursors.Default;
            testView.ChangeUIStates(TestState.TestStopped);
            currentTestState = TestState.TestStopped;
            testView.TestStatusProgressBar.Visible = false;
            testView.TestStatusBox.Visible = true;
            testView.TestStatus.Text = "Test is Stopped";
        }

        /// <summary>
        /// isReset is not read; the view always gets false for both arguments.
        /// </summary>
        void ResetUI(object sender, bool isReset)
        {
            bool hasReadAck = false;
            testView.ResetUI(hasReadAck, hasReadAck);
        }
        #endregion Event handlers

        #region MessageIDUpdate Event handlers
        /// <summary>
        /// Every case, including the default, only breaks, so a message ID changes nothing.
        /// </summary>
        void MessageIDUpdate(object sender, MessageIDs e)
        {
            switch (e)
            {
                case MessageIDs.RESET_UIALL:
                    break;
                case MessageIDs.STC_RESET_INPUT_CONTROL:
                    break;
                case MessageIDs.APPLY_NEW_VALUE:
                    break;
                default:
                    break;
            }
        }
        #endregion MessageIDUpdate Event handlers

        #region Monitoring Code

        /// <summary>
        /// Updates from parameter IDs missing in parameterRowMapping are ignored, for example any
        /// not in the model's list when Init ran.
        /// </summary>
        void MonitorUpdate(object sender, MonitorUpdatedEventArgs e)
        {
            string parameterId = e.ParameterId;
            string currentValue = e.Value;
            int rowIndex;
            if (!parameterRowMapping.TryGetValue(parameterId, out rowIndex))
            {
                return;
            }

            // The value goes to ValueColumnIndex (1) of the mapped row, so the second listed
            // parameter writes to row 2, column 1.
            testView.MonitorFLOTestgrid.SetCellValue(rowIndex, TestConstants.ValueColumnIndex, currentValue);
        }
        #endregion Monitoring Code
        #endregion Event handlers

        #region Private Fields

        /// <summary>
        /// The test view.
        /// </summary>
        private ITestView testView;

        /// <summary>
        /// Test model instance.
        /// </summary>
        private ITestModel testModel;

        /// <summary>
        /// Localized string provider.
        /// </summary>
        private ILocalizedStringProvider localizedStringProvider;

        /// <summary>
        /// Kernel instance.
        /// </summary>
        private object kernel;

        /// <summary>
        /// Event driver service.
        /// </summary>
        private IEventPublisher eventPublisher;

        /// <summary>
        /// Error display service.
        /// </summary>
        private IErrorDisplay errorDisplay;

        // A mapping between parameter IDs and row index
        private Dictionary<string, int> parameterRowMapping = new Dictionary<string, int>();

        /// <summary>
        /// Current test states.
        /// </summary>
        private TestState currentTestState;

        #endregion Private Fields
    }
}
