/*
 * Presenter contract between the view and the model. It takes a registry key path, an error
 * display and a kernel at Init, gets its model through SetModel or builds one with InitModel, and
 * loads and unloads the page. It also drives printing of two grids, print preview, image import,
 * key handling during barcode edits, applying new barcodes and filling the grids or a text print
 * from the model's data.
 */
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using static Torlalor.INSITE.HPCR_InjectorSetup.RunOperationEventArgs;

namespace Torlalor.INSITE.HPCR_InjectorSetup
{
    public interface IFeaturePresenter
    {
        bool HasUserRights();

        /// <summary>
        /// The error display arrives as a plain object here, while the view's OnInit event passes
        /// an IErrorDisplay.
        /// </summary>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        void LoadUIPage();

        void SetModel(IFeatureModel featureModel);

        void Unload();

        void Print(C1FlexGrid hpcrDataGrid1, C1FlexGrid hpcrDataGrid2);

        void PrintPreviewGrid(C1FlexGrid hpcrDataGrid);

        void Import();

        void KeyPressEdit(object sender, KeyPressEditEventArgs e);

        void ApplyNewBarCode();

        void InitModel(object pKernel,string bstrConnetionId, int ModuleID); //IDispatch Kernel, String connetionId)

        void populateBarcodeDataToGrid();
        
        void populateBarcodeDataToGridForPrint();

        string PopulateDataForTextPrint();

        CCEngineType getEngineType();
    }
}
