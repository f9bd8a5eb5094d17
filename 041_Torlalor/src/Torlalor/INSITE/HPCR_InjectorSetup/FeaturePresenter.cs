using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Services;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using VSPrinter8Lib;

namespace Torlalor.INSITE.HPCR_InjectorSetup
{
    /// <summary>
    /// Presenter of the injector setup page: shows the injector barcodes the ECM holds, a grid a
    /// bank; takes new barcodes typed in the grids or imported from a work-order image, checks
    /// them and has the model write them to the ECM; prints the grids.
    /// </summary>
    public class FeaturePresenter : IFeaturePresenter
    {
        #region Fields

        /// <summary>
        /// The grids' columns: the injector, its current barcode, the new one and the write's
        /// result.
        /// </summary>
        private const int InjectorColumn = 0;
        private const int CurrentBarcodeColumn = 1;
        private const int NewBarcodeColumn = 2;
        private const int StatusColumn = 3;

        private readonly IFeatureView featureView;
        private IFeatureModel featureModel;
        private IErrorDisplay errorDisplay;
        private ILocalizedStringProvider localizedStrings;
        private string registryKeyPath;
        private int moduleId;

        /// <summary>
        /// The ECM's injector code state (the code format it takes); 0 when it takes none.
        /// </summary>
        private long currentState;

        /// <summary>
        /// The injectors of each bank as last read from the ECM, in the order of the grid rows.
        /// </summary>
        private BankInfo[] banks = new BankInfo[0];

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FeaturePresenter"/> class, wired to the
        /// view's events.
        /// </summary>
        public FeaturePresenter(IFeatureView featureView)
        {
            this.featureView = featureView;
            this.featureView.OnInit += View_OnInit;
            this.featureView.SetModel += SetModel;
            this.featureView.InitModel += InitModel;
            this.featureView.OnLoadUIPage += LoadUIPage;
            this.featureView.OnUnload += Unload;
            this.featureView.OnPrintClick += Print;
            this.featureView.OnImport += Import;
            this.featureView.OnKeyPressEdit += KeyPressEdit;
            this.featureView.ValidateEdit += View_ValidateEdit;
            this.featureView.OnChangeEdit += View_OnChangeEdit;
            this.featureView.OnApplyClick += ApplyNewBarCode;
            this.featureView.OnPopulateGridData += populateBarcodeDataToGrid;
            this.featureView.OnPopulateDataForTextPrint += View_OnPopulateDataForTextPrint;
        }

        #endregion

        #region IFeaturePresenter Members

        public bool HasUserRights()
        {
            return featureModel.HasUserRights();
        }

        /// <summary>
        /// Keeps the registry key and the error display, and reads the feature's texts from its
        /// resource table.
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            registryKeyPath = regKeyPath;
            errorDisplay = errorDisplayValue as IErrorDisplay;
            localizedStrings = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            localizedStrings.StringTable = FeatureResources.ResourceManager;
        }

        /// <summary>
        /// Fills the page: its texts, then, when the user may change the barcodes and the ECM
        /// takes them, the barcodes it holds; Import is on when the work orders hold an image.
        /// </summary>
        public void LoadUIPage()
        {
            featureView.SetTitle(GetText("Title"));
            featureView.SetSubtitle(GetText("Subtitle"));
            featureView.SetInstructions(GetText("InstructionsHeading"), GetText("Instructions"));
            featureView.SetGridHeader(GetText("Bank1Header"), GetText("Bank2Header"), GetText("CurrentBarcodeHeader"), GetText("NewBarcodeHeader"), GetText("StatusHeader"));
            featureView.SetButtonText(GetText("HelpButtonText"), GetText("PrintButtonText"), GetText("ImportButtonText"), GetText("ApplyButtonText"), GetText("ShowButtonText"));
            if (!HasUserRights())
            {
                featureView.UpdateUI(GetText("NoUserRights"));
                return;
            }
            currentState = featureModel.IsHPCRSupported();
            if (currentState == 0)
            {
                featureView.UpdateUI(GetText("FeatureNotSupported"));
                return;
            }
            populateBarcodeDataToGrid();
            DataSet workOrders = null;
            DataSet images = null;
            long importState = FeatureConstants.ImportStateNone;
            featureModel.GetImageData(ref workOrders, ref images, ref importState);
            featureView.SetImportButtonState(importState != FeatureConstants.ImportStateNone);
        }

