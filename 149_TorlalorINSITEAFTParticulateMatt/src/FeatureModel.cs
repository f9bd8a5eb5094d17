using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using CONMANEVENTSLib;

namespace Torlalor.INSITE.AFTParticulateMatterSensorRegenII
{ 
    /// <summary>
    /// Feature model: reads the regeneration's status (its preconditions) and the monitored value
    /// from the ECM through the helper's data service, runs the regeneration's operation (start and
    /// stop) and, while it runs, follows the status and the monitored value through a monitor of
    /// the kernel. A status other than Active ends the run; a precondition the ECM reports then
    /// stops the regeneration on the ECM. The status events are raised on the page's thread.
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
        /// Precondition until the regeneration is started; Running while it runs, Stopped once it
        /// has ended, OperationFailed when the ECM did not start it.
        /// </summary>
        private FeatureState currentFeatureState;

        /// <summary>
        /// The last status reported while the regeneration runs, so that a status is reported once
        /// when it changes.
        /// </summary>
        private FeatureStatus lastStatus = FeatureStatus.Unknown;

        private bool isMonitoring;

        /// <summary>
        /// A control of the page's thread, made in Init: the status events are raised through it.
        /// </summary>
        private Control uiThread;

        private ILocalizedStringProvider localizedStrings;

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
            try
            {
                base.Init(regKeyPath);
                uiThread = new Control();
                uiThread.CreateControl();
                localizedStrings = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
                localizedStrings.StringTable = FeatureResources.ResourceManager;
                this.ecmServices = GetSubSystem(typeof(IECMServices), SubSystemIDs.ECMServices, new Version(1, 2), true) as IECMServices;
                this.dataService = GetSubSystem(typeof(IDataService), SubSystemIDs.DataService, new Version(1, 1), true) as IDataService;
                this.monitorService = this.ecmServices.MonitorServices.Add(ConnectionId);
                this.monitorService.AddParameter(FeatureConstants.StatusToken, ModuleId, FeatureConstants.MonitorSamplingRate, TriggerType.Periodic);
                this.monitorService.AddParameter(ToId(PId.ECM_IdleWarmupTime2Int), ModuleId, FeatureConstants.MonitorSamplingRate, TriggerType.Periodic);
                this.monitorService.DisplayValueUpdated += monitorValueHandler;
                this.monitorService.DisplayValueUpdated += statusValueHandler;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Release any resources before disabled encountered
        /// </summary>
        protected override void UnLoad()
        {
            try
            {
                // A regeneration still running when the page closes is stopped on the ECM.
                if (currentFeatureState == FeatureState.Running)
                {
                    StopFeature();
                }
                if (this.monitorService != null)
                {
                    StopMonitoring();
                    this.monitorService.DisplayValueUpdated -= monitorValueHandler;
                    this.monitorService.DisplayValueUpdated -= statusValueHandler;
                    this.ecmServices.MonitorServices.Remove(this.monitorService.Id);
                }
                if (uiThread != null)
                {
                    uiThread.Dispose();
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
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
            // From the metadata of the feature's ECU; a parameter it does not know (or a failure)
            // gives a default struct, so DisplayName and DisplayUnits are both null; callers must
            // handle that.
            try
            {
                int ecuType = GetECUType();
                IMetadataServices metadata = this.ecmServices.MetadataServices;
                IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, ToId(parameterId));
                if (definition != null)
                {
                    return new ParameterDisplayInfo(metadata.GetParameterDisplayNameInEnglish(definition.Id, ecuType),
                        metadata.GetUnitShortNameInEnglish(definition.UnitId));
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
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
            // Whether the metadata of the feature's ECU knows the regeneration's status and its
            // operation.
            try
            {
                int ecuType = GetECUType();
                IParameterDefinitions definitions = this.ecmServices.MetadataServices.ParameterDefinitions;
                return definitions.IsParameterSupported(ecuType, FeatureConstants.StatusToken)
                    && definitions.IsParameterSupported(ecuType, FeatureConstants.OperationId);
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return false;
            }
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
            // The caller has checked the preconditions. An operation the ECM did not run leaves
            // the feature in OperationFailed and is reported.
            if (!RunOperation(FeatureConstants.StartArgument))
            {
                currentFeatureState = FeatureState.OperationFailed;
                OnErrorOccurredInOperation(RunOperationEventError.StartOperationFailed);
                return;
            }
            currentFeatureState = FeatureState.Running;
            lastStatus = FeatureStatus.TestOperationInitiated;
            OverheatFeatureStatusUpdated(FeatureStatus.TestOperationInitiated);
            StartMonitoring();
        }

        /// <summary>
        /// This method is used to Stop the feature.
        /// </summary>
        public void StopFeature()
        {
            StopMonitoring();
            currentFeatureState = FeatureState.Stopped;
            if (!RunOperation(FeatureConstants.StopArgument))
            {
                OnErrorOccurredInOperation(RunOperationEventError.StopOperationFailed);
            }
        }

        /// <summary>
        /// This method is used to Ask user to key off
        /// </summary>
        public void showKeyOnOffMessage()
        {
            ShowMessageBox(localizedStrings == null ? "KeyOffOnMessage" : localizedStrings.GetLocalizedString("KeyOffOnMessage"));
        }
        /// <summary>
        /// This method is used to get current value of Monitoring parameter.
        /// </summary>
        public string UpdatedParameterValue()
        {
            // A value that cannot be read is reported and shown as NoValue.
            try
            {
                IParameter parameter = this.dataService.ReadParameter(ToId(PId.ECM_IdleWarmupTime2Int));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return parameter.DisplayValue;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            OnErrorOccurred(FeatureError.FailedToReadParameterData);
            return FeatureConstants.NoValue;
        }

        /// <summary>
        /// This method is used to check precondition.
        /// </summary>
        public FeatureStatus CheckPreCondition()
        {
            // The status the ECM reports: Inactive when nothing keeps the regeneration from
            // running, else the precondition that does. One that cannot be read is reported and
            // is Unknown, as is a number the feature does not know.
            try
            {
                IParameter parameter = this.dataService.ReadParameter(FeatureConstants.StatusToken);
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return ToFeatureStatus(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture));
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            OnErrorOccurred(FeatureError.FailedToReadFeatureStatusEnum);
            return FeatureStatus.Unknown;
        }

        /// <summary>
        /// It is called when communictaion line is interrupted
        /// </summary>
        public void ConnectionInterrupted()
        {
            // The regeneration is no longer followed; the page is told on its thread.
            Raise(() =>
            {
                StopMonitoring();
                if (currentFeatureState == FeatureState.Running)
                {
                    currentFeatureState = FeatureState.Stopped;
                }
                OverheatFeatureStatusUpdated(FeatureStatus.InvalidApplicationState);
            });
        }

        /// <summary>
        /// It is called when communictaion line is reconnected
        /// </summary>
        public void ConnectionRestored()
        {
            Raise(() =>
            {
                currentFeatureState = FeatureState.Precondition;
                OverheatFeatureStatusUpdated(CheckPreCondition());
            });
        }

        /// <summary>
        /// This method is used to update parameter value.
        /// </summary>
        private void monitorValueHandler(object sender, DisplayValueUpdatedEventArgs dd)
        {
            // An ordinal, case-sensitive match keeps only updates for this one parameter; updates
            // for every other ID are dropped without notice.
            if (string.Equals(dd.ParameterId.ToString(CultureInfo.InvariantCulture), PId.ECM_IdleWarmupTime2Int.ToString(), StringComparison.Ordinal))
            {
                // The display value is passed on as already formatted by the sender; no unit
                // conversion happens here.
                OnMonitorUpdated(dd.ParameterId.ToString(CultureInfo.InvariantCulture), dd.DisplayValue);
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

        /// <summary>
        /// A new value of the status while the regeneration runs (on the monitor's thread): it is
        /// followed on the page's thread.
        /// </summary>
        private void statusValueHandler(object sender, DisplayValueUpdatedEventArgs dd)
        {
            if (dd.ParameterId == FeatureConstants.StatusToken && dd.DisplayValue != null)
            {
                FeatureStatus status = ToFeatureStatus(dd.DisplayValue);
                Raise(() => FollowStatus(status));
            }
        }

        /// <summary>
        /// Reports a status that has changed while the regeneration runs. A result (pass, fail)
        /// ends the run; any other status but Active is a precondition the ECM reports, and the
        /// regeneration is stopped on the ECM.
        /// </summary>
        private void FollowStatus(FeatureStatus status)
        {
            if (currentFeatureState != FeatureState.Running || status == lastStatus)
            {
                return;
            }
            lastStatus = status;
            if (status == FeatureStatus.TestPass || status == FeatureStatus.TestFail)
            {
                StopMonitoring();
                currentFeatureState = FeatureState.Stopped;
            }
            else if (status != FeatureStatus.Active)
            {
                StopFeature();
            }
            OverheatFeatureStatusUpdated(status);
        }

        private static FeatureStatus ToFeatureStatus(string value)
        {
            double number;
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                && Enum.IsDefined(typeof(FeatureStatus), (int)number))
            {
                return (FeatureStatus)(int)number;
            }
            return FeatureStatus.Unknown;
        }

        /// <summary>
        /// Runs the regeneration's operation with the test state given (start or stop); false when
        /// it could not be run or the ECM did not accept it.
        /// </summary>
        private bool RunOperation(int testState)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(FeatureConstants.TestStateToken, testState);
                IGroup outParams;
                return this.dataService.ExecuteOperation(FeatureConstants.OperationId, inputArgs, out outParams) == FeatureConstants.OperationSuccess;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return false;
            }
        }

        private void StartMonitoring()
        {
            if (!isMonitoring && this.monitorService != null)
            {
                isMonitoring = true;
                this.monitorService.StartMonitoring();
            }
        }

        private void StopMonitoring()
        {
            if (isMonitoring && this.monitorService != null)
            {
                isMonitoring = false;
                this.monitorService.StopMonitoring();
            }
        }

        /// <summary>
        /// The type of the feature's ECU, by which the metadata knows its parameters.
        /// </summary>
        private int GetECUType()
        {
            IConnection connection = this.ecmServices.Connections.Get(ConnectionId);
            if (connection != null && connection.Systems != null)
            {
                foreach (ISystem system in connection.Systems)
                {
                    IECU ecu = system.GetECU(ModuleId);
                    if (ecu != null)
                    {
                        return ecu.ECUType;
                    }
                }
            }
            return 0;
        }

        private static int ToId(string parameterId)
        {
            return int.Parse(parameterId, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Runs on the page's thread: at once when called there (or before Init), else queued.
        /// </summary>
        private void Raise(Action raise)
        {
            Control control = uiThread;
            if (control == null || !control.InvokeRequired)
            {
                raise();
            }
            else if (!control.IsDisposed)
            {
                control.BeginInvoke(raise);
            }
        }
    }
}
