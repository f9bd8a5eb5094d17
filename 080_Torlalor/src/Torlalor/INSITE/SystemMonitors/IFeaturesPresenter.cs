using Torlalor.INSITE.CNL.Errors;
using C1.Win.C1FlexGrid;

namespace Torlalor.INSITE.SystemMonitors
{
    /// <summary>
    /// Prester for Feature display.
    /// The presenter contains application logic, external interface implementation and other non-UI tasks.
    /// </summary>
    public interface IFeaturesPresenter
    {
        /// <summary>
        /// Initialize View.
        /// </summary>
        /// <param name="regKeyPath">Registry path.</param>
        /// <param name="errorDisplayValue">Instance of Error Display.</param>
        /// <param name="kernel">Instance of Kernel.</param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// Creates an instance of Feature Model.
        /// </summary>
        /// <param name="featureModel">Instance of IFeaturesModel.</param>
        void SetModel(IFeaturesModel featureModel);

        /// <summary>Initialize Model.</summary>
        /// <param name="pKernel">Instance of Kernel.</param>
        /// <param name="bstrConnetionId">connection id.</param>
        /// <param name="ModuleID">Module id.</param>
        void InitModel(object pKernel, string bstrConnetionId, int ModuleID);

        /// <summary>Load the Features Display VIew Page.</summary>
        void LoadUIPage();

        /// <summary>Unsubscribe the events.</summary>
        void Unload();

        /// <summary>
        /// This method creates a flex grid with data based on offline association file
        /// </summary>
        /// <param name="_monitorGridView">Flex Grid to be populated.</param>
        /// <returns>The populated Flex Grid.</returns>
        C1FlexGrid prepareOfflineGrid(C1FlexGrid _monitorGridView);

        /// <summary>
        /// This method invokes Print functionality of flex grid dll.
        /// </summary>
        /// <param name="_GridViewsData">Flex Grid</param>
        void PrintGridData(C1FlexGrid _GridViewsData);

        /// <summary>
        /// This method Populate Parameter's display value mapping list
        /// </summary>
        /// <param name="isDataForTextPrint">Whether Data For Text or Image Print</param>
        void GetParametersValuesForImagePrint(bool isDataForTextPrint);

        /// <summary>
        /// This method returns text data for Print.
        /// </summary>
        /// <param name="pKernel"> IKernel</param>
        /// <param name="bstrConnetionId">Connection Id</param>
        /// <param name="ModuleID">Module Id</param>
        /// <returns>string (Text Data)</returns>
        string PopulateDataForTextPrint(object pKernel, string bstrConnetionId, int ModuleID);
    }
}
