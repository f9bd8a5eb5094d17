/*
 * Defines the view contract for the DEF pump filter life monitor. Its setters fill in titles,
 * button captions, instructions and grid headers, write monitor and log grid cells by row index,
 * update the status area, and disable the UI or its buttons. Its events tell the listener when to
 * initialize, take a model, load the page or unload.
 */
namespace Torlalor.INSITE.DEFPumpFilterLifeMonitor
{
    using System;

    /// <summary>
    /// Interface for the DEF Pump Filter Life Monitor view.
    /// </summary>
    public interface IFeaturesView
    {
        void SetTitle(string title);

        void SetSubtitle(string subTitle);

        void SetButtonText(string helpButtonText, string resetButtonText, string showButtonText);

        void InitializeUI(string instructionsGridHeader, string instructionText, string statusText);

        void SetMonitorGridHeaders(string monitorGridHeader, string nameCol, string valueCol, string unitCol);

        void SetLogGridHeaders(string logGridHeader, string occurance, string logParam1, string logParam2);

        void DisableUI();

        /// <summary>
        /// This sets the number of monitor grid rows; PopulateMonitorGrid and UpdateMonitorGridData
        /// then address rows by index.
        /// </summary>
        void SetMonitorGridsRowCount(int rowCount);

        void PopulateMonitorGrid(int row, string displayName, string unit);

        /// <summary>
        /// Each log row takes all three cells as strings.
        /// </summary>
        void UpdateLogGridValues(int row, string occurance, string distanceVal, string timeVal);

        void UpdateMonitorGridData(int row, string value);

        void UpdateStatusArea(string status);

        void DisableButtons();

        event EventHandler OnLoadUIPage;

        event EventHandler OnUnload;

        /// <summary>
        /// The ModelArgs passed with this event carry the model that the view hands to its
        /// listener.
        /// </summary>
        event EventHandler<ModelArgs> SetModel;

        event EventHandler<InitArgs> OnInit;
    }
}
