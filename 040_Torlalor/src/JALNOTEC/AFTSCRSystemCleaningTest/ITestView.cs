using Torlalor.INSITE.CNL.Errors;
using System;
using System.Collections.Generic;

namespace Torlalor.JALNOTEC.AFTSCRSystemCleaningTest
{
    /// <summary>
    /// Responsible for displaying the test's user interface. Handles events within the view for time refresh and
    /// start and stop button presses. Provides state information to the caller to determine whether the test is
    /// in a busy state that prevents navigation or test cell closure. Provides state information to the presenter
    /// to indicate that re-enable is possible. Sets test cell registry key path so help functionality can set the
    /// last help id within the registry. Set test properties (title and subtitle).
    /// </summary>
    public interface ITestView
    {
        #region Methods
        /// <summary>
        /// Update Test status label value along with the time left label
        /// </summary>
        /// <param name="status">Updated status value</param>
        void UpdateStatusArea(string status,bool isAft1Stopped, bool isTestDisable = false);

        /// <summary>
        /// Sets the header texts for the status and monitor areas and the labels for both
        /// aftertreatment units. It runs once when the page loads, before any grid is populated, so
        /// the grids have their captions in place.
        /// </summary>
        void InitializeUI(string statusHeader, string monitorsHeader, string aftertreatment1, string aftertreatment2);

        /// <summary>
        /// Set the Test's Title
        /// </summary>
        /// <param name="title">title supplied by the database</param>
        void SetTitle(string title);

        /// <summary>
        /// Set the Test's SubTitle
        /// </summary>
        /// <param name="subTitle">subTitle supplied by the database</param>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// Monitor rows population, repeated twice for aft1 and aft2 guide rows till latest test point is reached, by the results recorded on the database.
        /// </summary>
        /// <param name="row">Iterator used to identify number of rows that exist in the grid</param>
        /// <param name="displayName">Display name corresponding to which the parameter value is read</param>
        /// <param name="unit">Unit name for the parameter</param>
        void PopulateMonitorGrid(int row, String displayName, String unit);


        /// <summary>
        /// AFT1 grid population, called by Test Model and repeated till latest test point is reached, by the results recorded on the database.
        /// </summary>
        /// <param name="row">Iterator used to identify number of rows that exist in the grid</param>
        /// <param name="displayName">Display name corresponding to which the parameter value is read</param>
        /// <param name="unit"> Unit name for the parameter</param>
        void PopulateAFT1MonitorGrid(int row, String displayName, string unit);

        /// <summary>
        /// Aft2 grid Population is done, by the results recorded on the database.
        /// </summary>
        /// <param name="row">Iterator used to identify number of rows that exist in the grid</param>
        /// <param name="displayName">Display name corresponding to which the parameter value is read</param>
        /// <param name="unit">Unit name for the parameter</param>
        void PopulateAFT2MonitorGrid(int row, String displayName, string unit);
        /// <summary>
        /// Monitor grid Update is done only 
        /// </summary>
        /// <param name="row">Iterator used to identify number of rows that exist in the grid</param>
        void UpdateMonitorGridParameterValue(int row, String value);

        /// <summary>
        /// Aft1 grid Update is done, based on the test point received
        /// </summary>
        /// <param name="row">Iterator used to identify number of rows that exist in the grid</param>
        void UpdateAFT1GridParameterValue(int row, String value);

        /// <summary>
        /// Aft2 grid Update is done, based on the test point received
        /// </summary>
        /// <param name="row">Iterator used to identify number of rows that exist in the grid</param>
        void UpdateAFT2GridParameterValue(int row, String value);
        #endregion

        #region Events

        /// <summary>
        /// Raised when the status of ActiveTest changes.
        /// </summary>
        event Func<Boolean> CanExitRequested;

        /// <summary>
        /// Raised when the status of ActiveTest changes.
        /// </summary>
        event Func<Boolean> TestActiveRequested;


        /// <summary>
        /// Raised when the start test button is initiated.
        /// </summary>
        event Action OnStartTest;

        /// <summary>
        /// Raised when the stop test button is initiated.
        /// </summary>
        event Action OnStopTest;

        /// <summary>
        /// Raised when the Load test page button is initiated.
        /// </summary>
        event Action LoadUIPage;

        /// <summary>
        /// Raised when the Unload test page button is initiated.
        /// </summary>
        event Action UnloadUIPage;

        
        /// <summary>
        /// Raised when the Model is set
        /// </summary>
        event Action<ITestModel> SetModel;

        
        /// <summary>
        /// Raised when the Model is set from View
        /// </summary>
        event Action<string, IErrorDisplay, Object> Initialize;

        #endregion


