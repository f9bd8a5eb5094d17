/*
 * Defines the presenter contract. The presenter receives its model through SetModel and is
 * initialised with a registry key path, an error display value and a kernel. It loads and unloads
 * the page. It builds print output in three forms: nested string lists, one text string, or a
 * single grid made from three grids.
 */
using System.Collections.Generic;
using C1.Win.C1FlexGrid;

namespace Torlalor.INSITE.NOxControlDiagnosticHistory
{
    public interface IFeaturesPresenter
    {
        void Init(string regKeyPath, object errorDisplayValue, object kernel);
        void LoadUIPage();
        void SetModel(IFeaturesModel featureModel);
        void Unload();
        List<List<string>> PopulateDataForToolPrint(object pKernel, string bstrConnetionId, int ModuleID);
        string PopulateDataForTextPrint(object pKernel, string bstrConnetionId, int ModuleID);
        C1.Win.C1FlexGrid.C1FlexGrid prepareOfflineGrid(C1FlexGrid _selectiveCatalystGrid,
                                                        C1FlexGrid _DEFQualitySensorGrid,
                                                        C1FlexGrid _DEFTankManagerGrid);
        void PrintGridData(C1FlexGrid _GridViewsData);
    }
}
