using System;
using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.AFTDieselOxidationCatalystEfficiency;
using CNLErrors = Torlalor.JALNOTEC.CNL.Errors;
using CNLLocale = Torlalor.JALNOTEC.CNL.Localization;
using carVinNumberValue = System.Int32;

namespace Torlalor.JALNOTEC.AFTDieselOxidationCatalystEfficiency
{
    /// <summary>
    /// The presenter connects the view and the model. Init must run before LoadUIPage or the grid
    /// writer, because it creates the localized string provider they use. SetModel needs
    /// featureView to be assigned already, because it subscribes to the view's events straight
    /// away.
    /// </summary>
    public class AFTDieselOxidationCatalystEfficiencyPresenter : IAFTDieselOxidationCatalystEfficiencyPresenter
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the AFTDieselOxidationCatalystEfficiencyPresenter class.
        /// </summary>
        public AFTDieselOxidationCatalystEfficiencyPresenter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the AFTDieselOxidationCatalystEfficiencyPresenter class.
        /// </summary>
        /// <param name="featureView">Specific view with specific methods to read and configure the feature.</param>
        public AFTDieselOxidationCatalystEfficiencyPresenter(IAFTDieselOxidationCatalystEfficiencyView featureView)
        {
            // method to invoke the view methods by passing its object reference.
            Init(featureView);
        }

        #endregion

        #region Private Variables

        /// <summary>
        /// used for writing data to the feature view objects.
        /// </summary>
        private IAFTDieselOxidationCatalystEfficiencyView featureView;

        /// <summary>
        /// the feature model object.
        /// </summary>
        private IAFTDieselOxidationCatalystEfficiencyModel ADOCDEfficiencyFeatureModel;

        /// <summary>
        /// used for getting handle to the localized strings.
        /// </summary>
        private CNLLocale.ILocalizedStringProvider localProvider;

        /// <summary>
        /// maintain the state of control.
        /// </summary>
        private bool initComplete;

        /// <summary>
        /// used for displaying errors.
        /// </summary>
        private CNLErrors.IErrorDisplay errorDisplay;

        #endregion

        #region Public Methods

        /// <summary>
        /// This method loads the feature model and datamanager and creates the events on the view.
        /// </summary>
        /// <param name="featureModel">the feature model object.</param>
        public void SetModel(IAFTDieselOxidationCatalystEfficiencyModel featureModel)
        {
            // assigning the feature model
            ADOCDEfficiencyFeatureModel = featureModel ?? throw new ArgumentNullException("featureModel");

            // creating a instance for the error occurred event.
            ADOCDEfficiencyFeatureModel.ErrorOccurred += ADOCDEfficiencyFeatureModel_ErrorOccurred;

            // subscribing to the view events.
            featureView.ReadADOCDEfficiencyClick += (sender, e) => ReadADOCDEfficiency();
            // These handlers are lambdas, so Unload cannot remove them. They stay attached to the
            // view for as long as the view lives.
            featureView.CloseHelpClick += (sender, e) => CloseHelp();
            // Clicking read on the help panel runs the same read as the main read button.
            featureView.HelpReadADOCDEfficiencyClick += (sender, e) => ReadADOCDEfficiency();
        }

        /// <summary>
        /// This method loads the UI page by localizing strings and displaying the ECM part number and name.
        /// </summary>
        public void LoadUIPage()
        {
            // Both part lookups run before anything is displayed, so the view gets a single
            // combined string.
            string partNumber = ADOCDEfficiencyFeatureModel.ReadPartNumber();
            string partName = ADOCDEfficiencyFeatureModel.ReadPartName();
            // The result is shown as "number dash name", with the localized dash wrapped in single
            // spaces.
            featureView.DisplayECMPartNumberAndName(partNumber + " " + localProvider.GetString("Dash") + " " + partName);
        }

        #endregion

        #region IECMPropertyPage Methods

        /// <summary>
        /// Initializes the feature.
        /// </summary>
        /// <param name="regKeyPath">Registry path to store the feature's registry files.</param>
        /// <param name="errorDisplayValue">Object that implements the error display interface.</param>
        /// <param name="kernel">Object which represents the specified kernel.</param>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            // check for process state.
            if (initComplete)
            {
                // A repeated Init is ignored, so the string provider and the error display from
                // the first call are kept.
                return;
            }

            // instantiate the local object.
            localProvider = CNLLocale.LocalizedStringFactory.GetLocalizedStringProvider();
            // assigning the error display object.
            this.errorDisplay = (CNLErrors.IErrorDisplay)errorDisplayValue;

