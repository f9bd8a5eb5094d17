using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Common;

namespace Torlalor.INSITE.ThermalManagementSystemManualDeaeration
{

    /// <summary>
    /// The Test presenter.
    /// </summary>
    public partial class TestPresenter : ITestPresenter
    {
        /// <summary>
        /// All fields stay null until the view's Init and SetModel events, or the matching public
        /// calls, supply them.
        /// </summary>
        private ITestView testView;
        private ITestModel testModel;
        private ILocalizedStringProvider localizedString;
        private object kernel;
        private IEventPublisher eventPublisher;
        private IErrorDisplay errorDisplay;
        private Dictionary<string, int> parameterRowMap;

        /// <summary>
        /// Initializes a new instance of the <see cref="TestPresenter"/> class.
        /// </summary>
        public TestPresenter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TestPresenter"/> class.
        /// </summary>
        /// <param name="testView">The test view</param>
        public TestPresenter(ITestView testView)
        {
            // With a null view no events are wired and no localized string provider is fetched, so
            // such an instance stays inert.
            this.testView = testView;

            if (this.testView != null)
            {
                // Every handler added here must be removed again when unloading, or the view keeps
                // this presenter alive and a second presenter would react to the same events
                // twice.
                this.testView.Init += new EventHandler<InitArgs>(this.OnInit);
                this.testView.ErrorOccurred += new EventHandler<ErrorOccurredEventArgs>(this.OnErrorOccurred);
                this.testView.RunOperation += new EventHandler<RunOperationEventArgs>(this.OnRunOperation);
                this.testView.SetModel += new EventHandler<SetModelArgs>(this.OnSetModel);
                this.testView.TestStatusUpdated += new EventHandler<TestStatusUpdatedEventArgs>(this.OnTestStatusUpdated);
                this.testView.MonitorUpdated += new EventHandler<MonitorUpdatedEventArgs>(this.OnMonitorUpdated);
                this.testView.HideProgress += new EventHandler<EventArgs>(this.OnHideProgress);
                this.testView.ShowProgress += new EventHandler<EventArgs>(this.OnShowProgress);
                this.testView.EnableInput += new EventHandler<FuncArgs>(this.OnEnableInput);

                this.testView.DisableInput += new EventHandler<FuncArgs>(this.OnDisableInput);
                this.testView.PostRunOperation += new EventHandler<EventArgs>(this.OnPostRunOperation);
                this.testView.PreRunOperation += new EventHandler<EventArgs>(this.OnPreRunOperation);
                this.testView.Unload += new EventHandler<EventArgs>(this.OnUnload);              
                       

                // Fetched only when a view exists, together with the event wiring.
                this.localizedString = LocalizationProviderFactory.Get("INSITE™");
            }
        }

        /// <summary>
        /// Sets the model.
        /// </summary>
        /// <param name="testModel">The test model.</param>
        public void SetModel(ITestModel testModel)
        {
            this.testModel = testModel;
        }

        /// <summary>
        /// Loads the UI page.
        /// </summary>
        public void LoadUIPage()
        {
            // Display setup runs before subscribing, so no incoming event can reach a display that
            // is not built yet.
            this.InitializeDisplay();
            this.SubscribeToEvents();
        }

        /// <summary>
        /// Initializes the specified reg key path.
        /// </summary>
        /// <param name="regKeyPath">The reg key path.</param>
        /// <param name="errorDisplayValue">The error object.</param>
        /// <param name="kernel">The Kernel.</param>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            // Stored before the error display is set up, which also receives the kernel.
            this.kernel = kernel;
            // error display
            this.InitializeErrorDisplay(regKeyPath, errorDisplayValue, kernel);
        }

        /// <summary>
        /// Starts the test.
        /// </summary>
        public void StartTest()
        {
            // Run the test engine
            this.testModel.StartExecution();
        }

        /// <summary>
        /// Stops the test.
        /// </summary>
        public void StopTest()
        {
            // A pending error is cleared before stopping, so an error left from the run does not
            // stay shown once the test is stopped.
            ErrorObject eo = this.errorDisplay.PeekError();
            if (eo != null)
            {
                this.errorDisplay.ClearError();
            }

            // Requires SetModel to have run first; with no model this throws.
            this.testModel.StopExecution();
        }

        /// <summary>
        /// Validates a specific value.
        /// </summary>
        /// <param name="inputValue">The input value.</param>
        /// <returns>true - if it is valid else false.</returns>
        public bool Validate(int inputValue)
        {
            // The range check reads constants only; the catch covers communication errors that the
            // check itself does not raise.
            try
            {
                // Gets the min and max value for property type
                int max = TestConstants.MaxLimit;
                // Both ends are inclusive: with the limits 0 and 100, the values 0 and 100 pass,
                // while -1 and 101 fail.
                int min = TestConstants.MinLimit;
                return (inputValue >= min && inputValue <= max);
            }
            catch (CNLException cnle)
            {
                // Lost communication, or a module that is not in listener mode, takes its own path
                // instead of the general error display.
                if ((cnle.EventID == EventIDs.CNLC_Commfailure) || (cnle.EventID == EventIDs.CNLC_ECMNotInListenerMode))
                {
                    this.HandleCommunicationFailure();
                }
                else
                {
                    this.ShowError(cnle.EventID, 0, cnle.SupportText);
                }
            }

            // Reached only after an error has been handled, so a failed check counts as invalid
            // input.
            return false;
        }

        /// <summary>
        /// Unloads the UI page.
        /// </summary>
        public void Unload()
        {
            this.UnsubscribeFromEvents();
        }


