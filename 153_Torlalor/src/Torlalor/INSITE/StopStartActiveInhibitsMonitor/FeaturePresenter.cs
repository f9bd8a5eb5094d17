using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.Kernel.ECMServices;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.SpecialFeatures;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Torlalor.INSITE.StopStartActiveInhibitsMonitor
{
    public class FeaturePresenter : IFeaturePresenter
    {
        // Private Variables
        private IFeatureView mFeatureView;
        /// <summary>
        /// Tracing stays off unless CommonFunctions.TraceOn overrides this value.
        /// </summary>
        private bool mTraceOn = false;
        private IFeatureModel mFeatureModel;
        private Torlalor.INSITE.CNL.Localization.ILocalizedStringProvider mLocalizedStrings;
        private IErrorDisplay mErrorDisplay;
        private object mKernel;

        //Store Monitor Parameters values into a dictionary keyed by the parameter display info, for Image Printing purpose.
        private Dictionary<FeatureParameterDisplayInfo, string> monitorParameters = new Dictionary<FeatureParameterDisplayInfo, string>();
        //Store Inhibits Parameters values into a dictionary keyed by the parameter display info, for Image Printing purpose.
        private Dictionary<FeatureParameterDisplayInfo, string> inhibitsParameters = new Dictionary<FeatureParameterDisplayInfo, string>();
        //store the active inhibits parameters values by name
        private Dictionary<string, string> activeInhibitsParameters;
        //List to hold logged Parameters
        private List<FeatureLogParameter> mFeatureParameters = new List<FeatureLogParameter>();

        /// <summary>
        /// This field is never assigned in this class.
        /// </summary>
        private static FeaturePresenter instance = null;

        /// <summary>
        /// A default constructor for the feature presenter.
        /// </summary>
        public FeaturePresenter()
        {
        }

        /// <summary>
        /// A constructor for the feature presenter.
        /// </summary>
        /// <param name="featureView">Feature view.</param>
        public FeaturePresenter(IFeatureView featureView)
        {
            mFeatureView = featureView;
        }

        /// <summary>
        /// SetModel feature method
        /// </summary>
        /// <param name="featureModel"></param>
        public void SetModel(IFeatureModel featureModel)
        {
            mFeatureModel = featureModel;
        }

        /// <summary>
        /// LoadUIPage feature method 
        /// </summary>
        public void LoadUIPage()
        {
            if (CommonFunctions.TraceOn(mTraceOn)) CommonFunctions.Trace("FeaturePresenter", "Loading Feature Presenter.");

            // subscribe to feature traps
            mFeatureModel.ErrorOccurred += new FeatureErrorOccurredEventHandler(OnFeatureErrorOccurred);
            // display feature view
            mFeatureView.DisplayFeatureView();

            // Browse needs the kernel stored by Init, so Init must run before LoadUIPage.
            mFeatureView.ConnectionComponent.Browse(mKernel, "UIDFStopStartActiveInhibitsMonitor");
            // The calibration file is loaded before the calibrated fields are displayed.
            mFeatureModel.LoadCalibrationFile();
            mFeatureModel.DisplayCalibratedFields();
            // Reading these two playback results has no further use in this method; any effect
            // comes from the properties' getters.
            DialogResult loadedDummy = mFeatureModel.PlaybackDummyDataResult;
            DialogResult loadedAll = mFeatureModel.PlaybackDataResult;
        }

        /// <summary>
        /// BeginMonitoring feature method
        /// </summary>
        public void BeginMonitoring()
        {
            if (CommonFunctions.TraceOn(mTraceOn)) CommonFunctions.Trace("FeaturePresenter", "Starting Monitoring.");

            // Both handlers are removed before being added, so each completion is handled once
            // however often BeginMonitoring is called.
            mFeatureModel.RunOperationCompleted -= new FeatureRunOperationEventHandler(OnFeatureRunOperationCompleted);
            mFeatureModel.RunOperationCompleted -= mFeatureView.RunOperationCompleted;
            mFeatureModel.RunOperationCompleted += new FeatureRunOperationEventHandler(OnFeatureRunOperationCompleted);
            // The view handler is added after the presenter's own, so results are processed before
            // the view is told the operation completed.
            mFeatureModel.RunOperationCompleted += mFeatureView.RunOperationCompleted;
            // Monitoring starts by identifying the ECM1 software version;
            // OnFeatureRunOperationCompleted handles the result.
            mFeatureModel.RunOperation(FeatureOperations.IdentifySoftwareVersionECM1Operation);
        }

        /// <summary>
        /// EndMonitoring feature method
        /// </summary>
        public void EndMonitoring()
        {
            if (CommonFunctions.TraceOn(mTraceOn)) CommonFunctions.Trace("FeaturePresenter", "Stopping Monitoring.");

            mFeatureModel.RunOperation(FeatureOperations.StopStartActiveInhibitsMonitorStopOperation);
        }

        /// <summary>
        /// Init feature method
        /// </summary>
        /// <param name="regKeyPath">Registry</param>
        /// <param name="errorDisplayValue"></param>
        /// <param name="kernel">Kernel</param>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            mErrorDisplay = errorDisplayValue as IErrorDisplay;
            mKernel = kernel;

            if (CommonFunctions.TraceOn(mTraceOn)) CommonFunctions.Trace("FeaturePresenter", "Flashpack Subscribe");
            // The monitor update handler is attached only here, so live updates are seen only
            // after Init has run.
            mFeatureModel.MonitorUpdated += new FeatureMonitorUpdatedEventHandler(OnFeatureMonitorUpdated);
        }

        /// <summary>
        /// Unsubscribes from the feature events and stops monitoring
        /// </summary>
        public void Unload()
        {
            if (CommonFunctions.TraceOn(mTraceOn)) CommonFunctions.Trace("FeaturePresenter", "FlashPack Unsubscribe");

            /* common UI unsubscribe events */
            mFeatureView.UnSubscribeForDummyPlayback();
            mFeatureView.UnSubscribeForPlayback();

            // unsubscribe from feature traps
            mFeatureModel.ErrorOccurred -= new FeatureErrorOccurredEventHandler(OnFeatureErrorOccurred);


            // End monitoring
            mFeatureModel.RunOperationCompleted -= new FeatureRunOperationEventHandler(OnFeatureRunOperationCompleted);
            // Unsubscribing before the stop operation runs means the stop result reaches neither
            // the presenter nor the view.
            mFeatureModel.RunOperationCompleted -= mFeatureView.RunOperationCompleted;
            mFeatureModel.RunOperation(FeatureOperations.StopStartActiveInhibitsMonitorStopOperation);
        }

        /// <summary>
        /// Error occured feature method 
        /// </summary>
        /// <param name="sender">The feature model object</param>
        /// <param name="e">Event</param>
        private void OnFeatureErrorOccurred(object sender, FeatureErrorOccurredEventArgs e)
        {
            // mErrorDisplay is set only by Init, so an error raised before Init throws a
            // NullReferenceException.
            mErrorDisplay.DisplayError(e.ErrorKey, eErrorDisplayStyle.Popup);
        }

        /// <summary>
        /// Run Operation Completed feature method
        /// </summary>
        /// <param name="sender">The feature model object</param>
        /// <param name="e">Event</param>
        private void OnFeatureRunOperationCompleted(object sender, FeatureRunOperationEventArgs e)
        {
            // On success the raw result is handed to the model as an object array; a result of
            // another type reaches ProcessResults as null.
            if ((e.ErrorKey == RunOperationEventError.Succeeded)) // Successed
            {
                FeatureError err = mFeatureModel.ProcessResults(e.Result as object[]);

                // A failed ProcessResults is routed through the same handler as model errors, so
                // it appears as a popup.
                if (err != FeatureError.Succeeded)
                    OnFeatureErrorOccurred(null, new FeatureErrorOccurredEventArgs(err));
            }
            else
            {
                // On failure the result, if present, is cast to string and shown as text; a
                // non-string result throws InvalidCastException here.
                if (e.Result != null)
                {
                    mFeatureView.DisplayText((string)e.Result);
                }
            }
        }

        /// <summary>
        /// The function is used to field update the monitor data on the screen, depending on if it is playback or live data.
        /// </summary>
        /// <param name="sender">The feature model object</param>
        /// <param name="e">Event</param>
        private void OnFeatureMonitorUpdated(object sender, FeatureMonitorUpdatedEventArgs e)
        {
            if ((e.ErrorKey == RunOperationEventError.Succeeded))
            {
                // GridResult[1] must hold an object[] whose first element is itself an object[] of
                // parameter rows; if either cast yields null, the Length check below throws and
                // the view is not refreshed.
                object[] parms = e.GridResult[1] as object[];
                object parm = parms[0];
                parms = parm as object[];
                if (parms.Length > 0)
                {
                    // Element 9 of the row array is read as the connection entry, so a non-empty
                    // row array needs at least ten elements; its second item is compared as a
                    // string against "0007".
                    object[] connectionParms = parms[9] as object[];
                    if ((string)connectionParms[1] == "0007")
                    {
                        // When the connection entry matches "0007", all operations are disabled,
                        // but the grid is still updated and refreshed below.
                        mFeatureView.DisableAllOperations();
                    }
                }
                // Updating, refreshing and clearing the hourglass happen only when the monitor
                // update succeeded; on any other error key the previous values stay on screen and
                // the hourglass is left as it was.
                mFeatureView.UpdateMonitorData(e.GridResult);
                mFeatureView.RefreshGrid();
                mFeatureView.SetHourGlass(false);
            }
        }

        // Load Parameters for Monitor and Inhibits based on the session
        public void InitModel(object pKernel, string bstrConnetionId, int ModuleID)
        {
            // Any failure while reading the grids is reported to the user, and logged only when
            // tracing is on; values collected before the failure are kept.
            try
            {
                // Try to Load Parameters based on Session and Update UI
                //Monitor Parameters
                for (int row = 0; row < mFeatureView.monitorPropertyInspectorView.SummaryGrid.FlexGrid.Rows.Count; row++)
                {
                    // Every row's UserData must be a FeatureParameterDisplayInfo; a row holding
                    // another type throws InvalidCastException and ends both loops.
                    FeatureParameterDisplayInfo parameterDisplayInfo = ((FeatureParameterDisplayInfo)mFeatureView.monitorPropertyInspectorView.SummaryGrid.FlexGrid.Rows[row].UserData);
                    // The same display info is refreshed in place rather than added twice, so the
                    // dictionary keeps one value per parameter across calls.
                    if (this.monitorParameters.ContainsKey(parameterDisplayInfo))
                    {
                        this.monitorParameters[parameterDisplayInfo] = ((FeatureParameterDisplayInfo)mFeatureView.monitorPropertyInspectorView.SummaryGrid.FlexGrid.Rows[row].UserData).ParameterValue;
                    }
                    else
                    {
                        this.monitorParameters.Add(parameterDisplayInfo, ((FeatureParameterDisplayInfo)mFeatureView.monitorPropertyInspectorView.SummaryGrid.FlexGrid.Rows[row].UserData).ParameterValue);
                    }
                }
                // Once collected, the grid selection moves back to the top data cell.
                mFeatureView.monitorPropertyInspectorView.SummaryGrid.MoveToDataCellTop();

                //Inhibits Parameters
                for (int row = 0; row < mFeatureView.inhibitsPropertyInspectorView.SummaryGrid.FlexGrid.Rows.Count; row++)
                {
                    FeatureParameterDisplayInfo parameterDisplayInfo = ((FeatureParameterDisplayInfo)mFeatureView.inhibitsPropertyInspectorView.SummaryGrid.FlexGrid.Rows[row].UserData);
                    if (this.inhibitsParameters.ContainsKey(parameterDisplayInfo))
                    {
                        this.inhibitsParameters[parameterDisplayInfo] = ((FeatureParameterDisplayInfo)mFeatureView.inhibitsPropertyInspectorView.SummaryGrid.FlexGrid.Rows[row].UserData).ParameterValue;
                    }
                    else
                    {
                        this.inhibitsParameters.Add(parameterDisplayInfo, ((FeatureParameterDisplayInfo)mFeatureView.inhibitsPropertyInspectorView.SummaryGrid.FlexGrid.Rows[row].UserData).ParameterValue);
                    }
                }
                mFeatureView.inhibitsPropertyInspectorView.SummaryGrid.MoveToDataCellTop();
            }
            catch (Exception ex)
            {
                CTSMessageBox.Show(StringUtilities.GetLocalizedMessageString("ERROR_IN_READING_DATA") + ex.ToString());
                if (CommonFunctions.TraceOn(mTraceOn))
                {
                    MessageLogger.MessageLogger.LogMessage(new MessageLog(MessageType.Error, ex.Source + " " + ex.Message));
                }
            }
        }

        /// <summary>
        /// Retrieves and formats Monitor and Inhibits parameter information for text print file.
        /// </summary>
        /// <param name="pKernel">Kernel object from Insite used for ECM data connection and retrieval</param>
        /// <param name="bstrConnetionId">SourceAddress object parameter from Insite FeatureView interface class for ECM data</param>
        /// <param name="ModuleID">Asset ModuleID from KMA certificates for 1939 CEL SA validation</param>
        public string PopulateDataForTextPrint(object pKernel, string bstrConnetionId, int ModuleID)
        {
            //Stop & Start Active Inhibits Monitor parameters text print data headers
            string feature;
            // Only the header and divider are produced; the kernel, connection ID and module ID
            // parameters are not read.
            StringBuilder parameterList = new StringBuilder();
            parameterList.Append("***\tStop & Start Active Inhibits Monitor Parameters\t***\n");
            parameterList.Append("----------------------------------------\n");
            feature = parameterList.ToString();

            return feature;
        }

        /// <summary>
        /// Retrieves and formats Monitor parameter information for image print.
        /// </summary>
        public Dictionary<FeatureParameterDisplayInfo, string> GetMoniterParametersValuesForImagePrint()
        {
            // The live dictionary is returned, not a copy, so it reflects the most recent
            // InitModel call.
            return monitorParameters;
        }

        /// <summary>
        /// Retrieves and formats Inhibits parameter information for image print.
        /// </summary>
        public Dictionary<FeatureParameterDisplayInfo, string> GetInhibitsParametersValuesForImagePrint()
        {
            return inhibitsParameters;
        }

        /// <summary>
        /// Retrieves and formats Active Inhibits parameter information for image print.
        /// </summary>
        public Dictionary<string, string> GetActiveInhibitsParametersValuesForImagePrint()
        {
            // Nothing in this class assigns activeInhibitsParameters, so this returns null.
            return activeInhibitsParameters;
        }
    }
}
