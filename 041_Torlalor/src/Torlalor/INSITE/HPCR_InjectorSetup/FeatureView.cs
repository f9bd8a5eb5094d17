using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures;
using CNLErrors = Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.HPCR_InjectorSetup
{
    /// <summary>
    /// The injector setup page: title, instructions, a grid of injector barcodes a bank (the
    /// injector, its current barcode, the new one, which can be typed, and the write's result),
    /// a status line and the buttons Show (read the barcodes again), Import, Apply, Print and
    /// Help. The presenter made here listens to the view's events.
    /// </summary>
    [ProgId("Torlalor.HPCR_InjectorSetupView.1")]
    [Guid("6C1B7A3E-41D2-4E0B-9A6F-0415C2E7B841")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class FeatureView : ECMPropertyPage, IFeatureView, IHelpInformation
    {
        #region Fields

        /// <summary>
        /// The grids: a header row, then a row an injector; the new barcode is the column that
        /// can be edited.
        /// </summary>
        private const int HeaderRow = 0;
        private const int InjectorColumn = 0;
        private const int CurrentBarcodeColumn = 1;
        private const int NewBarcodeColumn = 2;
        private const int StatusColumn = 3;

        private IFeaturePresenter featurePresenter;
        private ILocalizedStringProvider localizedStrings;
        private TooltipActiveState tooltipState = TooltipActiveState.None;

        #endregion

        #region Events

        public event Action OnLoadUIPage;
        public event Action OnUnload;
        public event Action<IFeatureModel> SetModel;
        public event Action<string, CNLErrors.IErrorDisplay, object> OnInit;
        public event Action<C1FlexGrid, C1FlexGrid> OnPrintClick;
        public event Action OnImport;
        public event Action<object, KeyPressEditEventArgs> OnKeyPressEdit;
        public event Action<string, ValidateEditEventArgs, object> ValidateEdit;
        public event Action<string, int, int, object> OnChangeEdit;
        public event Action OnApplyClick;
        public event Action<object, string, int> InitModel;
        public event Action OnPopulateGridData;
        public event Action OnPopulateDataForTextPrint;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor; public for COM registration.
        /// </summary>
        public FeatureView()
        {
            InitializeComponent();
            featurePresenter = new FeaturePresenter(this);
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Hands the registry key, the error display and the kernel to the presenter, then the
        /// kernel, connection and ECU of the page's helper to the model.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            localizedStrings = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            localizedStrings.StringTable = FeatureResources.ResourceManager;
            OnInit?.Invoke(regKeyPath, errorDisplay, Kernel);
            ECMPropertyPageHelper helper = Helper as ECMPropertyPageHelper;
            if (helper != null)
            {
                InitModel?.Invoke(Kernel, helper.ConnectionId.ToString(CultureInfo.InvariantCulture), helper.ModuleId);
            }
        }

        /// <summary>
        /// The helper is the feature's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            SetModel?.Invoke(GetDocument<IFeatureModel>(pUnkHelper));
        }

        /// <summary>
        /// Called before the page is closed.
        /// </summary>
        protected override void UnLoad()
        {
            HideToolTip();
            OnUnload?.Invoke();
        }

        protected override void DisplayHelp()
        {
            IContextSensitiveHelpProvider helpProvider = Shell as IContextSensitiveHelpProvider;
            if (helpProvider != null)
            {
                helpProvider.ShowHelp(this);
            }
        }

        /// <summary>
        /// The host prints the barcodes once they are shown.
        /// </summary>
        protected override void CanPrint(out bool bCanPrint)
        {
            bCanPrint = gridBank1.Rows.Count > 1;
        }

        protected override void Print(bool bPrompt)
        {
            OnPopulateDataForTextPrint?.Invoke();
        }

        protected override void CanPrintPreview(out bool bCanPrint)
        {
            bCanPrint = gridBank1.Rows.Count > 1;
        }

        protected override void PrintPreview()
        {
            featurePresenter.PrintPreviewGrid(gridBank1);
            if (gridBank2.Enabled)
            {
                featurePresenter.PrintPreviewGrid(gridBank2);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region IHelpInformation Members

        /// <summary>
        /// The page's help topic: the page's own Guid.
        /// </summary>
        Guid IHelpInformation.GUID
        {
            get { return GetType().GUID; }
        }

        #endregion

        #region IFeatureView Members

        public TooltipActiveState TooltipState
        {
            get { return tooltipState; }
        }

        public void SetTitle(string title)
        {
            Text = title;
            lblTitle.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            lblSubtitle.Text = subTitle;
        }

        public void SetInstructions(string instruction, string instructionText)
        {
            gbxInstructions.Text = instruction;
            lblInstructions.Text = instructionText;
        }

        /// <summary>
        /// The first column's heading of each grid names its bank; the other headings are the same
        /// in both.
        /// </summary>
        public void SetGridHeader(string headerCol1, string headerCol12, string headerCol2, string headerCol3, string headerCol4)
        {
            gridBank1[HeaderRow, InjectorColumn] = headerCol1;
            gridBank2[HeaderRow, InjectorColumn] = headerCol12;
            foreach (C1FlexGrid grid in Grids)
            {
                grid[HeaderRow, CurrentBarcodeColumn] = headerCol2;
                grid[HeaderRow, NewBarcodeColumn] = headerCol3;
                grid[HeaderRow, StatusColumn] = headerCol4;
            }
        }

        public void SetButtonText(string helpButtonText, string printButtonText, string importButtonText, string applyButtonText, string showButtonText)
        {
            btnHelp.Text = helpButtonText;
            btnPrint.Text = printButtonText;
            btnImport.Text = importButtonText;
            btnApply.Text = applyButtonText;
            btnShow.Text = showButtonText;
        }

        /// <summary>
        /// The feature cannot be used: the message says why, and nothing can be done on the page.
        /// </summary>
        public void UpdateUI(string featureNotSupported)
        {
            lblStatus.Text = featureNotSupported;
            DisableUI();
        }

        /// <summary>
        /// The injectors of each bank: a grid row each, under the header row.
        /// </summary>
        public void UpdateGridRows(int gridRows1, int gridRows2)
        {
            foreach (C1FlexGrid grid in Grids)
            {
                grid.FinishEditing(true);
            }
            gridBank1.Rows.Count = gridRows1 + 1;
            gridBank2.Rows.Count = gridRows2 + 1;
        }

        /// <summary>
        /// A cell of an injector's row (from 0) in the grid of bank 1 or 2.
        /// </summary>
        public void UpdateGridData(int row, int col, string data, int gridIndex)
        {
            C1FlexGrid grid = gridIndex == 2 ? gridBank2 : gridBank1;
            if (row + 1 < grid.Rows.Count)
            {
                grid[row + 1, col] = data;
            }
        }

        public void DisableUI()
        {
            foreach (C1FlexGrid grid in Grids)
            {
                grid.FinishEditing(true);
                grid.AllowEditing = false;
            }
            btnShow.Enabled = false;
            btnImport.Enabled = false;
            btnApply.Enabled = false;
            btnPrint.Enabled = false;
        }

        /// <summary>
        /// Points at a cell of the grid given as sender with a message that stays until it is
        /// hidden.
        /// </summary>
        public void ShowToolTip(int row, int col, string msg, object sender)
        {
            C1FlexGrid grid = sender as C1FlexGrid ?? gridBank1;
            int x = 0;
            for (int c = 0; c < col && c < grid.Cols.Count; c++)
            {
                x += grid.Cols[c].Width;
            }
            toolTip.Show(msg, grid, new Point(x, (row + 1) * grid.Rows.DefaultSize));
            tooltipState = TooltipActiveState.Persistent;
        }

        public void HideToolTip()
        {
            toolTip.Hide(gridBank1);
            toolTip.Hide(gridBank2);
            tooltipState = TooltipActiveState.None;
        }

        /// <summary>
        /// Whether no new barcode is entered in either grid.
        /// </summary>
        public bool isNewBarcodeColEmpty()
        {
            return isNewBarcodeColEmpty(-1, -1, null);
        }

        /// <summary>
        /// Whether no new barcode is entered in either grid apart from the cell (row, col) of the
        /// grid given as sender, the one being edited.
        /// </summary>
        public bool isNewBarcodeColEmpty(int row, int col, object sender)
        {
            foreach (C1FlexGrid grid in Grids)
            {
                for (int r = 1; r < grid.Rows.Count; r++)
                {
                    if ((grid != sender || r != row || col != NewBarcodeColumn) && !string.IsNullOrEmpty(Convert.ToString(grid[r, NewBarcodeColumn], CultureInfo.CurrentCulture)))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// An engine of one bank: the second grid shows nothing and takes no barcode.
        /// </summary>
        public void DisableGrid2()
        {
            gridBank2.FinishEditing(true);
            gridBank2.AllowEditing = false;
            gridBank2.Enabled = false;
        }

        public void changeApplyButtonState(bool buttonState)
        {
            btnApply.Enabled = buttonState;
        }

        public void SetImportButtonState(bool buttonState)
        {
            btnImport.Enabled = buttonState;
        }

        public List<HPCRInjectorBarcodeData> GetBarCodeDataFromGrid1(long currentState)
        {
            return GetBarCodeData(gridBank1, 1);
        }

        public List<HPCRInjectorBarcodeData> GetBarCodeDataFromGrid2(long currentState)
        {
            return GetBarCodeData(gridBank2, 2);
        }

        /// <summary>
        /// The barcodes were written: the status line says so and asks for a key cycle.
        /// </summary>
        public void ShowStatusMsg()
        {
            lblStatus.Text = GetText("WriteComplete");
        }

        /// <summary>
        /// The text of the cell being edited in the grid given as sender (or of its cursor cell).
        /// </summary>
        public void SetGridCellText(string strText, object sender)
        {
            C1FlexGrid grid = sender as C1FlexGrid;
            if (grid == null)
            {
                return;
            }
            if (grid.Editor != null)
            {
                grid.Editor.Text = strText;
            }
            else
            {
                grid.Text = strText;
            }
        }

        #endregion

        #region Form Events

        private IEnumerable<C1FlexGrid> Grids
        {
            get { return new[] { gridBank1, gridBank2 }; }
        }

        /// <summary>
        /// A row an injector of the grid, in order: its position, current barcode and the new
        /// barcode entered (null when none).
        /// </summary>
        private static List<HPCRInjectorBarcodeData> GetBarCodeData(C1FlexGrid grid, int bank)
        {
            grid.FinishEditing();
            List<HPCRInjectorBarcodeData> barcodes = new List<HPCRInjectorBarcodeData>();
            for (int row = 1; row < grid.Rows.Count; row++)
            {
                string newBarcode = Convert.ToString(grid[row, NewBarcodeColumn], CultureInfo.CurrentCulture).Trim();
                barcodes.Add(new HPCRInjectorBarcodeData
                {
                    BankNumber = bank,
                    InjectorNumber = row,
                    InjectorName = Convert.ToString(grid[row, InjectorColumn], CultureInfo.CurrentCulture),
                    CurrentBarcode = Convert.ToString(grid[row, CurrentBarcodeColumn], CultureInfo.CurrentCulture),
                    NewBarcode = newBarcode.Length == 0 ? null : newBarcode
                });
            }
            return barcodes;
        }

        private void pnlParent_OnLoadUIPage(object sender, EventArgs e)
        {
            OnLoadUIPage?.Invoke();
        }

        private void grid_KeyPressEdit(object sender, KeyPressEditEventArgs e)
        {
            OnKeyPressEdit?.Invoke(sender, e);
        }

        private void grid_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            C1FlexGrid grid = (C1FlexGrid)sender;
            ValidateEdit?.Invoke(grid.Editor == null ? string.Empty : grid.Editor.Text, e, sender);
        }

        private void grid_ChangeEdit(object sender, EventArgs e)
        {
            C1FlexGrid grid = (C1FlexGrid)sender;
            if (grid.Editor != null)
            {
                OnChangeEdit?.Invoke(grid.Editor.Text, grid.RowSel, NewBarcodeColumn, sender);
            }
        }

        private void btnShow_Click(object sender, EventArgs e)
        {
            OnPopulateGridData?.Invoke();
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            OnImport?.Invoke();
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            OnApplyClick?.Invoke();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            OnPrintClick?.Invoke(gridBank1, gridBank2);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            DisplayHelp();
        }

        #endregion

        private string GetText(string id)
        {
            return localizedStrings == null ? id : localizedStrings.GetLocalizedString(id);
        }
    }
}
