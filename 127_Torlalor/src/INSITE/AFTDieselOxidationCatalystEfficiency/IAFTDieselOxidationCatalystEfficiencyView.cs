namespace Torlalor.INSITE.AFTDieselOxidationCatalystEfficiency
{
    #region Using Directives
    using System;

    using Torlalor.INSITE.CNL.Errors;
    using Torlalor.JALNOTEC.AFTDieselOxidationCatalystEfficiency;
    #endregion

    /// <summary>
    /// Defines the interface for the AFT Diesel Oxidation Catalyst Efficiency View.
    /// </summary>
    public interface IAFTDieselOxidationCatalystEfficiencyView
    {
        #region Methods
        //CNL Presenter lifecycle events like OnInit and OnUnload
        void SetTitle(String title);
        void SetSubtitle(String subTitle);
        void SetGroupBoxHeader ( String historyLogHeader );
        void SetButtonText ( string helpButtonText );
        /// <summary>
        /// The row index addresses one log entry, so occurrence, time and value for an entry are
        /// written with the same row.
        /// </summary>
        void UpdateLogOccurrence(int row, String displayOccurrence);
        /// <summary>
        /// Time and value are passed as Object, leaving their text form to the view.
        /// </summary>
        void UpdateLogParamTime(int row, Object displayTime);
        void UpdateLogParamValue(int row, Object calValue);

        /// <summary>
        /// Shows the ECM's part number and name as one text.
        /// </summary>
        void DisplayECMPartNumberAndName(String partNumberAndName);
        void SetStatusIndicator(ControlPanelIndicatorType indicatorType);
        /// <summary>
        /// The history log grid: run time, then calibration value.
        /// </summary>
        AFTDOCDEfficiencyDataGridView AFTDOCDEfficiencyDataGridViewObj { get; }
        /// <summary>
        /// Adds one row to the history log grid, its cells in the grid's column order.
        /// </summary>
        void WriteRows(String[] row);
        /// <summary>
        /// Has the history log grid drawn again.
        /// </summary>
        void Invalid();
        void HideHelp();

        event EventHandler ReadADOCDEfficiencyClick;
        event EventHandler CloseHelpClick;
        /// <summary>
        /// The read button of the help panel.
        /// </summary>
        event EventHandler HelpReadADOCDEfficiencyClick;

        

        event Action OnLoadUIPage;
         event Action OnUnload;
        /// <summary>
        /// Set Model is handled differently for views due to the fact that
        /// VB forms do not have an event raised on the newing of the form
        /// </summary>
        event Action<IAFTDieselOxidationCatalystEfficiencyModel> SetModel;
        /// <summary>
        /// Carries the same three values the presenter's Init takes (registry key path, error
        /// display, kernel), but types the error display as IErrorDisplay where Init takes Object.
        /// </summary>
        event Action<String, IErrorDisplay, Object> OnInit;
        #endregion
    }
}