        /// <summary>
        /// Sets the model and listens to it; a null model is ignored.
        /// </summary>
        public void SetModel(IFeatureModel featureModel)
        {
            if (featureModel != null)
            {
                this.featureModel = featureModel;
                this.featureModel.ErrorOccurred += Model_ErrorOccurred;
                this.featureModel.ErrorOccurredInOperation += Model_ErrorOccurredInOperation;
            }
        }

        /// <summary>
        /// Stops listening to the view and the model.
        /// </summary>
        public void Unload()
        {
            if (featureModel != null)
            {
                featureModel.ErrorOccurred -= Model_ErrorOccurred;
                featureModel.ErrorOccurredInOperation -= Model_ErrorOccurredInOperation;
            }
            featureView.OnInit -= View_OnInit;
            featureView.SetModel -= SetModel;
            featureView.InitModel -= InitModel;
            featureView.OnLoadUIPage -= LoadUIPage;
            featureView.OnUnload -= Unload;
            featureView.OnPrintClick -= Print;
            featureView.OnImport -= Import;
            featureView.OnKeyPressEdit -= KeyPressEdit;
            featureView.ValidateEdit -= View_ValidateEdit;
            featureView.OnChangeEdit -= View_OnChangeEdit;
            featureView.OnApplyClick -= ApplyNewBarCode;
            featureView.OnPopulateGridData -= populateBarcodeDataToGrid;
            featureView.OnPopulateDataForTextPrint -= View_OnPopulateDataForTextPrint;
        }

        /// <summary>
        /// Prints the grids as the ECM holds the barcodes now, with the new barcodes entered.
        /// </summary>
        public void Print(C1FlexGrid hpcrDataGrid1, C1FlexGrid hpcrDataGrid2)
        {
            populateBarcodeDataToGridForPrint();
            VSPrinter printer = NewDocument(false);
            PrintGrid(printer, hpcrDataGrid1);
            if (hpcrDataGrid2.Enabled)
            {
                PrintGrid(printer, hpcrDataGrid2);
            }
            printer.EndDoc();
        }

        public void PrintPreviewGrid(C1FlexGrid hpcrDataGrid)
        {
            VSPrinter printer = NewDocument(true);
            PrintGrid(printer, hpcrDataGrid);
            printer.EndDoc();
        }

        /// <summary>
        /// Lets the user pick an image of a work order and takes the barcodes it holds as the new
        /// barcodes of those injectors.
        /// </summary>
        public void Import()
        {
            DataSet workOrders = null;
            DataSet images = null;
            long importState = FeatureConstants.ImportStateNone;
            featureModel.GetImageData(ref workOrders, ref images, ref importState);
            if (importState == FeatureConstants.ImportStateNone)
            {
                ShowMessage(GetText("NoWorkOrderImage"));
                featureView.SetImportButtonState(false);
                return;
            }
            IWorkOrderDialog dialog = (IWorkOrderDialog)CNL_Factory.Singleton.CreateObject(WorkOrderDialog.WorkOrderDialogProgId);
            dialog.SetDataSet(workOrders, images);
            dialog.SetKernel(featureModel.GetKernel());
            dialog.SetDataService(featureModel.GetDataService());
            dialog.SetCurrentModuleId(moduleId);
            if (dialog.ShowWorkOrderDialog() != DialogResult.OK)
            {
                return;
            }
            string imagePath = dialog.GetSelectedImagePath();
            int imported = 0;
            foreach (HPCRInjectorBarcodeData barcode in featureModel.GetBarcodeFromSelectedImage(imagePath))
            {
                int row = RowOf(barcode);
                if (row >= 0)
                {
                    featureView.UpdateGridData(row, NewBarcodeColumn, featureModel.MaskBarcode(barcode.NewBarcode, BarcodeLength), barcode.BankNumber);
                    featureView.UpdateGridData(row, StatusColumn, GetText("Imported"), barcode.BankNumber);
                    imported++;
                }
            }
            if (imported == 0)
            {
                ShowMessage(string.Format(CultureInfo.CurrentCulture, GetText("ImageHoldsNoBarcodes"), imagePath));
                return;
            }
            featureView.changeApplyButtonState(true);
        }

