using System;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using System.Collections.Generic;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using System.Drawing.Printing;
using Printing;

namespace Torlalor.INSITE.AFTHistoryVer2
{
    /// <summary>
    /// Presenter for the aftertreatment history page, sitting between IFeatureView and
    /// IFeatureModel. The throttle, boost pressure and exhaust lists below keep each event category
    /// separate, so each grid can be filled from its own list.
    /// </summary>
    public class FeaturePresenter : ECMPropertyPageHelper, IFeaturePresenter
    {
        /// <summary>
        /// This starts as null, so any member that reads it must only run after a view has been
        /// assigned.
        /// </summary>
        private IFeatureView _featureView = null;
        /// <summary>
        /// This starts as null until SetModel supplies a model, so model calls must come after
        /// SetModel.
        /// </summary>
        private IFeatureModel _featureModel = null;
        private ILocalizedStringProvider _systemCleaningTextProvider;
        /// <summary>
        /// This lock object is created once per instance, so every lock taken on it shares one
        /// monitor. It is not readonly, so assigning a new object would let two threads hold
        /// different locks at the same time.
        /// </summary>
        private object syncObject = new object();
        /// <summary>
        /// This has no value until one is assigned, so error reporting through it needs that
        /// assignment to happen first.
        /// </summary>
        private IErrorDisplay _errorDisplay;
        /// <summary>
        /// This holds registry key path for user settings
        /// </summary>
        private string _userSettingsKey = string.Empty;
        /// <summary>
        /// This is list use to keep track of throttle event
        /// </summary>
        List<FeatureParameters> throttleParameters = new List<FeatureParameters>();
        /// <summary>
        /// This is list use to keep track of boost pressure event
        /// </summary>
        List<FeatureParameters> boostPressureListParameters = new List<FeatureParameters>();
        /// <summary>
        /// This is list use to keep track of exhause event
        /// </summary>
        List<FeatureParameters> exhaustParameters = new List<FeatureParameters>();

        /// <summary>
        /// The parameterless constructor leaves the view, the model and the error display at their
        /// null or unset defaults, and the three event lists empty.
        /// </summary>
        public FeaturePresenter()
        {
        }
        /// <summary>
        /// Featrue presenter parameteerised constructor
        /// </summary>
        /// <param name="featureView">
        /// This holds the refence object of featureview
        /// </param>
        public FeaturePresenter(IFeatureView featureView)
        {
        }
        /// <summary>
        /// this methos set the dependency with model
        /// </summary>
        /// <param name="featureModel">
        /// featurw mopdel
        /// </param>
        public void SetModel(IFeatureModel featureModel)
        {
        }
        /// <summary>
        /// this method load UI page
        /// </summary>
        public void LoadUIPage()
        {
        }
        /// <summary>
        /// This method handle initialization of properties
        /// </summary>
        /// <param name="regKeyPath">Registry Key Path</param>
        /// <param name="errorDisplayValue">Error Display value</param>
        /// <param name="kernel">Kernel</param>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {

        }