        #region Private Method

        /// <summary>
        /// Called when [error occurred].
        /// </summary>
        /// <param name="o">The sender.</param>
        /// <param name="t">The <see cref="ErrorOccurredEventArgs"/> 
        /// instance containing the event data.</param>
        private void OnErrorOccurred(object o, ErrorOccurredEventArgs t)
        {
            // The second argument is always 0 here, as in Validate.
            this.ShowError(t.Error.EventID, 0, t.Error.SupportText);
        }

        /// <summary>
        /// Called when [run operation].
        /// </summary>
        /// <param name="o">The sender.</param>
        /// <param name="t">The <see cref="RunOperationEventArgs"/>
        /// instance containing the event data.</param>
        private void OnRunOperation(object o, RunOperationEventArgs t)
        {
            this.testModel.HandleRunOperationError(t.Error);
        }

        /// <summary>
        /// Called when [status of the test is updated].
        /// </summary>
        /// <param name="o">The sender.</param>
        /// <param name="t">The <see cref="TestStatusUpdatedEventArgs"/> 
        /// instance containing the event data.</param>
        private void OnTestStatusUpdated(object o, TestStatusUpdatedEventArgs t)
        {
            this.UpdateTestStatus();
        }

        /// <summary>
        /// Called when [monitor is updated].
        /// </summary>
        /// <param name="o">The sender.</param>
        /// <param name="t">The <see cref="MonitorUpdatedEventArgs"/>
        /// instance containing the event data.</param>
        private void OnMonitorUpdated(object o, MonitorUpdatedEventArgs t)
        {
            this.testModel.UpdateMonitorValue(t.ParameterId, t.Value);
        }

        /// <summary>
        /// Called when [hide progress is updated].
        /// </summary>
        /// <param name="o">The sender.</param>
        /// <param name="t">The <see cref="System.EventArgs"/> 
        /// instance containing the event data.</param>
        private void OnHideProgress(object o, EventArgs t)
        {
            this.testView.HideProgressBar();
        }

        /// <summary>
        /// Called when [show progress is updated].
        /// </summary>
        /// <param name="o">The sender.</param>
        /// <param name="t">The <see cref="System.EventArgs"/>
        /// instance containing the event data.</param>
        private void OnShowProgress(object o, EventArgs t)
        {
            this.testView.ShowProgressBar();
        }

        /// <summary>
        /// Called when [enable input is triggered].
        /// </summary>
        /// <param name="o">The sender.</param>
        /// <param name="t">The <see cref="FuncArgs"/>
        /// instance containing the event data.</param>
        private void OnEnableInput(object o, FuncArgs t)
        {
            // The result goes back through the event arguments so that the view raising the event
            // can read it once the handler returns.
            t.RequestStatus = this.EnableInput();
        }

        /// <summary>
        /// Called when [disable input is triggered].
        /// </summary>
        /// <param name="o">The sender.</param>
        /// <param name="t">The <see cref="FuncArgs"/>
        /// instance containing the event data.</param>
        private void OnDisableInput(object o, FuncArgs t)
        {
            t.RequestStatus = this.DisableInput();
        }

        /// <summary>
        /// Called when [request to run operation started].
        /// </summary>
        /// <param name="o">The sender.</param>
        /// <param name="t">The <see cref="System.EventArgs"/>
        /// instance containing the event data.</param>
        private void OnPreRunOperation(object o, EventArgs t)
        {
            this.PrepareRunOperation();
        }

        /// <summary>
        /// Called when [request to run operation completed].
        /// </summary>
        /// <param name="o">The sender.</param>
        /// <param name="t">The <see cref="System.EventArgs"/>
        /// instance containing the event data.</param>
        private void OnPostRunOperation(object o, EventArgs t)
        {
            // The start icon is turned off only when the test has gone back to idle; while a test
            // is still active its state is left alone.
            if (this.testModel.GetTestState() == TestState.Idle)
            {
                this.testView.UpdateStartIcon(false);
            }

            // Runs before input is enabled again, so nothing can start another operation until the
            // completion work is done.
            this.CompleteRunOperation();

            // Unblock the Enable input after Run Operation complete
            // as Start Icon is disabled.
            this.testView.RequestEnableInput();
        }

        /// <summary>
        /// Called when [unload].
        /// </summary>
        /// <param name="o">The sender.</param>
        /// <param name="t">The <see cref="System.EventArgs"/>
        /// instance containing the event data.</param>
        private void OnUnload(object o, EventArgs t)
        {
            // Unsubscribes from this presenter's own events, so later events from the view no
            // longer reach it.
            this.Unload();
        }

        /// <summary>
        /// Called when [set model].
        /// </summary>
        /// <param name="o">The sender.</param>
        /// <param name="t">The <see cref="SetModelArgs"/>
        /// instance containing the event data.</param>
        private void OnSetModel(object o, SetModelArgs t)
        {
            this.SetModel(t.TestSetModel);
        }

        /// <summary>
        /// Called when [init].
        /// </summary>
        /// <param name="o">The sender.</param>
        /// <param name="t">The <see cref="InitArgs"/>
        /// instance containing the event data.</param>
        private void OnInit(object o, InitArgs t)
        {
            this.Init(t.RegKeyPath, t.ErrorDisplay, t.Kernel);
        }

        /// <summary>
        /// Change State of Start button.
        /// </summary>
        /// <param name="state">Boolean state value.</param>
        public void ChangeStartButtonState(bool state)
        {
            this.testView.UpdateStartIcon(state);
        }

        #endregion Private Method
    }
}