        /// <summary>
        /// A barcode is made of digits: another key is kept out of the new barcode.
        /// </summary>
        public void KeyPressEdit(object sender, KeyPressEditEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && (e.KeyChar < '0' || e.KeyChar > '9'))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Writes the new barcodes to the ECM: refused when the connection cannot write, while
        /// the engine runs, with no new barcode or with one that is not valid. The grids then show
        /// what the ECM holds, and whether it took each new barcode.
        /// </summary>
        public void ApplyNewBarCode()
        {
            if (!featureModel.GetCanWriteToECM())
            {
                ShowMessage(GetText("CannotWriteToEcm"));
                return;
            }
            List<HPCRInjectorBarcodeData> newBarcodes = new List<HPCRInjectorBarcodeData>();
            AddNewBarcodes(newBarcodes, featureView.GetBarCodeDataFromGrid1(currentState), 0);
            AddNewBarcodes(newBarcodes, featureView.GetBarCodeDataFromGrid2(currentState), 1);
            if (newBarcodes.Count == 0)
            {
                ShowMessage(GetText("NoNewBarcode"));
                return;
            }
            HPCRInjectorBarcodeData invalid = newBarcodes.FirstOrDefault(barcode => !featureModel.isValidBarcode(barcode.NewBarcode, currentState));
            if (invalid != null)
            {
                ShowMessage(string.Format(CultureInfo.CurrentCulture, GetText("InvalidBarcodeToWrite"), NameOf(invalid), BarcodeLength));
                return;
            }
            if (featureModel.IsEngineRunning())
            {
                ShowMessage(GetText("EngineRunning"));
                return;
            }

            List<HPCRInjectorBarcodeData> written = featureModel.WriteInjectorBarCodeToECM(newBarcodes);
            Fill(written);
            List<string> notWritten = new List<string>();
            foreach (HPCRInjectorBarcodeData barcode in newBarcodes)
            {
                HPCRInjectorBarcodeData now = written.FirstOrDefault(item => item.ParameterId == barcode.ParameterId);
                int row = RowOf(barcode);
                if (now != null && featureModel.MaskBarcode(now.CurrentBarcode, BarcodeLength) == barcode.NewBarcode)
                {
                    featureView.UpdateGridData(row, StatusColumn, GetText("Written"), barcode.BankNumber);
                }
                else
                {
                    notWritten.Add(NameOf(barcode));
                    if (row >= 0)
                    {
                        featureView.UpdateGridData(row, NewBarcodeColumn, barcode.NewBarcode, barcode.BankNumber);
                        featureView.UpdateGridData(row, StatusColumn, GetText("NotWritten"), barcode.BankNumber);
                    }
                }
            }
            if (notWritten.Count > 0)
            {
                featureView.changeApplyButtonState(true);
                ShowMessage(string.Format(CultureInfo.CurrentCulture, GetText("WriteFailed"), string.Join(", ", notWritten)));
                return;
            }
            featureView.ShowStatusMsg();
        }

        /// <summary>
        /// The model works on the kernel, connection and ECU the page shows.
        /// </summary>
        public void InitModel(object pKernel, string bstrConnetionId, int ModuleID)
        {
            moduleId = ModuleID;
            featureModel.SetKernel(registryKeyPath, pKernel, bstrConnetionId, ModuleID);
        }

        /// <summary>
        /// Reads the barcodes from the ECM and shows them, a grid a bank; the new barcodes are
        /// cleared. The second grid is off for an engine of one bank.
        /// </summary>
        public void populateBarcodeDataToGrid()
        {
            featureView.HideToolTip();
            Fill(featureModel.GetHPCRInjectorBarcodeData());
            featureView.changeApplyButtonState(false);
        }

        /// <summary>
        /// Reads the barcodes from the ECM again for a printout, keeping the new barcodes entered.
        /// </summary>
        public void populateBarcodeDataToGridForPrint()
        {
            List<HPCRInjectorBarcodeData> entered = new List<HPCRInjectorBarcodeData>();
            AddNewBarcodes(entered, featureView.GetBarCodeDataFromGrid1(currentState), 0);
            AddNewBarcodes(entered, featureView.GetBarCodeDataFromGrid2(currentState), 1);
            Fill(featureModel.GetHPCRInjectorBarcodeData());
            foreach (HPCRInjectorBarcodeData barcode in entered)
            {
                int row = RowOf(barcode);
                if (row >= 0)
                {
                    featureView.UpdateGridData(row, NewBarcodeColumn, barcode.NewBarcode, barcode.BankNumber);
                }
            }
        }