            // This flag is set only after both fields are assigned, so a cast failure above leaves
            // Init free to be retried.
            initComplete = true;
        }

        /// <summary>
        /// Unloads the feature.
        /// </summary>
        public void Unload()
        {
            // Unload can be called before SetModel or called twice; in both cases the model is
            // null and nothing is done.
            if (ADOCDEfficiencyFeatureModel != null)
            {
                // Detaching the handler stops the model from raising errors into this presenter
                // once it is unloaded.
                ADOCDEfficiencyFeatureModel.ErrorOccurred -= this.ADOCDEfficiencyFeatureModel_ErrorOccurred;
                ADOCDEfficiencyFeatureModel = null;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Keeps the feature view and handles its lifecycle events from now on: the view's Init,
        /// its helper (the model), its first showing and its unload.
        /// </summary>
        /// <param name="featureView">Specific view with specific methods to read and configure the feature.</param>
        private void Init(IAFTDieselOxidationCatalystEfficiencyView featureView)
        {
            this.featureView = featureView;
            featureView.OnInit += (regKeyPath, errorDisplayValue, kernel) => Init(regKeyPath, errorDisplayValue, kernel);
            featureView.SetModel += SetModel;
            featureView.OnLoadUIPage += LoadUIPage;
            featureView.OnUnload += Unload;
        }

        /// <summary>
        /// Handles the read request from the feature view: reads the log from the ECM and fills
        /// the grid with it.
        /// </summary>
        private void ReadADOCDEfficiency()
        {
            WriteAFTDOCDEfficiencyFaultCodeInfos(new List<ADOCDEfficiencyLogParameterInfo>(ADOCDEfficiencyFeatureModel.ReadAftDieselOxidationCatalystEfficiencyLogParameter()));
        }

        /// <summary>
        /// Handles the help close request from the feature view.
        /// </summary>
        private void CloseHelp()
        {
            featureView.HideHelp();
        }

        /// <summary>
        /// Event handler for error occurred event from feature model.
        /// </summary>
        /// <param name="sender">object that raised this event.</param>
        /// <param name="errorOccurredEventArgs">event arguments that are passed by the sender which contains an error object.</param>
        private void ADOCDEfficiencyFeatureModel_ErrorOccurred(object sender, ErrorOccurredEventArgs errorOccurredEventArgs)
        {
            // An error only turns the status indicator red; the error object in the arguments is
            // not shown here.
            featureView.SetStatusIndicator(ControlPanelIndicatorType.Red);
        }

        /// <summary>
        /// This method fills the efficiency grid: it clears the old rows, sorts the entries by raw
        /// run time, and writes one row per entry. An empty list shows a "NoEvents" row instead.
        /// The list passed in is sorted in place.
        /// </summary>
        private void WriteAFTDOCDEfficiencyFaultCodeInfos(List<ADOCDEfficiencyLogParameterInfo> auxParameterDataInfos)
        {
            // clear the prior error object data, if any
            featureView.AFTDOCDEfficiencyDataGridViewObj.Rows.Clear();
            // The count goes up by one for each row written, so it equals the number of entries in
            // a non-empty list.
            int uniqueErrorCount = 0;

            // sorting data with ecm run time
            auxParameterDataInfos.Sort((firstPair, nextPair) =>
            {
                // Entries whose raw run time is 0 compare as equal to each other and sort after
                // every nonzero entry. List.Sort is not stable, so the order among zero-value
                // entries is not fixed.
                if (firstPair.ECMRunTimeRawValue == 0 || nextPair.ECMRunTimeRawValue == 0)
                    return (firstPair.ECMRunTimeRawValue == 0 ? 1 : 0) - (nextPair.ECMRunTimeRawValue == 0 ? 1 : 0);

                // The comparison is numeric, so, for example, a run time of 90 comes before 1200,
                // whereas comparing the text would put "1200" before "90".
                return Convert.ToDouble(firstPair.ECMRunTimeRawValue).CompareTo(Convert.ToDouble(nextPair.ECMRunTimeRawValue));
            });

            // The grid was cleared above, so when the list is empty only the "NoEvents" row is
            // left in it.
            if (auxParameterDataInfos.Count > 0)
            {
                // writing the data obtained to the data grid view object in IAFTDieselOxidationCatalystEfficiencyView.
                foreach(ADOCDEfficiencyLogParameterInfo aopDOCDParameterInfo in auxParameterDataInfos)
                {
                    // Each row has two columns, run time then calibration value, so any change
                    // here must keep the grid's column order in step.
                    string[] aftDocdEfficiencyInfoRow = { aopDOCDParameterInfo.ECMRunTime, aopDOCDParameterInfo.AFTDocdCalValue};

                    featureView.WriteRows(aftDocdEfficiencyInfoRow);
                    uniqueErrorCount += 1;
                }

                // When rows were written, the selection is cleared so that no row appears
                // highlighted after the refresh.
                if (uniqueErrorCount > 0)
                    featureView.AFTDOCDEfficiencyDataGridViewObj.ClearSelection();
                else
                    featureView.AFTDOCDEfficiencyDataGridViewObj.AddItem(localProvider.GetString("NoEvents") + " " + localProvider.GetString("Found"));
            }
            else
            {
                // An empty list shows only the localized "NoEvents" text, without "Found"
                // appended.
                featureView.AFTDOCDEfficiencyDataGridViewObj.AddItem(localProvider.GetString("NoEvents"));
            }

            // invalidating the data grid view to enforce drawing only once.
            featureView.Invalid(); 
        }

        #endregion
    }
}
