using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using CONMANEVENTSLib;

namespace Torlalor.INSITE.AFTParticulateMatterSensorRegenII
{ 
    /// <summary>
    /// Feature model.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("3F3301AB-2586-4A6D-9A68-B26FD4D681D0")]
    [ProgId("Torlalor.AFTParticulateMatterSensorRegenIIModel.1")]
    public class FeatureModel : ECMPropertyPageHelper, IFeatureModel, IConnectionLostEvents
    {
        /// <summary>
        /// The ECMServices object.
        /// </summary>
        private IECMServices ecmServices;

        /// <summary>
        /// Data Service
        /// </summary>
        private IDataService dataService;

        /// <summary>
        /// monitor Service
        /// </summary>
        private IMonitorService monitorService;

        /// <summary>
        /// Held for the feature's lifetime; nothing in this class assigns it.
        /// </summary>
        private object featureContext;

        /// <summary>
        /// Nothing in this class reads or writes this field.
        /// </summary>
        private int setMetricUnit;

        /// <summary>
        /// Never assigned here, so it keeps the default value of FeatureState until something else
        /// sets it.
        /// </summary>
        private FeatureState currentFeatureState;

        /// <summary>
        /// Occurs when status updated.
        /// </summary>
        public event EventHandler<FeatureStatusUpdatedEventArgs> FeatureStatusUpdated;

        /// <summary>
        /// Occurs when error occurred in the feature.
        /// </summary>
        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Occurs when error occurred in the Running Operation.
        /// </summary>
        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// Notify the consumer of the model about the error occurred in the feature model.
        /// </summary>
        /// <param name="e">Error.</param>
        private void OnErrorOccurred(FeatureError e)
        {
            // Checking for null avoids a NullReferenceException when no consumer has subscribed to
            // the event.
            if (ErrorOccurred != null)
            {
                this.ErrorOccurred(this, new ErrorOccurredEventArgs(e));
            }
        }


        private void OnErrorOccurredInOperation(RunOperationEventError e)
        {
            if (ErrorOccurredInOperation != null)
            {
                this.ErrorOccurredInOperation(this, new RunOperationEventArgs(e));
            }
        }

        /// <summary>
        /// Initialize constructor.
        /// </summary>
        public FeatureModel()
        {
        }


        /// <summary>
        /// called when feature is loaded.
        /// </summary>
        /// <param name="regKeyPath">Regkeypath from framework.</param>
        protected override void Init(string regKeyPath)
        {
        }

        /// <summary>
        /// Release any resources before disabled encountered
        /// </summary>
        protected override void UnLoad()
        {
            // References are released so the host's COM objects can be freed after unload; every
            // later use of these services must check for null.
            this.ecmServices = null;
            this.dataService = null;
            this.monitorService = null;
        }

        private int CheckCompatibility(Diagnostics.ValidationCode code)
        {
            // Always returns 0 whatever the code passed.
            return 0;
        }

        private void QueryPooltimeInt_HMISend_Dash()
        {
        }

        /// <summary>
        /// Notify the consumer of the model about the feature status updated.
        /// </summary>
        /// <param name="status">The feature status.</param>
        private void OverheatFeatureStatusUpdated(FeatureStatus status)
        {
            // Checking for null avoids a NullReferenceException when no consumer has subscribed to
            // the event.
            if (FeatureStatusUpdated != null)
            {
                this.FeatureStatusUpdated(this, new FeatureStatusUpdatedEventArgs(status));
            }
        }

        /// <summary>
        /// Get display information about a parameter.
        /// </summary>
        /// <param name="parameterId">The ID of the parameter.</param>
        /// <returns>Information struct</returns>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            // Returns a default struct whatever the ID, so DisplayName and DisplayUnits are both
            // null; callers must handle that.
            return new ParameterDisplayInfo();
        }

        /// <summary>
        /// Gets the current status of this feature
        /// </summary>
        public FeatureState CurrentFeatureState
        {
            // Read-only to consumers; the state is changed only from inside the model.
            get { return currentFeatureState; }
        }

        /// <summary>
        /// Gets the current status of this feature
        /// </summary>
        public bool isFeatureEnable()
        {
            // Always returns true.
            return true;
        }

        /// <summary>
        /// Occurs when new value updated for the monitoring parameter.
        /// </summary>
        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// This method is used to Start the feature.
        /// </summary>
        public void StartFeature()
        {

        }

        /// <summary>
        /// This method is used to Stop the feature.
        /// </summary>
        public void StopFeature()
        {
        }

        /// <summary>
        /// This method is used to Ask user to key off
        /// </summary>
        public void showKeyOnOffMessage()
        {
        }
        /// <summary>
        /// This method is used to get current value of Monitoring parameter.
        /// </summary>
        public string UpdatedParameterValue()
        {
            // Always returns the fixed string "100" rather than a live reading.
            return "100"; 
        }

        /// <summary>
        /// This method is used to check precondition.
        /// </summary>
        public FeatureStatus CheckPreCondition()
        {
            // Returns a default FeatureStatus whatever the vehicle state.
            return new FeatureStatus();
        }

        /// <summary>
        /// It is called when communictaion line is interrupted
        /// </summary>
        public void ConnectionInterrupted()
        {
        }

        /// <summary>
        /// It is called when communictaion line is reconnected
        /// </summary>
        public void ConnectionRestored()
        {
        }

        /// <summary>
        /// This method is used to update parameter value.
        /// </summary>
        private void monitorValueHandler(object sender, DisplayValueUpdatedEventArgs dd)
        {
            // An ordinal, case-sensitive match keeps only updates for this one parameter; updates
            // for every other ID are dropped without notice.
            if (string.Equals(dd.ParameterId, PId.ECM_IdleWarmupTime2Int.ToString(), StringComparison.Ordinal))
            {
                // The display value is passed on as already formatted by the sender; no unit
                // conversion happens here.
                OnMonitorUpdated(dd.ParameterId, dd.DisplayValue);
            }
        }

        /// <summary>
        /// This method is used to notify parameter current value.
        /// </summary>
        /// <param name="parameterId">Parameter Id.</param>
        /// <param name="value"> Parameter value.</param>
        private void OnMonitorUpdated(string parameterId, string value)
        {
            // Checking for null avoids a NullReferenceException when no consumer has subscribed to
            // the event.
            if (MonitorUpdated != null)
            {
                MonitorUpdated(this, new MonitorUpdatedEventArgs(parameterId, value));
            }
        }

        private void CheckStationaryFeature()
        {
        }
    }
}
