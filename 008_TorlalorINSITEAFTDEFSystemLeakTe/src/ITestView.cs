using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using C1.Win.C1FlexGrid;

namespace Torlalor.INSITE.AFTDEFSystemLeakTest
{
    /// <summary>
    /// ITestView interface for AFT DEF System Test
    /// </summary>
    public interface ITestView
    {
        /// <summary>
        /// UpdateStatusArea
        /// </summary>
        /// <param name="status"></param>
        void UpdateStatusArea(string status);

        /// <summary>
        /// InitializeUI method to initialize the UI page
        /// </summary>
        /// <param name="statusHeader"></param>
        /// <param name="monitorsHeader"></param>
        void InitializeUI(string statusHeader, string monitorsHeader);

        /// <summary>
        /// GetTisNameForSelectedTest
        /// </summary>
        /// <returns></returns>
        List<int> GetTisNameForSelectedTest();

        /// <summary>
        /// SetTitle 
        /// </summary>
        /// <param name="title"></param>
        void SetTitle(string title);

        /// <summary>
        /// SetSubtitle method is to update the subtitle in UI
        /// </summary>
        /// <param name="subTitle"></param>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// PopulateMonitor method for populating the Monitor grid
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="displayName"></param>
        void PopulateMonitorGrid(int row, int column, string displayName);

        /// <summary>
        /// UpdateMonitorGrid method for dynamically updating the monitor grid in the UI
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="value"></param>
        void UpdateMonitorGridParameterValue(int row, int col, string value);

        /// <summary>
        /// UpdateGridRows method for updating grid rows
        /// </summary>
        /// <param name="rows"></param>
        void UpdateGridRows(int rows);

        /// <summary>
        /// GetRowIdtoUpdateMonitoredData
        /// </summary>
        /// <param name="tisDisplayName"></param>
        /// <returns>return int RowID</returns>
        int GetRowIdToUpdateMonitoredData(string tisDisplayName);

        /// <summary>
        /// These events are raised by the view and handled by the controller. With several handlers
        /// on a Func&lt;bool&gt; event, the caller receives only the last handler's result.
        /// </summary>
        event Func<bool> ExecuteCallbackForCanExitTest;
        event Func<bool> ExecuteCallbackForIsTestActive;
        /// <summary>
        /// The view has no Start or Stop methods of its own. Button actions reach the controller
        /// only through these events.
        /// </summary>
        event Action OnStartTest;
        event Action OnStopTest;
        event Action LoadUIPage;
        event Action Unload;
        event Action<ITestModel> SetModel;
        /// <summary>
        /// The second argument is typed IErrorDisplay here but object in ITestController.Init, so a
        /// handler can pass it straight through.
        /// </summary>
        event Action<string, IErrorDisplay, object> OnInit;

        /// <summary>
        /// Timing and StopTimer are separate calls, so every path that ends the test must call
        /// StopTimer.
        /// </summary>
        void SetCheckBoxState(Boolean checkBoxState);
        void Timing();

        void StopTimer();

        /// <summary>
        /// Write-only: the view's primed state cannot be read back through this interface.
        /// </summary>
        bool PrimerdState { set; }

        /// <summary>
        /// Takes the same bool shape as ITestController.DisplayStoppedState.
        /// </summary>
        event Action<Boolean> DisplayStartButtonEnable;
    }
}
