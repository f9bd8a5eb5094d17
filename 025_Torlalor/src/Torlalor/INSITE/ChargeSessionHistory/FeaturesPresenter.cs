namespace Torlalor.INSITE.ChargeSessionHistory {
    using System;
    using System.Collections.Generic;
    using Torlalor.INSITE.CNL.Errors;
    using Torlalor.INSITE.CNL.Help;
    using Torlalor.INSITE.CNL.Localization;
    using Torlalor.INSITE.CNL.SpecialFeatures;
    using Torlalor.INSITE.MessageLogger;
    using Torlalor.INSITE.Kernel.ECMServicesAPI;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Controls the communication between the view and the model.
    /// </summary>
    public class FeaturesPresenter : IFeaturesPresenter {
        #region Data Members
        /// <summary>
        /// The feature view.
        /// </summary>
        private IFeaturesView m_FeatureView;

        /// <summary>
        /// The feature model.
        /// </summary>
        private IFeaturesModel m_FeatureModel;

        /// <summary>
        /// The loclaize string.
        /// </summary>
        private ILocalizedStringProvider m_LoclaizeString;

        /// <summary>
        /// The kernel objectGLOBALS.
        /// </summary>
        private object g_kernelGlobals;

        /// <summary>
        /// The error display value.
        /// </summary>
        private IErrorDisplay m_ErrorDisplay;

        /// <summary>
        /// The featureresouredll.
        /// </summary>
        private string m_featureresouredll;

        /// <summary>
        /// The icmretrydata.
        /// </summary>
        private List<int> m_icmretrydata;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FeaturesPresenter"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FeaturesPresenter() {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FeaturesPresenter"/> class.
        /// Constructors add more flexible ways to create a Model from a Presenter .
        /// </summary>
        /// <param name="featureView">The feature view.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FeaturesPresenter(IFeaturesView featureView) {

        }

        /// <summary>
        /// Set the Model object
        /// </summary>
        /// <param name="featureModel">Featrue Moel Object</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetModel(IFeaturesModel featureModel) {

        }

        /// <summary>
        /// To Load the UI Page
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadUIPage() {

        }

        #region Event Handler

        /// <summary>
        /// Initializes the model.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitModel(object sender, System.EventArgs e) {

        }

        /// <summary>
        /// Handles the Load event of the form.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnViewLoad(object sender, System.EventArgs e) {

        }
        /// <summary>
        /// This is Init method used to initialize the all intial values while loading
        /// </summary>
        /// <param name="regKeyPath">RegKey Path</param>
        /// <param name="errorDisplayValue">Error Display Value</param>
        /// <param name="kernel">Kernel</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(string regKeyPath, object errorDisplayValue, object kernel) {

        }

        /// <summary>
        /// This method is used to init the features model object
        /// </summary>
        /// <param name="pKernel">InjectorControl Globals</param>
        /// <param name="bstrConnetionId"> Connection Id</param>
        /// <param name="ModuleID">Module Id</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitModel(object pKernel, string bstrConnetionId, int ModuleID) {

        }

        /// <summary>
        /// This method is used to UnLoad the model object
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Unload() {

        }

        /// <summary>
        /// Handles the Init event of the model.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="InitArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void model_Init(object sender, InitArgs e) {

        }

        /// <summary>
        /// Handles the event of the model that supplies the model object.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ModelArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void model_ModelCreated(object sender, ModelArgs e) {

        }

        /// <summary>
        /// Handles the ErrorOccurred event of the model.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ErrorOccurredEventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void model_ErrorOccurred(object sender, ErrorOccurredEventArgs e) {

        }

        /// <summary>
        /// Handles the Unloaded event of the Form control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Form_Unloaded() {

        }


        /// <summary>
        /// The out values are always set before returning, so callers can read them even when the
        /// result is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<int, IArray> ReadParameterArray(IArray readArray_1, out int chargesessionidPid, out int sessionDatePid, out List<string> chgsessionIds) {
            // Zero stands for a parameter ID that was not found; callers should check for it
            // before using the ID in a lookup.
            chargesessionidPid = 0;
            sessionDatePid = 0;
            // A null list, not an empty one, means no session IDs were read.
            chgsessionIds = null;
            // A null dictionary means no parameters were read, so callers must check it before
            // indexing.
            return null;
        }

        /// <summary>
        /// Takes the text-print lines prepared by this presenter; an empty or null list leaves the
        /// view unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisplayTextPrintData(List<string> txtPrintData) {

        }

        /// <summary>
        /// The out list is assigned on every path, as C# requires, so the caller always has a
        /// defined value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RetryParamFormin(Dictionary<int, IArray> chargeHstparam, out List<int> message) {
            // A null list tells the caller that there is nothing to retry.
            message = null;
        }

        /// <summary>
        /// Returns null when no text-print data is produced, so the host must treat null as empty
        /// output.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string PopulateDataForTextPrint(object pKernel, string bstrConnectionId, int ModuleID) {

            // Returns null here, so the host gets no text-print data from this call.
            return null;
        }

        /// <summary>
        /// Tool printing takes a list of lines, unlike text printing, which takes a single string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> PopulateDataForToolPrint(object pKernel, string bstrConnectionId, int ModuleID) {

            // A null list means there are no lines to print.
            return null;
        }

        /// <summary>
        /// The connection ID is typed as object, so callers can pass the COM value without
        /// converting it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetSyncDate(object bstrConnetionId) {

            // A null result means no synchronisation date is available.
            return null;
        }
        #endregion                               
    }
}
