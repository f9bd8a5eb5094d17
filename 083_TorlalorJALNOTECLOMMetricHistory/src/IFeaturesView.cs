/*
 * View contract for the feature screen. The view raises events for reset clicks, page load,
 * unload, init and model assignment for a listener to handle. It also offers setters for the
 * title, button labels, instruction and log grids, the status area, and the key-off and disabled
 * states.
 */
using System;




namespace Torlalor.JALNOTEC.LOMMetricHistory
{
    public interface IFeaturesView
    {
       
        event EventHandler OnResetButtonClicked;
        event EventHandler OnLoadUIPage;
        event EventHandler OnUnload;
        /// <summary>
        /// Unlike the presenter's SetModel method, this is an event carrying ModelArgs.
        /// </summary>
        event EventHandler<ModelArgs> SetModel;
        event EventHandler<InitArgs> OnInit;
        void SetTitle(string title);

        void SetSubtitle(string subTitle);

        void SetButtonText(string helpButtonText, string resetButtonText, string showButtonText);

        void InitializeUI(string instructionsGridHeader, string instructionText, string logGridHeader, string statusText);

        void SetLogGridHeader(int index, string header2, string header3, string header4);

        /// <summary>
        /// Takes a row count, while the per-row update methods below take a row index plus the
        /// strings to show.
        /// </summary>
        void SetUPLogGrid(int rowCount);

        void UpdateLogOccurrence(int row, string displayOccurrence);

        void UpdateLogGridValues(int row, string keyOnTime, string ecmRealTime, string avgLOM);

        void UpdateStatusArea(string status);

        void ShowKeyOffMessage();

        void UpdateUI(string noData);

        void DisableUI();


    }
}
