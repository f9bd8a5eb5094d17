using System;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.VehicleRange
{
    /// <summary>
    /// Passive view for the range and fuel economy feature. Rows are addressed by index, and
    /// GetRowId maps a CalculationMethod to its row, so the enabling, tooltip and grid population
    /// calls all rely on that mapping staying consistent.
    /// </summary>
    public interface IFeatureView
    {
        void SetTitle(string title);

        void SetSubtitle(string subTitle);

        void SetInstructions(string instructions);

        void SetGridColumnHeader();

        void SetGroupBoxHeader(string instructionHeader, string showButtonText);

        void SetButtonText(string helpButtonText, string startButtonText);

        void EnableRow(int row);

        void EnableRadioButton(int row);

        void ShowToolTip(int row, string msg);

        /// <summary>
        /// Fills the input grid row; the value and the unit are passed separately because display
        /// values carry no units.
        /// </summary>
        void PopulateCalulationtGrid(int row, string paramName, string value, string unit);

        /// <summary>
        /// Occurs when DataGridView's CellValidating Event is Triggered.
        /// </summary>
        event Action<Keys> validateCell;

        /// <summary>
        /// Occurs on OnLoad of Feature.
        /// </summary>
        event Action OnLoadUIPage;

        /// <summary>
        /// Occurs when the feature's UI is closed.
        /// </summary>
        event Action OnUnload;

        /// <summary>
        /// On initialize the feature.
        /// </summary>
        event Action<string, IErrorDisplay, object> OnInit;

        /// <summary>
        /// Occurs when the feature model is set.
        /// </summary>
        event Action<IFeatureModel> SetModel;
        /// <summary>
        /// Returns the method picked by the technician; None (0) means no method has been chosen
        /// yet.
        /// </summary>
        CalculationMethod SelectedCalculationMethod { get; }

        /// <summary>
        /// Gives the grid row for a method, to be used with EnableRow, EnableRadioButton and
        /// ShowToolTip.
        /// </summary>
        int GetRowId(CalculationMethod method);

        /// <summary>
        /// Disables the UI Componets, NOT supported.
        /// </summary>
        void DisableUI();

        /// <summary>
        /// Puts an accepted value into the row of the given method.
        /// </summary>
        void ApplyNewValue(CalculationMethod _selctedCalMethod, string value);

        void DisplaySuccessMessage();

        void DisplayFailureMessage();

        void DisplayReadFailureMessage();

        void DisplayEngineSpeedMessage();

        void DisplayValidateMessage();

        void ShowKeyOffMessage();

        /// <summary>
        /// Tells whether a tooltip is showing at the moment, so a caller can decide whether
        /// HideToolTip is needed.
        /// </summary>
        bool TooltipState { get; }

        void HideToolTip();

        /// <summary>
        /// Stops further input, for example after a read failure or while the key is off.
        /// </summary>
        void DisableGridAndApplyButton();

        void PopulateCalulationOutputGrid(int row, string paramName, string value, string unit);

        /// <summary>
        /// Takes only a value, with no row index, unlike the populate calls.
        /// </summary>
        void UpdateCalculationOutputGrid(string value);

        void DisableSecondThirdGrid();
    }
}
