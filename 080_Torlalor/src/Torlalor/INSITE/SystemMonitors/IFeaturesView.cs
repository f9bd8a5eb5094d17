using System;
using Torlalor.INSITE.CNL.Errors;
using System.Collections.Generic;

namespace Torlalor.INSITE.SystemMonitors
{
    /// <summary>Interface for Features UI.</summary>
    public interface IFeaturesView
    {
        /// <summary>Event to Load the view.</summary>
        event Action OnLoadUIPage;

        /// <summary>To update the model which contains application logic and external data sources.</summary>
        event Action<IFeaturesModel> SetModel;

        /// <summary>To display UI fields.</summary>
        event Action<string, IErrorDisplay, object> OnInit;

        /// <summary>Event to close the view.</summary>
        event Action OnUnload;

        /// <summary>Update Feature's monitor grid with parameter value.</summary>
        /// <param name="row">Current row to be updated.</param>
        /// <param name="value">parameter value for diaply.</param>
        void UpdateGridData(int row, string value);

        /// <summary>Set Title of the view.</summary>
        /// <param name="title">Application title.</param>
        void SetTitle(string title);

        /// <summary>Set Subtitle of the view.</summary>
        /// <param name="subTitle">Application subTitle.</param>
        void SetSubtitle(string subTitle);

        /// <summary>Sets the help and print icon text.</summary>
        /// <param name="helpButtonText">Help button text.</param>
        /// <param name="printButtonText">Print button text.</param>
        void SetButtonText(string helpButtonText, string printButtonText);

        /// <summary>Sets the header text for column names in Feature display grid.</summary>
        /// <param name="paramText">string to display Parameter column.</param>
        /// <param name="valueText">string to display Values column.</param>
        /// <param name="unitText">string to display Units column.</param>
        void SetMonitorGridHeader(string paramText, string valueText, string unitText);

        /// <summary>Disable UI operations, on grid and printing.</summary>
        void DisableUI();

        /// <summary>Rows to be merged.</summary>
        /// <param name="rowIds">rowid to be merged.</param>
        void RowIdsToBeMerged(List<int> rowIds);

        /// <summary>Populate the Features Monitor grid with Features TIS parameter details.</summary>
        /// <param name="row">Current row to be poluated.</param>
        /// <param name="displayName">Name of the parameter.</param>
        /// <param name="unit">Unit for parameter.</param>
        void PopulateMonitorGrid(int row, string displayName, string unit);

        /// <summary>Set number of rows to be populated in the monitor grid.</summary>
        /// <param name="rowCount">Total count of the row to be populated.</param>
        void SetMonitorGridRowCount(int rowCount);

        /// <summary>Change Grid row colour to Gray for the special rows</summary>
        /// <param name="topRow">Top row.</param>
        /// <param name="leftCol">Left column.</param>
        /// <param name="bottomRow">Bottom row.</param>
        /// <param name="rightCol">Right column.</param>
        /// <param name="displayString">display String .</param>
        void ChangeRowColorToGray(int topRow, int leftCol, int bottomRow, int rightCol, string displayString);
    }
}
