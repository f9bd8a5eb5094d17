/*
 * Contract for a work-order dialog: callers supply two data sets, a kernel, a data service and a
 * module id, show it to get a DialogResult, then read an image path.
 */
namespace Services
{
    using System.Data;
    using System.Windows.Forms;

    internal interface IWorkOrderDialog
    {
        void SetDataSet(DataSet workOrderDataSet, DataSet imageDataSet);
        void SetKernel(object kernel);
        void SetDataService(Torlalor.INSITE.Kernel.ECMServicesAPI.IECUDataService dataService);
        void SetCurrentModuleId(int moduleId);
        DialogResult ShowWorkOrderDialog();
        string GetSelectedImagePath();
    }

    
}
