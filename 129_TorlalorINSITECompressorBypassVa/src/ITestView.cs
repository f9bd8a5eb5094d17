using System;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.CompressorBypassValveTest
{
    /// <summary>
    /// Defines all the methods in the View class.
    /// </summary>
    public interface ITestView
    {
        #region Delegates

        /// <summary>
        /// Raised when can exit requested.
        /// </summary>
        event Func<bool> CanExitRequested;

        /// <summary>
        /// Raised when test active requested.
        /// </summary>
        event Func<bool> TestActiveRequested;

        /// <summary>
        /// Emitted when start test button pressed.
        /// </summary>
        event Action OnStartTest;

        /// <summary>
        /// Emitted when stop test button pressed.
        /// </summary>
        event Action OnStopTest;

        /// <summary>
        /// Emitted when model is ready to be loaded.
        /// </summary>
        event Action LoadUIPage;

        /// <summary>
        /// Emitted when model will be unloaded.
        /// </summary>
        event Action UnloadUIPage;

        /// <summary>
        /// Attach the view to a model.
        /// </summary>
        event Action<ITestModel> SetModel;

        /// <summary>
        /// Emitted when all default initial payload data is needed (ErrorDisplayValue, registry, etc).
        /// </summary>
        event Action<string, IErrorDisplay, object> Initialize;

        #endregion

        #region Forced Changes


        /// <summary>
        /// Update the DiagnosticsStatus box.
        /// </summary>
        /// <param name="status">new DiagnosticsStatus string</param>
        void UpdateStatusArea(string status);

        #endregion

        /// <summary>
        /// Method to load the UI,used only for title, subtitle, and other static content in UI..
        /// </summary>
        void InitializeUI(string statusHeader, string monitorsHeader);

        /// <summary>
        /// Sets the title of test screen.
        /// </summary>
        /// <param name="title">Title of the screen to be set.</param>
        void SetTitle(string title);

        /// <summary>
        /// Sets the sub title under monitors screen.
        /// </summary>
        /// <param name="subTitle">Sub title to set.</param>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// Populate the Monitor grid with parameter values.
        /// </summary>
        /// <param name="row">number of rows in monitor grid.</param>
        /// <param name="displayName">display name of the parameter</param>
        /// <param name="unit">unit of the parameter.</param>
        void PopulateMonitorGrid(int row, string displayName, string unit);

        /// <summary>
        /// Update value of parameters in the monitor grid.
        /// </summary>
        /// <param name="row">number of rows.</param>
        /// <param name="value">value of the parameter.</param>
        void UpdateMonitorGridParameterValue(int row, string value);

        /// <summary>
        /// Monitor grid row count.
        /// </summary>
        /// <param name="rowCount">row count of monitor grid.</param>
        void SetMonitorGridRowCount(int rowCount);

        /// <summary>
        /// Update Grid header when user query for active build setting.
        /// </summary>
        /// <param name="parameter">parameter value.</param>
        /// <param name="value">value of the parameter.</param>
        /// <param name="unit">unit of the parameter.</param>
        void UpdateGridHeader(string parameter, string value, string unit);

        /// <summary>
        /// Display message.
        /// </summary>
        /// <param name="message">message to display.</param>
        /// <param name="title">title of the message.</param>
        void DisplayPopup(string message, string title);
    }
}
