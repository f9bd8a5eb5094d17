/*
 * Contract for the test screen. User actions reach the presenter as events (start, stop, load,
 * unload, set model, initialize), and the presenter writes status text, progress, monitor rows and
 * result rows back through the methods. Grid methods take row indices, so SetMonitorGridRowCount
 * must size the grid before rows are written.
 */
using Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.Common;
using Torlalor.INSITE.CNL.Errors;
using System;
using System.Windows.Forms;


namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    public interface ITestView
    {
        void UpdateStatusArea(string status);
       void InitializeUI(string statusHeader, string monitorHeader);
        void SetTitle(string title);
        void SetSubtitle(string subTitle);

        // Event Delegates
        event Func<bool> CanExitRequested;
        /// <summary>
        /// For a Func-typed event with several handlers, invoking it returns only the last
        /// handler's result.
        /// </summary>
        event Func<bool> TestActiveRequested;
        event Action OnStartTest;
        event Action OnStopTest;
        event Action LoadUIPage;
        event Action UnloadUIPage;
        event Action<ITestModel> SetModel;
        /// <summary>
        /// Mirrors the parameters of ITestPresenter.Init but types the error display as
        /// IErrorDisplay, which is narrower than object.
        /// </summary>
        event Action<string, IErrorDisplay,object> Initialize;
        DialogResult DisplayWarningMessage(string warningMsgContent, string warningMsgTitle);
       
        /// <summary>
        /// Takes both the formatted text and the raw number, so the two can disagree if a caller
        /// passes mismatched values.
        /// </summary>
        void UpdatePercentCompleted(string percentCompleteString, int percentValue);
        void UpdateMonitorGridParameterValue(int row, string value);
      
        void ShowProgressBar();
        void CloseProgressBar();
        void ShowMarqueeProgressBar();
        void SetMonitorGridRowCount(int rowCount);
        void PopulateMonitorGrid(int row, string displayName,string unit);
        void PopulateTestResultsGrid(int row,Parameter_TestResults Result);    
        void WriteGridHeader(string parameter, string value, string unit);
        void WriteTestResultsGridHeaders(string testResultHeader, string statusMessageHeader, string resultHeader);
        void TogglePrintButtonState(Boolean bEnable);
        void AutosizeTestResultsGridRows();
        void ClearGrid();
    }
}
