using System;

namespace Torlalor.INSITE.IntakeThrottleActuatorTest
{
    /// <summary>
    /// View contract: the presenter fills the status area and monitor grid, and the view raises
    /// events for user actions and page lifecycle.
    /// </summary>
    public interface ITestView
    {/// <summary>
     /// Update the Status Area of the UI
     /// </summary>
     /// <param name="status"></param>
        void UpdateStatusArea(string status);

        /// <summary>
        /// Set the section headers for the UI
        /// </summary>
        /// <param name="statusHeader"></param>
        /// <param name="monitorsHeader"></param>
        void InitializeUI(string statusHeader, string monitorsHeader);

        /// <summary>
        /// Set the Title for the UI
        /// </summary>
        /// <param name="title"></param>
        void SetTitle(string title);

        /// <summary>
        ///  Set the SubTitle for the UI
        /// </summary>
        /// <param name="subTitle"></param>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// Populates the monitor parameters grid with parameters that were found
        /// </summary>
        /// <param name="row"></param>
        /// <param name="displayName"></param>
        /// <param name="unit"></param>
        void PopulateMonitorGrid(int row, string displayName, string unit);

        /// <summary>
        /// Updates the monitor parameter grid with the values of the monitor parameters.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="value"></param>
        void UpdateMonitorGridParameterValue(int row, string value);

        /// <summary>
        /// Specifies whether the user can exit the test at any time.
        /// </summary>
        event EventHandler<FuncArgs> CanExitRequested;

        /// <summary>
        /// Specifies whether there are any other INSITE Applications that are running
        /// and cannot exist alongside current application.
        /// </summary>
        event EventHandler<FuncArgs> TestActiveRequested;

        /// <summary>
        /// Specifies that the user clicked the 'Start' button.
        /// </summary>
        event EventHandler OnStartTest;

        /// <summary>
        /// Specifies that the user clicked the 'Stop' button.
        /// </summary>
        event EventHandler OnStopTest;

        /// <summary>
        /// Specifies that the INSITE has loaded the UI page.
        /// </summary>
        event EventHandler LoadUIPage;

        /// <summary>
        /// Specifies that the INSITE UI page is about to get unloaded.
        /// </summary>
        event EventHandler UnloadUIPage;

        /// <summary>
        /// Requests that the model be set.
        /// </summary>
        event EventHandler<SetModelArgs> SetModel;

        /// <summary>
        /// Carries the initialization arguments that the presenter receives in Init.
        /// </summary>
        event EventHandler<InitArgs> Initialize;

        /// <summary>
        /// Sets the Monitor Grid row count that is required for the test.
        /// </summary>
        /// <param name="rowCount"></param>
        void SetMonitorGridRowCount(int rowCount);

        /// <summary>
        /// Update the Grid header to parameter, value and unit
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="value"></param>
        /// <param name="unit"></param>
        void UpdateGridHeader(string parameter, string value, string unit);
    }
}
