using System;

namespace Torlalor.INSITE.CoolantThermostatActuatorTest
{
    /// <summary>
    /// Public Interface
    /// Provide interactions with XML will be completed through SCIL parameters.
    /// </summary>
    public interface ITestView
    {
        /// <summary>
        /// Event to start test
        /// </summary>
        event EventHandler OnStartTest;

        /// <summary>
        /// Event to stop test
        /// </summary>
        event EventHandler OnStopTest;

        /// <summary>
        /// Event to load Flash UI page
        /// </summary>
        event EventHandler LoadUIPage;

        /// <summary>
        /// Event to unload uI page
        /// </summary>
        event EventHandler Unload;

        /// <summary>
        /// This is the counterpart of the presenter's SetModel. Like every input in this interface,
        /// it is an event, so the view depends on neither the presenter nor the model. Whoever
        /// subscribes decides what is done with the model passed in SetModelArgs.
        /// </summary>
        event EventHandler<SetModelArgs> SetModel;

        /// <summary>
        /// This is the counterpart of the presenter's Init. Init takes a registry key path plus the
        /// error display handler and the kernel, both typed as object. Those two are only checked
        /// at run time when they are used, not where the view raises this event.
        /// </summary>
        event EventHandler<InitArgs> OnInit;

        /// <summary>
        /// Occurs on UI change to get state of Is Test Active
        /// </summary>
        event EventHandler<FuncArgs> ExecuteCallbackForIsTestActive;

        /// <summary>
        /// Occurs on UI change to get state of Can Close Button
        /// </summary>
        event EventHandler<FuncArgs> ExecuteCallbackForCanExitTest;

        /// <summary>
        /// Calling the view to Initialize all the fields
        /// </summary>
        /// <param name="statusHeader">Test Status Header</param>
        /// <param name="monitorsHeader">Test Monitor Header</param>
        void InitializeUI(string statusHeader,
                          string monitorsHeader);

        /// <summary>
        /// Sets the title and subtitle.
        /// </summary>
        void SetTitleAndSubtitle(string title,
                                 string subTitle);

        /// <summary>
        /// Updates the Monitor Display.
        /// </summary>
        /// <param name="row">Index of the row to be added.</param>
        /// <param name="displayName">Name of the Display</param>
        /// <param name="unit">Units to be displayed</param>
        void PopulateMonitorGrid(int row, string displayName, string unit);

        /// <summary>
        /// To update the value for Monitor Grid
        /// </summary>
        /// <param name="row">Row Count</param>
        /// <param name="value">String Value</param>
        void UpdateMonitorGridParameterValue(int row, string value);

        /// <summary>
        /// To update the status window of the coolant thermostat actuator test
        /// </summary>
        /// <param name="status">update Text Area of the Status grid</param>
        void UpdateStatusArea(string status);

        /// <summary>
        /// To set the monitor grid row count
        /// </summary>
        /// <param name="rowCount">Rowcount Index</param>
        void SetMonitorGridRowCount(int rowCount);

        /// <summary>
        /// To update the grid header strings
        /// </summary>
        /// <param name="parameter">Parameter String</param>
        /// <param name="value">Value</param>
        /// <param name="unit">Unit</param>
        void UpdateGridHeader(string parameter, string value, string unit);
    }
}
