using Torlalor.INSITE.CNL.Errors;
using System;

namespace Torlalor.INSITE.EngineFuelSupplyPumpOverrideTest
{
    /// <summary>
    /// TestView provides all of the functionalities to show and handle messages displayed on the INSITE user interface.
    /// </summary>
    public interface ITestView
    {
        /// <summary>
        /// Sets the Status Area Text in instructions Text box
        /// </summary>
        /// <param name="status">text</param>
        void UpdateStatusArea(string status);

        /// <summary>
        /// Initialize UI controls for monitor and status headers
        /// </summary>
        /// <param name="statusHeader">Status Header</param>
        /// <param name="monitorsHeader">Monitor Header</param>
        /// <param name="monitorHeaderName">Monitor Column Header</param>
        /// <param name="monitorHeaderValue">Value Column Header</param>
        /// <param name="monitorHeaderUnits">Units Column Header</param>
        void InitializeUI(string statusHeader, string monitorsHeader, string monitorHeaderName, string monitorHeaderValue, string monitorHeaderUnits);

        /// <summary>
        /// Sets the Title for the view
        /// </summary>
        /// <param name="title">Title</param>
        void SetTitle(string title);

        /// <summary>
        /// Sets the Sub Title for the view
        /// </summary>
        /// <param name="subTitle">Subtitle</param>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// Sets Parameter Name and Value Headers for Grid
        /// </summary>
        /// <param name="row">Row</param>
        /// <param name="displayName">DisplayName</param>
        /// <param name="unit">Unit</param>
        void PopulateMonitorGrid(int row, string displayName, string unit);

        /// <summary>
        /// Updates parameter value to Grid control
        /// </summary>
        /// <param name="row">Row</param>
        /// <param name="value">Value</param>
        void UpdateMonitorGridParameterValue(int row, string value);

        /// <summary>
        /// Event for when test can be exited
        /// </summary>
        event Func<bool> CanExitRequested;

        /// <summary>
        /// Event to get the test active flag
        /// </summary>
        event Func<bool> TestActiveRequested;

        /// <summary>
        /// Event that is invoked when the test is started.
        /// </summary>
        event System.Action OnStartTest;

        /// <summary>
        /// Event that is invoked when the test is stopped.
        /// </summary>
        event System.Action OnStopTest;

        /// <summary>
        /// This evenet is raised on launch of Test / UI
        /// </summary>
        event System.Action LoadUIPage;

        /// <summary>
        /// This event is raised on unload of Test / UI
        /// </summary>
        event System.Action UnloadUIPage;

        /// <summary>
        /// Set model
        /// </summary>
        event System.Action<ITestModel> SetModel;

        /// <summary>
        /// This event is raised when test is initiated
        /// </summary>
        event System.Action<string, IErrorDisplay, object> Initialize;

        /// <summary>
        /// Event to implement dynamic rows for monitor grid
        /// </summary>
        /// <param name="rowCount">Number of rows</param>
        void SetMonitorGridRowCount(int rowCount);
    }
}
