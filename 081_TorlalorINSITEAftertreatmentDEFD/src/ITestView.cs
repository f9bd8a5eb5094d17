using System;
using System.Windows.Forms;

namespace Torlalor.INSITE.AftertreatmentDEFDoserAccuracyTest
{
    /// <summary>
    /// Defines the view of the DEF Doser Accuracy Test
    /// </summary>
    public interface ITestView
    {
        /// <summary>
        /// Updates the status area
        /// </summary>
        void UpdateStatusArea(string status);

        /// <summary>
        /// Initializes the UI headers
        /// </summary>
        void InitializeUI(string statusHeader, string monitorsHeader);

        /// <summary>
        /// Sets the subtitle
        /// </summary>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// Fills a row of the monitor grid
        /// </summary>
        void PopulateMonitorGrid(int row, string displayName, string unit);

        /// <summary>
        /// Updates the value of a row of the monitor grid
        /// </summary>
        void UpdateMonitorGridParameterValue(int row, string value);

        /// <summary>
        /// Shows a pop up dialog
        /// </summary>
        DialogResult ShowPopUp(ButtonType type, string startWarning, string warningHeader);

        /// <summary>
        /// Raised when the view asks whether it can exit
        /// </summary>
        event EventHandler<FuncArgs> CanExitRequested;

        /// <summary>
        /// Raised when the view asks whether the test is active
        /// </summary>
        event EventHandler<FuncArgs> TestActiveRequested;

        /// <summary>
        /// Raised when the user starts the test
        /// </summary>
        event EventHandler OnStartTest;

        /// <summary>
        /// Raised when the user stops the test
        /// </summary>
        event EventHandler OnStopTest;

        /// <summary>
        /// Raised when the UI page is loaded
        /// </summary>
        event EventHandler LoadUIPage;

        /// <summary>
        /// Raised when the UI page is unloaded
        /// </summary>
        event EventHandler UnloadUIPage;

        /// <summary>
        /// Raised when the model is set
        /// </summary>
        event EventHandler<SetModelArgs> SetModel;

        /// <summary>
        /// Raised when the view is initialized
        /// </summary>
        event EventHandler<InitArgs> Initialize;

        /// <summary>
        /// Sets the row count of the monitor grid
        /// </summary>
        void SetMonitorGridRowCount(int rowCount);

        /// <summary>
        /// Updates the header of the monitor grid
        /// </summary>
        void UpdateGridHeader(string parameter, string value, string unit);
    }
}
