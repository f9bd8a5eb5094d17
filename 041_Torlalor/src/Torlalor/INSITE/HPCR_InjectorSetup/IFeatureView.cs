/*
 * Passive view contract for the injector barcode page. The presenter pushes titles, headers,
 * button text, grid sizes, cell values, button states and tooltips into it. The view raises events
 * for page load and unload, model and init handoff, printing, import, cell edits, validation and
 * apply. Barcode values typed into either of its two grids are read back as
 * HPCRInjectorBarcodeData lists.
 */
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.HPCR_InjectorSetup
{
    /// <summary>
    /// Reported by IFeatureView.TooltipState so callers can check whether a tooltip is showing and
    /// in which mode.
    /// </summary>
    public enum TooltipActiveState
    {
        None,
        Persistent,
        ActiveHove
    }

    public interface IFeatureView
    {
        void SetTitle(string title);

        void SetSubtitle(string subTitle);

        void SetInstructions(string instruction, string instructionText);

        void SetGridHeader(string headerCol1, string headerCol12, string headerCol2, string headerCol3, string headerCol4);

        void SetButtonText(string helpButtonText, string printButtonText, string importButtonText, string applyButtonText, string showButtonText);

        void UpdateUI(string featureNotSupported);

        void UpdateGridRows(int gridRows1, int gridRows2);

        /// <summary>
        /// gridIndex selects the target grid, since the view holds two grids that UpdateGridRows
        /// sizes separately.
        /// </summary>
        void UpdateGridData(int row, int col, string data, int gridIndex);

        void DisableUI();

        void ShowToolTip(int row, int col, string msg, object sender);

        TooltipActiveState TooltipState { get; }

        void HideToolTip();

        event Action OnLoadUIPage;

        event Action OnUnload;

        event Action<IFeatureModel> SetModel;

        event Action<string, IErrorDisplay, object> OnInit;

        event Action<C1FlexGrid, C1FlexGrid> OnPrintClick;

        event Action OnImport;

        event Action<object, KeyPressEditEventArgs> OnKeyPressEdit;

        event Action<string, ValidateEditEventArgs, object> ValidateEdit;

        event Action<string, int, int, object> OnChangeEdit;

        event Action OnApplyClick;

        bool isNewBarcodeColEmpty();

        bool isNewBarcodeColEmpty(int row, int col, object sender);

        void DisableGrid2();
        
        void changeApplyButtonState(bool buttonState);

        void SetImportButtonState(bool buttonState);

        /// <summary>
        /// currentState is a long, like the state argument of IFeatureModel.isValidBarcode and the
        /// import state filled by GetImageData.
        /// </summary>
        List<HPCRInjectorBarcodeData> GetBarCodeDataFromGrid1(long currentState);

        List<HPCRInjectorBarcodeData> GetBarCodeDataFromGrid2(long currentState);

        void ShowStatusMsg();

        event Action<object, string, int> InitModel;
        event Action OnPopulateGridData;
        event Action OnPopulateDataForTextPrint;

        void SetGridCellText(string strText, object sender);
    }
}