        /// <summary>
        /// The barcodes as text, a line a heading and an injector: the bank, the injector, its
        /// current barcode and the new one entered.
        /// </summary>
        public string PopulateDataForTextPrint()
        {
            List<HPCRInjectorBarcodeData> entered = new List<HPCRInjectorBarcodeData>();
            AddNewBarcodes(entered, featureView.GetBarCodeDataFromGrid1(currentState), 0);
            AddNewBarcodes(entered, featureView.GetBarCodeDataFromGrid2(currentState), 1);
            StringBuilder text = new StringBuilder();
            text.AppendLine(GetText("Title"));
            foreach (BankInfo bank in banks.Where(bank => bank.injectorBarCodeData_of_Bank.Count > 0))
            {
                text.AppendLine();
                text.AppendLine(string.Join("\t", bank.BankName, GetText("CurrentBarcodeHeader"), GetText("NewBarcodeHeader")));
                foreach (HPCRInjectorBarcodeData injector in bank.injectorBarCodeData_of_Bank)
                {
                    HPCRInjectorBarcodeData newBarcode = entered.FirstOrDefault(item => item.ParameterId == injector.ParameterId);
                    text.AppendLine(string.Join("\t", NameOf(injector), featureModel.MaskBarcode(injector.CurrentBarcode, BarcodeLength), newBarcode == null ? string.Empty : newBarcode.NewBarcode));
                }
            }
            return text.ToString();
        }

