using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.JALNOTEC.CNL.Errors;

namespace Torlalor.JALNOTEC.DEFDoserPumpOverrideTest
{
    /// <summary>
    /// Interface for the Test View
    /// </summary>
    public interface ITestView
    {
        /// <summary>
        /// Delegate used to check buttons state for the current test
        /// </summary>
        event Func<bool> ExecuteCallbackForCanExitTest;

        /// <summary>
        /// Delegate used to check buttons state for the next test
        /// </summary>
        event Func<bool> ExecuteCallbackForIsTestActive;

        /// <summary>
        /// An event use to run the TIS going down a degree of complexity with the parameters
        /// </summary>
        event Action OnStartTest;

        /// <summary>
        /// An event use to notify the JALNOTEC server that the user clicked cancel
        /// </summary>
        event Action OnStopTest;

        /// <summary>
        /// An event use to notify the JALNOTEC server when the page has been loaded
        /// </summary>
        event Action LoadUIPage;

        /// <summary>
        /// Unassociates event handlers when the test page loses focus
        /// </summary>
        event Action Unload;

        /// <summary>
        /// An event use to set test testmodel to the testcontroller
        /// </summary>
        event Action<ITestModel> SetModel;

        /// <summary>
        /// An event use to initialize tests
        /// </summary>
        event Action<string, IErrorDisplay, object> OnInit;

        /// <summary>
        /// An event use to notify the controller that the choice of tests has changed
        /// </summary>
        event EventHandler CellChanged;

        /// <summary>
        /// The page's parameter interface of the common layer (the ECU data service of its helper)
        /// </summary>
        object CNLParameters { get; }

        /// <summary>
        /// The page's localized string provider, over the test's texts
        /// </summary>
        ILocalizedStringProvider CNLStringLocalizer { get; }

        /// <summary>
        /// To ensure that the precondition columns are populated even when all red X marks are shown before show button is activated.
        /// </summary>
        /// <param name="checkBoxState">checkBoxState</param>
        void SetCheckBoxState(bool checkBoxState);

        /// <summary>
        /// Update content of status header in the view
        /// </summary>
        /// <param name="status">status</param>
        void UpdateStatusArea(string status);

        /// <summary>
        /// Initializes the UI 
        /// </summary>
        /// <param name="statusHeader">status string</param>
        /// <param name="monitorsHeader">monitors header string</param>
        void InitializeUI(string statusHeader, string monitorsHeader);

        /// <summary>
        /// GetList of TIS Name for the selected test model
        /// </summary>
        /// <returns>List of TIS name</returns>
        List<int> GetTisNameForSelectedTest();

        /// <summary>
        /// Sets the Title for the test
        /// </summary>
        /// <param name="title">title of the Test</param>
        void SetTitle(string title);

        /// <summary>
        /// Sets Subtitle for the Test
        /// </summary>
        /// <param name="subTitle">Subtitle of the Test</param>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// Displays the caution message in UI
        /// </summary>
        /// <param name="cautionMessage">Caution Message for Tests</param>
        /// <param name="cautionMessageHeader">Caution Message Header</param>
        void DisplayCautionMessage(string cautionMessage, string cautionMessageHeader);

        /// <summary>
        /// To display the Warning Message
        /// </summary>
        /// <param name="startWarning">warning Message</param>
        /// <param name="warningHeader">warning Message header</param>
        /// <returns> displays dialog Result</returns>
        DialogResult DisplayWarningMessage(string startWarning, string warningHeader);

        /// <summary>
        /// Populates monitor grid for non-supported tis ids
        /// </summary>
        /// <param name="row">row of the grid</param>
        /// <param name="column">column of the grid</param>
        /// <param name="displayName">display name</param>
        void PopulateMonitorGrid(int row, int column, string displayName);

        /// <summary>
        /// Updates monitor grid parameter values 
        /// </summary>
        /// <param name="row">row of the grid</param>
        /// <param name="col">colm of the grid</param>
        /// <param name="value">grid value</param>
        void UpdateMonitorGridParameterValue(int row, int col, string value);

        /// <summary>
        /// Updates grids rows
        /// </summary>
        /// <param name="rows">rows of monitor</param>
        void UpdateGridRows(int rows);

        /// <summary>
        /// Get Row Id to Update Monitored Data for Grid
        /// </summary>
        /// <param name="tisDisplayName">tisDisplayName</param>
        /// <returns>Row Num to Update Monitored Data for Grid</returns>
        int GetRowIdToUpdateMonitoredData(string tisDisplayName);
    }
}
