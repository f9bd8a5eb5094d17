using Torlalor.INSITE.CNL.Errors;
using System;

namespace Torlalor.INSITE.LambdaOffsetTableTest
{
    /// <summary>
    /// The Lambda Offset Table view interface exposed by the view
    /// assembly.
    /// </summary>
    public interface ITestView
    {
        /// <summary>
        /// This event is raised when the user requests that the form closes.
        /// Note that the parent always has the final say how the form closes.
        /// </summary>
        event Func<bool> CanExitRequested;

        /// <summary>
        /// This event is raised when the user requests that the test starts.
        /// </summary>
        event Func<bool> TestActiveRequested;

        /// <summary>
        /// Event triggered when the start button is pressed.
        /// </summary>
        event Action OnStartTest;

        /// <summary>
        /// Event triggered when the stop button is pressed.
        /// </summary>
        event Action OnStopTest;

        /// <summary>
        /// Event triggered by the load method of the view.
        /// </summary>
        event Action LoadUIPage;

        /// <summary>
        /// Event triggered by the unload method of the view.
        /// </summary>
        event Action UnloadUIPage;

        /// <summary>
        /// Event triggered by the set model method of the view.
        /// </summary>
        event Action<ITestModel> SetModel;

        /// <summary>
        /// Event triggered by the initialize method of the view.
        /// </summary>
        event Action<string, IErrorDisplay, object> Initialize;

        /// <summary>
        /// Updates the status display in the view.
        /// </summary>
        void UpdateStatusArea(string status);

        /// <summary>
        /// To Initialize UI
        /// </summary>
        void InitializeUI(string statusHeader, string monitorsHeader, string adjustableParameterHeader, string originalValueLabelText, string currentValueLabelText, string newaValueLabelText,
            string applyButtonText, string closedLoopLambdaButtonText, string restoreOriginalValuesButtonText, string coarseLabelText, string fineLabelText, string richLabelText, string leanLabelText,
            string supplyGasMethaneLabelText, string intakeManifoldText, string lambdaOffsetText, string ClearContextMenuText, string restoreOrgvalContextMenu);

        /// <summary>
        /// To Set Title
        /// </summary>
        void SetTitle(string title);

        /// <summary>
        /// To Set Subtitle
        /// </summary>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// Populate Monitor Grid
        /// </summary>
        void PopulateMonitorGrid(int row, string displayName, string value, string unit);

        /// <summary>
        /// populate Adjustable Parameter Grid
        /// </summary>

        void PopulateAdjustableParameterGrid(int row, string displayName, string value, string unit);

        /// <summary>
        /// Popilate Lambda offset Table Grid
        /// </summary>
        void PopulateLambdaOffsetTableGrid(int row, int col, string value);

        /// <summary>
        /// Update Monitor Value
        /// </summary>
        void UpdateMonitorGridParameterValue(int row, string value);

        /// <summary>
        /// Set Closed Loop Lambda Button Text
        /// </summary>
        void SetClosedLoopLambdaButtonText(string text);

        /// <summary>
        /// Get Apply Button State 
        /// </summary>

        bool ApplyButtonState();

        /// <summary>
        /// Method to Clear Change Values when Required
        /// </summary>
        void ClearChanges();


        /// <summary>
        /// To Populate Adjustable Parameter Value
        /// </summary>
        void PopulateAdjParmValues(int row, string originalVal);

        /// <summary>
        /// To Populate Lambda Parameter Value
        /// </summary>
        void PopulateLambdaParmValues(int row, int col, string originalVal);


        /// <summary>
        /// for Setting Monitor Grid Row count
        /// </summary>
        void SetMonitorGridRowCount(int rowCount);

        /// <summary>
        /// For Setting Adjustable Parameter Grid Row Count
        /// </summary>
        void SetAdjustableParameterGridRowCount(int rowCount);

        /// <summary>
        /// For Setting Lambda Offset table Grid Row Count
        /// </summary>
        void SetLambdaOffsetTableGridRowCount(int rowCount);

        /// <summary>
        /// To Show tool tip ( for Lambda offset Table)
        /// </summary>
        void ShowToolTip(string text, int row, int col);
        /// <summary>
        /// Method to Set  Grid Cell Style
        /// </summary>
        void OnMNPAJENdisabled();


        /// <summary>
        /// Event for Perform Closed Loop Lambda Button Action
        /// </summary>
        event Action closedLoopLambdaButton_Click;


        /// <summary>
        /// Method to Show Cconfirmation Message
        /// </summary>
        void OnStopConfirm();

        /// <summary>
        /// To Set Grid Cell Style
        /// </summary>
        void onMNPAJENDisabledStyle();
    }
}
