using System;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.DEFDoserSystemHeaterTest
{
    /// <summary>
    /// Test view service
    /// </summary>
    public interface ITestView
    {
        #region Methods

        /// <summary>
        /// Updating the Status area
        /// </summary>
        /// <param name="status">Status string</param>
        void UpdateStatusArea(string status);

        /// <summary>
        /// Method to Initialize the User Interface.
        /// </summary>
        /// <param name="statusHeader">Status Header.</param>
        /// <param name="monitorsHeader">Monitor Header.</param>
        void InitializeUI(string statusHeader, string monitorsHeader);

        /// <summary>
        /// Sets the title
        /// Used for the wizard
        /// </summary>
        void SetTitle(string title);

        /// <summary>
        /// Sets the sub title
        /// Used for the wizard
        /// </summary>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// Method to display grid value common for both text and graph.
        /// </summary>
        /// <param name="row">Row of the cell set</param>
        /// <param name="column">Column of the cell set</param>
        /// <param name="displayName">Display name of the grid for the test</param>
        void PopulateMonitorGrid(int row, int column, string displayName);

        /// <summary>
        /// Declares callback property for ExecuteCallbackForCanExitTest
        /// </summary>
        event Func<bool> ExecuteCallbackForCanExitTest;

        /// <summary>
        /// Declares callback property for ExecuteCallbackForIsTestActive
        /// </summary>
        event Func<bool> ExecuteCallbackForIsTestActive;

        /// <summary>
        /// Declares event for OnStartTest
        /// </summary>
        event Action OnStartTest;

        /// <summary>
        /// Declares event for OnStopTest
        /// </summary>
        event Action OnStopTest;

        /// <summary>
        /// Declares event for LoadUIPage
        /// </summary>
        event Action LoadUIPage;

        /// <summary>
        /// Declares event for Unload
        /// </summary>
        event Action Unload;

        /// <summary>
        /// Declares event for SetModel
        /// </summary>
        event Action<ITestModel> SetModel;

        /// <summary>
        /// Declares event for OnInit
        /// </summary>
        event Action<string, IErrorDisplay, object> OnInit;


        /// <summary>
        /// Sets how many monitor grid rows the view shows; the callers have to size it before
        /// writing rows.
        /// </summary>
        void UpdateGridRows(int rows);

        /// <summary>
        /// Sets the state of the check box in the view.
        /// </summary>
        void SetCheckBoxState(bool checkBoxState);

        /// <summary>
        /// Maps a TIS display name to the grid row that holds its monitored values, so updates from
        /// the model land on the right row.
        /// </summary>
        int GetRowIdToUpdateMonitoredData(string tisDisplayName);

        /// <summary>
        /// Method to get tis id to run form selected test
        /// </summary>
        /// <returns>List of TisId</returns>
        List<int> GetTisNameForSelectedTest();

        /// <summary>
        /// Writes one cell; row and column have to be inside the grid size set by UpdateGridRows.
        /// </summary>
        void UpdateMonitorGridParameterValue(int row, int col, string value);
        #endregion
    }
}