        /// <summary>
        /// Enables Combobox when ready for test to start
        /// </summary>
        /// <param name="aftSCRSytemCleaning">List of drop down combo's to be displayed</param>
        void SetComboBox(List<string> aftSCRSytemCleaning);

        /// <summary>
        /// Sets the Grid Header combination texts to be displayed on UI
        /// </summary>
        /// <param name="parameter">Parameter text</param>
        /// <param name="value">Values text</param>
        /// <param name="units">Units text</param>
        void SetMonitorGridHeader(String parameter, String value, String units);

        /// <summary>
        /// Sets what all the records exist on the database
        /// </summary>
        /// <param name="rowCount">Count of the number of records exist on database</param>
        void SetMonitorGridRowCount(int rowCount);
        

        /// <summary>
        /// gets the selected index from the combo box
        /// </summary>
        /// <returns>index value</returns>
        int GetSelectedIndexFromComboBox();

        /// <summary>
        /// Writes a status message into the area for the second aftertreatment unit. This keeps the
        /// two units' messages apart while both are tested at once; UpdateStatusArea covers the
        /// first unit.
        /// </summary>
        void updateAft2Statusarea(string status);

        /// <summary>
        /// Sets whether the unit selection combo box can be used. It is disabled while a test runs
        /// so the selected index cannot change between start and stop. Despite the parameter name,
        /// callers must check in the implementation which value disables the box.
        /// </summary>
        void DisableComboBox(bool isEnabled);

        /// <summary>
        /// Shows a warning dialog with a title, a message and a time-remaining label and value. The
        /// warning stays open until CloseWarningPopUpDialog is called, so every path that ends the
        /// warning must close it.
        /// </summary>
        void SetPopUpDialog(string title, string warningMessage, string timeRemaingLabel, string timeRemaingTextValue);

        /// <summary>
        /// Shows or hides the second unit's monitor grid. It should be turned off when only one
        /// unit is supported or selected, so no stale values appear.
        /// </summary>
        void EnableAft2Grid(bool value);

        /// <summary>
        /// Shows or hides the first unit's monitor grid, for the same reason as the second unit's
        /// grid.
        /// </summary>
        void EnableAft1Grid(bool value);

        /// <summary>
        /// Closes the dialog opened by SetPopUpDialog. It must be safe to call when no dialog is
        /// open, because stop and error paths may both call it.
        /// </summary>
        void CloseWarningPopUpDialog();

        /// <summary>
        /// Fills the unit drop-down from the supported aftertreatment configuration. For example,
        /// Aft1 offers a single unit, while both lets the user choose either unit or both.
        /// </summary>
        void setDropDown(SupportedAft aft);

        /// <summary>
        /// Turns the start button on or off.
        /// </summary>
        void EnableStartButton(bool value);

        /// <summary>
        /// Whether the start button can be used.
        /// </summary>
        bool StartBtnEnabled { get; set; }

        /// <summary>
        /// Whether the stop button can be used.
        /// </summary>
        bool IsStopAFTVisible { get; set; }

        /// <summary>
        /// Whether a test runs; a running test keeps the page open.
        /// </summary>
        bool IsTestRunning { get; set; }

        /// <summary>
        /// The text of the page's status strip.
        /// </summary>
        string StatusStripText { get; set; }

        /// <summary>
        /// Shows a value in the row of its parameter, in the monitor grid or the grid of the
        /// aftertreatment under test; with a display name, that name goes into the row too.
        /// </summary>
        void SetValue(string parameterId, string value);

        void SetValue(string displayName, string parameterId, string value);

        /// <summary>
        /// Shows an SCR intake temperature (or its target) of the first or, once it has stopped,
        /// the second aftertreatment.
        /// </summary>
        void SetIntakeValue(bool isAft1Stopped, string parameterId, string value);

        /// <summary>
        /// Shows the model's time left until the minimum test time.
        /// </summary>
        void UpdateStartRemainingTime();

        /// <summary>
        /// Clears the values of the monitor and aftertreatment grids.
        /// </summary>
        void ClearMonitorGrid();

        /// <summary>
        /// Whether the SCR intake temperature, the SCR temperature, the hydrocarbon level and the
        /// elapsed time are still wanted from the running test.
        /// </summary>
        bool IsIntakeRequired { get; set; }

        bool IsSCRRequired { get; set; }

        bool IsCummulativeHCRequired { get; set; }

        bool IsElapsedTimeRequired { get; set; }

        /// <summary>
        /// Set once an SCR intake temperature within the target range has been shown.
        /// </summary>
        bool IsSCRParamUploaded { get; set; }

        /// <summary>
        /// Set once the SCR temperature is within its target range.
        /// </summary>
        bool IsTemperatureVisible { get; set; }

        /// <summary>
        /// Set once an elapsed time has been shown.
        /// </summary>
        bool IsOutputPageUploaded { get; set; }
    }
}
