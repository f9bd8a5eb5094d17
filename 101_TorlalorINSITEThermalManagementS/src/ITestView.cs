using System;

namespace Torlalor.INSITE.ThermalManagementSystemManualDeaeration
{
    /// <summary>
    /// Defines the contract for the test view, including UI update and event methods.
    /// </summary>
    public interface ITestView
    {
        #region Public Methods

        /// <summary>
        /// Updates status area based on the current state
        /// </summary>
        /// <param name="status">Appropriate text to be displayed as status</param>  
        void UpdateStatusArea(string status);

        /// <summary>
        /// Initializes the UI layout with the specified status, monitors, and inputs.
        /// </summary>
        /// <param name="statusHeader">Header for the status area.</param>
        /// <param name="monitorsHeader">Header for the Input Monitors section.</param>
        /// <param name="inputsHeader">Header for the input/pump speed controls.</param>
        void InitializeUI(string statusHeader, string monitorsHeader, string inputsHeader);

        /// <summary>
        /// Sets the main test title.
        /// </summary>
        /// <param name="title">The main title text.</param>
        void SetTitle(string title);

        /// <summary>
        /// Sets the subtitle for the test.
        /// </summary>
        /// <param name="subTitle">The subtitle text.</param>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// Sets the input parameters (pumps 1, 2, 3, 5) with their engineering units.
        /// </summary>
        void SetInputParameters(string pump1, string pump2, string pump3, string pump5,
                                  string pump1Unit, string pump2Unit, string pump3Unit, string pump5Unit);

        /// <summary>
        /// Populate the monitor parameter grid
        /// </summary>
        /// <param name="row">Row index</param>
        /// <param name="displayName">Display name of the parameter</param>
        /// <param name="unit">Parameter value unit</param>
        void PopulateMonitorGrid(int row, string displayName, string unit);

        /// <summary>
        /// Update monitor grid parameter
        /// </summary>
        /// <param name="row">Row index</param>
        /// <param name="value">New parameter value</param>
        void UpdateMonitorGridParameterValue(int row, string value);
        #endregion Public Methods

        #region Public Events
        /// <summary>
        /// Event to handle system exit if test is running
        /// </summary>
        event EventHandler<FuncArgs> CanExitRequested;

        /// <summary>
        /// Event to check if test currently running
        /// </summary>
        event EventHandler<FuncArgs> TestActiveRequested;

        /// <summary>
        /// Event to signal presenter to start the test.
        /// </summary>
        event EventHandler OnStartTest;

        /// <summary>
        /// Event to signal presenter to stop the test.
        /// </summary>
        event EventHandler OnStopTest;

        /// <summary>
        /// Event to signal presenter to load the UI page.
        /// </summary>
        event EventHandler LoadUIPage;

        /// <summary>
        /// Event to signal presenter to unload the UI page.
        /// </summary>
        event EventHandler UnloadUIPage;

        /// <summary>
        /// Event to set the model and attach event handlers.
        /// </summary>
        event EventHandler<SetModelArgs> SetModel;

        /// <summary>
        /// Event to initialize the view with registry settings and kernel.
        /// </summary>
        event EventHandler<InitArgs> Initialize;
        #endregion Public Events

        /// <summary>
        /// Populate the parameter grid with the required rows
        /// </summary>
        /// <param name="rowCount">The number of rows to be populated</param>
        void SetMonitorGridRowCount(int rowCount);

        /// <summary>
        /// Updates the grid header
        /// </summary>
        /// <param name="parameter">Parameter name column text to be displayed in the grid's header</param>
        /// <param name="value">Value column text to be displayed in the grid's header</param>
        /// <param name="unit">Unit column text to be displayed in the grid's header</param>
        void UpdateGridHeader(string parameter, string value, string unit);

        /// <summary>
        /// Retrieves the selected inputs from the view.
        /// </summary>
        /// <param name="pump1SpeedCmd">Output for Pump 1 Speed Command.</param>
        /// <param name="pump2SpeedCmd">Output for Pump 2 Speed Command.</param>
        /// <param name="pump3SpeedCmd">Output for Pump 3 Speed Command.</param>
        /// <param name="pump5SpeedCmd">Output for Pump 5 Speed Command.</param>
        void GetSelectedInputs(out string pump1SpeedCmd, out string pump2SpeedCmd, out string pump3SpeedCmd, out string pump5SpeedCmd);

        /// <summary>
        /// Changes the input state (true/false)
        /// </summary>
        /// <param name="state">True to enable, false to disable</param>
        void ChangeInputsState(bool state);

        #region Members the presenter calls

        /// <summary>
        /// Shows or hides the icon that tells the test is running.
        /// </summary>
        /// <param name="state">True while the test runs</param>
        void UpdateStartIcon(bool state);

        /// <summary>
        /// Shows the progress bar that runs while the test does.
        /// </summary>
        void ShowProgressBar();

        /// <summary>
        /// Hides the progress bar.
        /// </summary>
        void HideProgressBar();

        /// <summary>
        /// Asks the presenter, through EnableInput, to enable the inputs again.
        /// </summary>
        void RequestEnableInput();

        /// <summary>
        /// Event to initialize the presenter with registry settings, error display and kernel.
        /// </summary>
        event EventHandler<InitArgs> Init;

        /// <summary>
        /// Event fired when the model reports an error.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Event fired when an operation of the model has failed.
        /// </summary>
        event EventHandler<RunOperationEventArgs> RunOperation;

        /// <summary>
        /// Event fired when the status of the test has changed.
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// Event fired when a monitored value has changed.
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Event to hide the progress bar.
        /// </summary>
        event EventHandler<EventArgs> HideProgress;

        /// <summary>
        /// Event to show the progress bar.
        /// </summary>
        event EventHandler<EventArgs> ShowProgress;

        /// <summary>
        /// Event to enable the inputs; the presenter answers whether they are.
        /// </summary>
        event EventHandler<FuncArgs> EnableInput;

        /// <summary>
        /// Event to disable the inputs; the presenter answers whether they are.
        /// </summary>
        event EventHandler<FuncArgs> DisableInput;

        /// <summary>
        /// Event fired after the start or stop operation has run.
        /// </summary>
        event EventHandler<EventArgs> PostRunOperation;

        /// <summary>
        /// Event fired before the start or stop operation runs.
        /// </summary>
        event EventHandler<EventArgs> PreRunOperation;

        /// <summary>
        /// Event fired when the page unloads.
        /// </summary>
        event EventHandler<EventArgs> Unload;

        #endregion Members the presenter calls
    }
}
