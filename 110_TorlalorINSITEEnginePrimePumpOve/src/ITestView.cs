using System;

namespace Torlalor.INSITE.EnginePrimePumpOverrideTest
{
    /// <summary>
    /// Test View Interface
    /// </summary>
    public interface ITestView
    {
        /// <summary>
        /// Handle the Close Form Method
        /// </summary>
        event Func<bool> CanExitRequested;

        /// <summary>
        /// Returns the current operation done or not.
        /// </summary>
        event Func<bool> TestActiveRequested;

        /// <summary>
        /// Event occurs when 'Start' test button clicked.
        /// </summary>
        event Action OnStartTest;

        /// <summary>
        /// Event occurs when stop test button clicked.
        /// </summary>
        event Action OnStopTest;

        /// <summary>
        /// Load UI Page
        /// </summary>
        event Action LoadUIPage;

        /// <summary>
        /// UnLoad UI Page
        /// </summary>
        event Action UnloadUIPage;

        /// <summary>
        /// Set Model
        /// </summary>
        event Action<ITestModel> SetModel;

        /// <summary>
        /// Initialize
        /// </summary>
        event Action<string, CNL.Errors.IErrorDisplay, object> Initialize;

        /// <summary>
        /// Update Status Area
        /// </summary>
        /// <param name="status">input - string type of the status</param>
        void UpdateStatusArea(string status);

        /// <summary>
        /// Initializes the UI elements
        /// </summary>
        /// <param name="statusHeader">Header of the Status Area</param>
        /// <param name="monitorsHeader">Header of the Monitors Area</param>
        void InitializeUI(string statusHeader, string monitorsHeader);

        /// <summary>
        /// Set the title of the test.
        /// </summary>
        /// <param name="title">test name</param>
        void SetTitle(string title);

        /// <summary>
        /// Set the subtitle of the test.
        /// </summary>
        /// <param name="subTitle">sub description of the test</param>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// Set row count for the Monitor Grid.
        /// </summary>
        /// <param name="rowCount">row count.</param>
        void SetMonitorGridRowCount(int rowCount);

        /// <summary>
        /// Set Monitor grid column header.
        /// </summary>
        void SetMonitorsGridColumnHeader(string parameterText, string valueText, string unitText);

        /// <summary>
        /// Populate monitors grid.
        /// </summary>
        /// <param name="row">Row number</param>
        /// <param name="displayName">displayName</param>
        /// <param name="unit">Unit</param>
        void PopulateMonitorGrid(int row, string displayName, string unit);

        /// <summary>
        /// Update Monitor Grid parameter value.
        /// </summary>
        /// <param name="row">Row number</param>
        /// <param name="value">value of the parameter</param>
        void UpdateMonitorGridParameterValue(int row, string value);
    }
}