        public CCEngineType getEngineType()
        {
            return featureModel.GetEngineType();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The digits of a barcode in the ECM's format.
        /// </summary>
        private int BarcodeLength
        {
            get { return currentState > 0 && currentState < FeatureConstants.BarcodeLength.Length ? FeatureConstants.BarcodeLength[currentState] : 0; }
        }

        /// <summary>
        /// Shows the barcodes, a grid a bank, with no new barcode.
        /// </summary>
        private void Fill(List<HPCRInjectorBarcodeData> barcodes)
        {
            banks = new BankInfo[FeatureConstants.BankInjectorCodeTokens.Length];
            for (int bank = 0; bank < banks.Length; bank++)
            {
                banks[bank].BankName = GetText(bank == 0 ? "Bank1Header" : "Bank2Header");
                banks[bank].injectorBarCodeData_of_Bank = barcodes.Where(barcode => barcode.BankNumber == bank + 1).OrderBy(barcode => barcode.InjectorNumber).ToList();
            }
            featureView.UpdateGridRows(banks[0].injectorBarCodeData_of_Bank.Count, banks[1].injectorBarCodeData_of_Bank.Count);
            for (int bank = 0; bank < banks.Length; bank++)
            {
                for (int row = 0; row < banks[bank].injectorBarCodeData_of_Bank.Count; row++)
                {
                    HPCRInjectorBarcodeData injector = banks[bank].injectorBarCodeData_of_Bank[row];
                    featureView.UpdateGridData(row, InjectorColumn, NameOf(injector), bank + 1);
                    featureView.UpdateGridData(row, CurrentBarcodeColumn, featureModel.MaskBarcode(injector.CurrentBarcode, BarcodeLength), bank + 1);
                    featureView.UpdateGridData(row, NewBarcodeColumn, string.Empty, bank + 1);
                    featureView.UpdateGridData(row, StatusColumn, string.Empty, bank + 1);
                }
            }
            if (banks[1].injectorBarCodeData_of_Bank.Count == 0 || getEngineType() == CCEngineType.INLINE)
            {
                featureView.DisableGrid2();
            }
        }

        /// <summary>
        /// Adds the rows of a bank's grid that hold a new barcode, as the injectors they stand
        /// for.
        /// </summary>
        private void AddNewBarcodes(List<HPCRInjectorBarcodeData> newBarcodes, List<HPCRInjectorBarcodeData> gridRows, int bank)
        {
            for (int row = 0; row < gridRows.Count && bank < banks.Length && row < banks[bank].injectorBarCodeData_of_Bank.Count; row++)
            {
                if (!string.IsNullOrEmpty(gridRows[row].NewBarcode))
                {
                    HPCRInjectorBarcodeData injector = banks[bank].injectorBarCodeData_of_Bank[row];
                    newBarcodes.Add(new HPCRInjectorBarcodeData
                    {
                        ParameterId = injector.ParameterId,
                        BankNumber = injector.BankNumber,
                        InjectorNumber = injector.InjectorNumber,
                        InjectorName = injector.InjectorName,
                        CurrentBarcode = injector.CurrentBarcode,
                        NewBarcode = gridRows[row].NewBarcode
                    });
                }
            }
        }

        /// <summary>
        /// The grid row of an injector in its bank's grid; -1 when the ECM has no such injector.
        /// </summary>
        private int RowOf(HPCRInjectorBarcodeData barcode)
        {
            if (barcode.BankNumber < 1 || barcode.BankNumber > banks.Length)
            {
                return -1;
            }
            return banks[barcode.BankNumber - 1].injectorBarCodeData_of_Bank.FindIndex(injector => injector.ParameterId == barcode.ParameterId);
        }

        private string NameOf(HPCRInjectorBarcodeData injector)
        {
            return injector.InjectorName ?? string.Format(CultureInfo.CurrentCulture, GetText("InjectorName"), injector.InjectorNumber);
        }

        /// <summary>
        /// A print document named by the feature's title, headed by the title.
        /// </summary>
        private VSPrinter NewDocument(bool preview)
        {
            VSPrinter printer = new VSPrinter { DocName = GetText("Title"), Preview = preview };
            printer.StartDoc();
            printer.Paragraph = GetText("Title");
            return printer;
        }

        /// <summary>
        /// A grid's rows, header first, a line a row with its cells separated by tabs.
        /// </summary>
        private static void PrintGrid(VSPrinter printer, C1FlexGrid grid)
        {
            printer.Paragraph = string.Empty;
            for (int row = 0; row < grid.Rows.Count; row++)
            {
                string[] cells = new string[grid.Cols.Count];
                for (int col = 0; col < grid.Cols.Count; col++)
                {
                    cells[col] = Convert.ToString(grid[row, col], CultureInfo.CurrentCulture);
                }
                printer.Paragraph = string.Join("\t", cells).TrimEnd('\t');
            }
        }

        private string GetText(string id)
        {
            return localizedStrings == null ? id : localizedStrings.GetLocalizedString(id);
        }

        private void ShowMessage(string message)
        {
            if (errorDisplay != null)
            {
                errorDisplay.Show(message, GetText("Title"));
            }
        }

        private void ShowError(Enum error)
        {
            ShowMessage(string.Format(CultureInfo.CurrentCulture, GetText(error.ToString()), Convert.ToInt32(error)));
        }

        #endregion

        #region Event Handlers

        private void View_OnInit(string regKeyPath, IErrorDisplay errorDisplayValue, object kernel)
        {
            Init(regKeyPath, errorDisplayValue, kernel);
        }

        /// <summary>
        /// A new barcode typed in a grid: one that is not valid (for the ECM's format) is pointed
        /// out at its cell until it is mended or cleared.
        /// </summary>
        private void View_ValidateEdit(string text, ValidateEditEventArgs e, object sender)
        {
            string barcode = (text ?? string.Empty).Trim();
            featureView.SetGridCellText(barcode, sender);
            if (barcode.Length == 0 || featureModel.isValidBarcode(barcode, currentState))
            {
                featureView.HideToolTip();
            }
            else
            {
                featureView.ShowToolTip(e.Row, e.Col, string.Format(CultureInfo.CurrentCulture, GetText("InvalidBarcode"), BarcodeLength), sender);
            }
        }

        /// <summary>
        /// Apply is on while a new barcode is being typed or another one is entered.
        /// </summary>
        private void View_OnChangeEdit(string text, int row, int col, object sender)
        {
            featureView.changeApplyButtonState(!string.IsNullOrEmpty(text) || !featureView.isNewBarcodeColEmpty(row, col, sender));
        }

        /// <summary>
        /// The host prints the page: the barcodes as text, without the grids.
        /// </summary>
        private void View_OnPopulateDataForTextPrint()
        {
            VSPrinter printer = new VSPrinter { DocName = GetText("Title") };
            printer.StartDoc();
            foreach (string line in PopulateDataForTextPrint().Split(new[] { Environment.NewLine }, StringSplitOptions.None))
            {
                printer.Paragraph = line;
            }
            printer.EndDoc();
        }

        private void Model_ErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            ShowError(e.Error);
        }

        private void Model_ErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            ShowError(e.Error);
        }

        #endregion
    }
}
