using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.ThermalManagementSystemManualDeaeration
{
    /// <summary>
    /// Defines the contract for the test model controlling thermal management test logic.
    /// </summary>
    public interface ITestModel
    {
        #region Public Methods

        /// <summary>
        /// Sets the monitor parameters.
        /// </summary>
        void SetMonitorParameters();

        /// <summary>
        /// Starts the test.
        /// </summary>
        /// <returns>The resulting test state.</returns>
        TestState StartTest();

        /// <summary>
        /// Stops the test.
        /// </summary>
        /// <returns>The resulting test state.</returns>
        TestState StopTest();

        /// <summary>
        /// Sets the selected inputs for the test.
        /// </summary>
        /// <param name="pump1">Pump 1 input value.</param>
        /// <param name="pump2">Pump 2 input value.</param>
        /// <param name="pump3">Pump 3 input value.</param>
        /// <param name="pump5">Pump 5 input value.</param>
        void SetSelectedInputs(string pump1, string pump2, string pump3, string pump5);

        /// <summary>
        /// Gets the parameter display information for a specific parameter ID.
        /// </summary>
        /// <param name="parameterId">The parameter ID to get display info for.</param>
        /// <returns>Parameter display information including name and unit.</returns>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>
        /// Checks the current status of the test.
        /// </summary>
        /// <returns>The current test status</returns>
        TestStatusEnum CheckTestStatus();

        /// <summary>
        /// Event fired when test status changes due to external factors.
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// Event fired when a user behavior caused error has occurred in the model.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Event fired when an internal error has occurred in the model.
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// Event fired when monitor parameter data is updated.
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Event fired when the test is stopped.
        /// </summary>
        event EventHandler TestStopped;

        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// Gets the list of supported monitor parameter IDs.
        /// </summary>
        List<string> SupportedMonitorParametersList { get; }

        /// <summary>
        /// Gets or sets the current test state.
        /// </summary>
        TestState CurrentTestState { get; set; }

        #endregion Public Properties

        #region Members the presenter calls

        /// <summary>
        /// Starts the test with the selected inputs.
        /// </summary>
        void StartExecution();

        /// <summary>
        /// Stops the running test.
        /// </summary>
        void StopExecution();

        /// <summary>
        /// Gets the state of the test as the page shows it: running or idle.
        /// </summary>
        /// <returns>Running or Idle.</returns>
        TestState GetTestState();

        /// <summary>
        /// Handles an operation's failure that the model reported.
        /// </summary>
        /// <param name="error">The failure.</param>
        void HandleRunOperationError(RunOperationEventError error);

        /// <summary>
        /// Takes a monitored value.
        /// </summary>
        /// <param name="parameterId">The parameter's token.</param>
        /// <param name="value">Its value.</param>
        void UpdateMonitorValue(string parameterId, string value);

        #endregion Members the presenter calls
    }
}