        /// <summary>
        /// Populating data for the non custom parameters
        /// to parameter grid
        /// </summary>
        /// <param name="SelectedParameterIndex">
        /// Selected Parameter Id
        /// </param>
        public void PopulateMaxConditionDataGrid(int SelectedParameterIndex)
        {
        }
        /// <summary>
        /// To print the datagrid data.
        /// This method first fills the data to a local grid,
        /// then print the filled grid using system print feature
        /// </summary>
        /// <param name="offlineGrid">
        /// OfflineGrid as parameter
        /// </param>
        public void PrintGridData(C1FlexGrid offlineGrid)
        {
        }
        /// <summary>
        /// This method prepares the offline grid
        /// </summary>
        /// <param name="_systemCleaningData">
        /// System cleaning data as parameter
        /// </param>
        /// <returns>
        /// Returns the Offline grid
        /// </returns>
        public C1FlexGrid prepareOfflineGrid(C1FlexGrid _systemCleaningData)
        {
            // This returns default, which is null for the reference type C1FlexGrid, so a caller
            // must check for null before it fills or prints the grid.
            return default;
        }
        /// <summary>
        /// This function unloads the presenter
        /// </summary>
        public void Unload()
        {
        }
        #region Printing Logic
        /// <summary>
        /// Begin printing of the Print document.
        /// </summary>
        /// <param name="e">The print settings</param>
        /// <param name="offlineGrid">Reference of offline grid</param>
        void pdAllSystemCleaning_BeginPrint(PrintSettings e, ref C1FlexGrid offlineGrid)
        {
        }
        /// <summary>
        /// This method opens Print Dialog
        /// </summary>
        /// <returns>
        /// Returns the print dilog for printing calla down. 
        /// </returns>
        private PrintDialog OpenPrintDialog()
        {
            // This returns default, which is null for PrintDialog, so a caller must check for null
            // before it shows the dialog or reads its settings.
            return default;
        }
        /// <summary>
        /// This method creates new print document with appropriate
        /// event-handler for printing all the system cleaning data
        /// </summary>
        /// <returns>
        /// Returns the print settings for printing all the data.
        /// </returns>
        private PrintSettings pdSystemCollaborationAllData()
        {
            // This returns the default value of PrintSettings, so a caller must not assume it gets
            // back a configured document with print handlers attached.
            return default;
        }
        /// <summary>
        /// This method decide start of new Page
        /// to be printed
        /// </summary>
        /// <param name="e">The print settings</param>
        void pdSystemCleaningAllEventData_BeginPrint(PrintSettings e)
        {
        }
        /// <summary>
        /// This method handles the end of printing
        /// </summary>
        /// <param name="e">The print settings</param>
        void pdSystemCleaningAllEventData_EndPrint(PrintSettings e)
        {
        }

        /// <summary>
        /// This method is used to get the document name
        /// </summary>
        /// <returns>
        /// Returns document name.
        /// </returns>
        private static string GetDocName()
        {
            // This returns null, so code that builds a document title or file name from it must
            // handle a null name.
            return null;
        }
        /// <summary>
        /// This method prints the grid using default paper source
        /// </summary>
        /// <param name="e">The print settings</param>
        void pdSystemCollaborationAllData_PrintPage(PrintSettings e)
        {
        }
        /// <summary>
        /// This is callback from one of the button events
        /// </summary>
        /// <param name="e">
        /// object as parameter
        /// </param>
        private static void PrintPreviewDialog1_StartPagePreview(object e)
        {

        }
        /// <summary>
        /// This is callback from one of the button events
        /// </summary>
        /// <param name="e">
        /// odject as parameter
        /// </param>
        private static void PrintPreviewDialog1_EndPagePreview(object e)
        {

        }
        /// <summary>
        /// This is callback from one of the button events
        /// </summary>
        /// <param name="e">
        /// parameters as e
        /// </param>
        private string PrintingCallback(object e)
        {
            // This returns null, so a caller must handle a null string instead of expecting
            // callback text.
            return null;
        }
        #endregion

        /// <summary>
        /// Method for populating Dummy data for 
        /// System cleaning results grid
        /// </summary>
        /// <param name="e">
        /// Error object
        /// </param>
        /// <param name="o">
        /// Argument as parameter
        /// </param>
        void _featureView_RunButtonClicked(object e, FeatureErrorOccurredEventArgs o)
        {
        }

        /// <summary>
        /// Method to Display Empty System Cleaning Results.
        /// </summary>
        public void PopulateSystemCleaningDataGrid()
        {
        }

        /// <summary>
        /// Method for saving Sytem cleaning data into CSV file.
        /// </summary>
        /// <param name="filePath">
        /// FileName Path as parameter
        /// </param>
        public void SaveLogDataIntoCsv(string filePath)
        {
           
        }

        /// <summary>
        /// Method for setting kernel values in the model
        /// </summary>
        /// <param name="pKernel">
        ///  the kernel value as COM object.
        /// </param>
        /// <param name="bstrConnetionId">
        /// String value.
        /// </param>
        /// <param name="ModuleID">
        /// Integer value
        /// </param>
        public void InitModel(object pKernel, string bstrConnetionId, int ModuleID)
        {
           
        }

        /// <summary>
        /// Method for exporting Total Exhaust History into Text.
        /// </summary>
        /// <param name="pKernel"> COM object to Kernel</param>
        /// <param name="bstrConnetionId">string value</param>
        /// <param name="ModuleID">integer value</param>
        /// <returns>string value</returns>
        public string PopulateDataForTextPrint( object pKernel, string bstrConnetionId, int ModuleID)
        {
            // This returns null rather than text, so a caller that writes or shows the exported
            // history must check for null first.
            return null;
        }
    }
}
