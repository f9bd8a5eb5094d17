/*
 * Declares the view side of the page: methods that set titles, show status text, caution and
 * warning dialogs and fill the monitor grid, and events the view raises for start, stop, page load
 * and unload, model attach and initialisation.
 */
using System;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.AftSCRSystemCleaningTest
{
    public interface ITestView
    {
        void UpdateStatusArea(string status);
        void InitializeUI(string statusHeader, string monitorsHeader, string monitorHeaderName, string monitorHeaderValue, string monitorHeaderUnits);
        void SetTitle(string title);
        void SetSubtitle(string subTitle);
        void DisplayCautionMessage(string cautionMessage, string cautionMessageHeader);
        DialogResult DisplayWarningMessage(string startWarning, string warningHeader);
        void PopulateMonitorGrid(int row, string displayName, string unit);
        void UpdateMonitorGridParameterValue(int row, string value);
        void SetMonitorGridRowCount(int rowCount);
        /// <summary>
        /// When several handlers are attached to a Func&lt;bool&gt; event, raising it returns only
        /// the last handler's result.
        /// </summary>
        event Func<bool> CanExitRequested;
        event Func<bool> TestActiveRequested;

        event Action OnStartTest;
        event Action OnStopTest;

        event Action LoadUIPage;
        event Action UnloadUIPage;
        event Action<ITestModel> SetModel;
        event Action<string, IErrorDisplay, object> Initialize;
    }
}
