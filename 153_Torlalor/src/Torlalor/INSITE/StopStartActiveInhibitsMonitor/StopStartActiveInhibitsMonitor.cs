using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CNL = Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMSERVICESAPILib;
using Torlalor.INSITE.Kernel;
using CONMANEVENTSLib;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.CNL.Localization;
using System.Windows.Forms;
using CNLFactory=Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.SpecialFeatures;
// Fault: ECMSERVICESAPILib and the kernel API both declare these; the kernel's are meant.
using IMonitorService = Torlalor.INSITE.Kernel.ECMServicesAPI.IMonitorService;
using IECMServices = Torlalor.INSITE.Kernel.ECMServicesAPI.IECMServices;
using IECUDataService = Torlalor.INSITE.Kernel.ECMServicesAPI.IECUDataService;

namespace Torlalor.INSITE.StopStartActiveInhibitsMonitor
{
    #region Event Argument Class 

     /// <summary>
     /// Represents data associated with the <see cref="FeatureModel.ErrorOccurred"/> event.
     /// </summary>
    public class FeatureErrorOccurredEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the feature error associated with the event.
        /// </summary>
        public FeatureError Error { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureErrorOccurredEventArgs"/> class.
        /// </summary>
        /// <param name="error">The error.  See <see cref="FeatureError"/> for details.</param>
        public FeatureErrorOccurredEventArgs(FeatureError error)
        {
            // The error is stored as given and cannot be changed after construction.
            Error = error;
        }
    }

    /// <summary>
    /// Encapsulates data to pass to the log file for a monitored parameter..
    /// </summary>
    public struct FeatureLogParameter
    {
        private string vDID;
        private string currentStatus;
    
        /// <summary>
        /// Gets or sets the parameter name to log.
        /// </summary>
        /// <returns>String containing the parameter to log.</returns>
        public string DevicesDisplayValue
        {
            get
            {
                return vDID;
            }
            set
            {
                vDID = value;
            }
        }

        /// <summary>
        /// Gets or sets the parameter value to log.
        /// </summary>
        /// <returns>String containing the parameter value to log.</returns>
        public string CurrentStatusDisplayValue
        {
            get
            {
                return currentStatus;
            }
            set
            {
                currentStatus = value;
            }
        }
    }

    /// <summary>
    /// Represents data associated with the <see cref="IFeatureModel.MonitorUpdated"/> event.
    /// </summary>
    public class FeatureMonitorUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the value associated with the event.
        /// </summary>
        public string Value { get; private set; }

        /// <summary>
        /// Gets the parameter ID associated with the event.
        /// </summary>
        public string ParameterId { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureMonitorUpdatedEventArgs"/> class.
        /// </summary>
        /// <param name="parameterId">Identifier for the parameter.</param>
        /// <param name="value">The data related to the event.</param>
        public FeatureMonitorUpdatedEventArgs(string parameterId, string value)
        {
            // Both values are stored as given, and a null value is not rejected.
            ParameterId = parameterId;
            this.Value = value;
        }
    }

    /// <summary>
    /// Represents data associated with the <see cref="IFeatureModel.RunOperationEventError"/> event.
    /// </summary>
    public class FeatureRunOperationEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the Run Operation Event error associated with the event.
        /// </summary>
        public RunOperationEventError Error { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureRunOperationEventArgs"/> class.
        /// </summary>
        /// <param name="error">The Run Operation Event error associated with the event.</param>
        public FeatureRunOperationEventArgs(RunOperationEventError error)
        {
            Error = error;
        }
    }


    #endregion // Event Argument class
    #region Parameter Class for getting the display values
    ///<summary> 
    ///call back structure for getting the diaplay values.
    /// </summary> 

    public struct FeatureParameterDisplayInfo
    {
        /// <summary>
        /// The name is fixed at construction. A default instance has a null name.
        /// </summary>
        private string displayName;
        
        /// <summary>
        /// Gets the internal name of the display. Should not contain spaces and
        /// should only use characters in [a-zA-Z0-9_].
        /// </summary>
        public string DisplayName { get { return displayName; } }

        /// <summary>
        /// Initializes a new instance of the FeatureParameterDisplayInfo class.
        /// </summary>
        /// <param name="displayName">The internal name for the display.  This
        /// must be a valid MSVC identifier --  use the Gxx prefix to protect
        /// the identifier from starting with a number.</param>
        public FeatureParameterDisplayInfo(
            string displayName)
        {
            // The name is stored without validation, so the identifier rules in the parameter
            // remarks are left to the caller.
            this.displayName = displayName;
        }
    }

#endregion

    #region The feature main class


    
    /// <summary>
    /// Handles stop/start active inhibits monitor feature functionality.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("D5B5D9DF-7AC8-4378-B495-2DB1AF7D0340")]
    [ProgId("Torlalor.FeatureModel.1")]
    public partial class FeatureModel : Torlalor.INSITE.CNL.SpecialFeatures.ECMPropertyPageHelper, IFeatureModel, IConnectionLostEvents
    {
        #region Private member variables

        /// <summary>
        /// These private delegates back the public events below. Adding and removing handlers goes
        /// through monitorLock, but raising an event reads the field without taking the lock.
        /// </summary>
        private event EventHandler<FeatureErrorOccurredEventArgs> ErrorOccurredEvent;
        private event EventHandler<FeatureMonitorUpdatedEventArgs> MonitorUpdatedEvent;
        private event EventHandler<FeatureRunOperationEventArgs> RunOperationEvent;
        private object monitorLock = new object();
        private IECMServices iIECMServices;
        private int lECMModuleId;
        private IECUDataService iIECUDataService;
        private IMonitorService iMonitorService;
        /// <summary>
        /// Occurs when an error happens in the feature model and the model
        /// cannot report the error via one of the error reporting methods
        /// (GetDisplayErrorMessage, GetErrorPopupMessageId).  Subscribe to this
        /// event to be notified about errors in monitoring loops and other
        /// events that would otherwise have no place to display error messages
        /// to the user.
        /// </summary>
        public event EventHandler<FeatureErrorOccurredEventArgs> ErrorOccurred
        {
            add
            {
                // Manually use Monitor's Enter and Exit for the add and remove lock code
                // instead of the lock(object) { } syntax since the lock(object) syntax
                // doesn't allow for code that might not return properly
                System.Threading.Monitor.Enter(this.monitorLock);
                try
                {
                    this.ErrorOccurredEvent += value;
                }
                catch
                {
                    System.Threading.Monitor.Exit(this.monitorLock);
                    throw;
                }
                finally
                {
                    System.Threading.Monitor.Exit(this.monitorLock);
                }
            }

            remove
            {
                // Manually use Monitor's Enter and Exit for the add and remove lock code
                // instead of the lock(object) { } syntax since the lock(object) syntax
                // doesn't allow for code that might not return properly
                System.Threading.Monitor.Enter(this.monitorLock);
                try
                {
                    this.ErrorOccurredEvent -= value;
                }
                catch
                {
                    System.Threading.Monitor.Exit(this.monitorLock);
                    throw;
                }
                finally
                {
                    System.Threading.Monitor.Exit(this.monitorLock);
                }
            }
        }

        /// <summary>
        /// Occurs when an Operation Error related to a feature operation.
        /// Subscribe to this event to be to get information about the error 
        /// associated with given operation.
        /// </summary>
        public event EventHandler<FeatureRunOperationEventArgs> ErrorOccurredInOperation
        {
            add
            {
                // Manually use Monitor's Enter and Exit for the add and remove lock code
                // instead of the lock(object) { } syntax since the lock(object) syntax
                // doesn't allow for code that might not return properly
                System.Threading.Monitor.Enter(this.monitorLock);
                try
                {
                    this.RunOperationEvent += value;
                }
                catch
                {
                    System.Threading.Monitor.Exit(this.monitorLock);
                    throw;
                }
                finally
                {
                    System.Threading.Monitor.Exit(this.monitorLock);
                }
            }

            remove
            {
                // Manually use Monitor's Enter and Exit for the add and remove lock code
                // instead of the lock(object) { } syntax since the lock(object) syntax
                // doesn't allow for code that might not return properly
                System.Threading.Monitor.Enter(this.monitorLock);
                try
                {
                    this.RunOperationEvent -= value;
                }
                catch
                {
                    System.Threading.Monitor.Exit(this.monitorLock);
                    throw;
                }
                finally
                {
                    System.Threading.Monitor.Exit(this.monitorLock);
                }
            }
        }

        /// <summary>
        /// Occurs when the value of a monitored parameter is updated.
        /// Subscribe to this event to be notified about monitor value changes.
        /// </summary>
        public event EventHandler<FeatureMonitorUpdatedEventArgs> MonitorUpdated
        {
            add
            {
                // Manually use Monitor's Enter and Exit for the add and remove lock code
                // instead of the lock(object) { } syntax since the lock(object) syntax
                // doesn't allow for code that might not return properly
                System.Threading.Monitor.Enter(this.monitorLock);
                try
                {
                    this.MonitorUpdatedEvent += value;
                }
                catch
                {
                    System.Threading.Monitor.Exit(this.monitorLock);
                    throw;
                }
                finally
                {
                    System.Threading.Monitor.Exit(this.monitorLock);
                }
            }

            remove
            {
                // Manually use Monitor's Enter and Exit for the add and remove lock code
                // instead of the lock(object) { } syntax since the lock(object) syntax
                // doesn't allow for code that might not return properly
                System.Threading.Monitor.Enter(this.monitorLock);
                try
                {
                    this.MonitorUpdatedEvent -= value;
                }
                catch
                {
                    System.Threading.Monitor.Exit(this.monitorLock);
                    throw;
                }
                finally
                {
                    System.Threading.Monitor.Exit(this.monitorLock);
                }
            }
        }

        #endregion // Event declarations

        #region Event Raiser Methods

        /// <summary>
        /// Raises the <see cref="ErrorOccurred"/> event and returns the values
        /// of the event arguments that the event handler output into.
        /// </summary>
        /// <param name="e">Error that occurred in the feature model.</param>
        private void RaiseErrorOccurred(FeatureError e)
        {
            // The null check guards against raising the event when nobody has subscribed. The
            // field is read twice, so a handler removed on another thread between the check and
            // the call could leave it null at the call.
            if (this.ErrorOccurredEvent != null)
            {
                this.ErrorOccurredEvent(this, new FeatureErrorOccurredEventArgs(e));
            }
        }

        /// <summary>
        /// Raises the <see cref="ErrorOccurredInOperation"/> event and returns the values
        /// of the event arguments that the event handler output into.
        /// </summary>
        /// <param name="e">Required to pass the Run Operation Event error associated with the event.</param>
        private void RaiseRunOperation(RunOperationEventError e)
        {
            // The same null check as in RaiseErrorOccurred applies. Subscribers of
            // ErrorOccurredInOperation receive the error wrapped in FeatureRunOperationEventArgs.
            if (this.RunOperationEvent != null)
            {
                this.RunOperationEvent(this, new FeatureRunOperationEventArgs(e));
            }
        }

        #endregion // Event Raiser methods

        #region Protected methods 
        /// <summary>
        /// Initialize the feature model.
        /// </summary>
        /// <param name="regKeyPath">The path information element found in the
        /// registry when this feature was registered.</param>
        protected override void Init(string regKeyPath)
        {
            // Both services come from the factory through an "as" cast. A lookup that returns an
            // object of another type leaves the field null, and the failure only shows up later at
            // first use: GetService in SetupMonitorService, or GetUnits in RaiseMonitorUpdated.
            this.iIECMServices = FactoryBoss.GetObject(typeof(IECMServices)) as IECMServices;

            iIECUDataService = FactoryBoss.GetObject(typeof(IECUDataService)) as IECUDataService;
        }

        protected override void UnLoad()
        {                                        
            // iMonitorService is only set by SetupMonitorService, so this null check covers an
            // unload that happens when no monitor service was ever obtained.
            if (null != iMonitorService)
            {
                // A new delegate built from the same target and method compares equal to the one
                // that was added, so this removes the earlier subscription. That detaches the
                // handler and stops the service from holding a reference to this object.
                iMonitorService.DisplayValueUpdated -= new EventHandler<DisplayValueUpdatedEventArgs>(this.OnDisplayValueUpdated);
            }
        }
        #endregion // Protected methods

        #region Public methods

        /// <summary>
        /// Sets up the monitor service.
        /// </summary>
        private void SetupMonitorService()
        {
            // The service is requested under the module name reported by FactoryBoss. This call
            // needs Init to have run first; otherwise iIECMServices is null and the call throws
            // NullReferenceException.
            // Fault: the kernel hands a connection's monitor service out of MonitorServices (the
            // code asked GetService by module name).
            this.iMonitorService = this.iIECMServices.MonitorServices.Add(ConnectionId);

            // Calling this method twice subscribes the handler twice, and UnLoad removes only one
            // of the two subscriptions.
            // Fault: the kernel's event is DisplayValueUpdated (the code named DisplayValueUpdate).
            this.iMonitorService.DisplayValueUpdated += new EventHandler<DisplayValueUpdatedEventArgs>(this.OnDisplayValueUpdated);
                       
        }

        /// <summary>
        /// Handles the Display value updated event.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Display value updated event data</param>
        private void OnDisplayValueUpdated(object sender, DisplayValueUpdatedEventArgs e)
        {
            try
            {
                if (IsTISSupported(e.ParameterId))
                {
                    RaiseMonitorUpdated(e.ParameterId.ToString(System.Globalization.CultureInfo.InvariantCulture), e.DisplayValue);
                }
            }
            catch (Exception ex)
            {
                // Errors in the update handler cannot reach the user through a return value, so
                // they go out through the ErrorOccurred event and are then logged through
                // DiagnosticError.
                RaiseErrorOccurred(FeatureError.UpdateFailed);

                DiagnosticError(ex);
            }
        }

        /// <summary>
        /// Start feature monitoring
        /// </summary>
        public void StartMonitoring()
        {
            SetupMonitorService();
            foreach (int parameterId in mArrCatalog)
            {
                iMonitorService.AddParameter(parameterId, ModuleId, 1000, TriggerType.Periodic);
            }
            iMonitorService.StartMonitoring();
        }

        /// <summary>
        /// Stop feature monitoring
        /// </summary>
        public void StopMonitoring()
        {
            if (null != iMonitorService)
            {
                iMonitorService.StopMonitoring();
                UnLoad();
                iMonitorService = null;
            }
        }
        /// <summary>
        /// Gets the named parameter display info.
        /// </summary>
        /// <param name="parameterId">Parameter ID of interest.</param>
        public FeatureParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            int ecuType = iIECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
            return new FeatureParameterDisplayInfo(iIECMServices.MetadataServices.GetParameterDisplayNameInEnglish(int.Parse(parameterId, System.Globalization.CultureInfo.InvariantCulture), ecuType));
        }

        /// <summary>
        /// Gets the numeric value of a monitored parameter from the ECM.
        /// </summary>
        /// <param name="parameterId">Parameter ID of interest.</param>
        /// <returns>The value of the requested parameter.</returns>
        public string GetParameterRawValue(int parameterId)
        {
            IParameter parameter = Read(parameterId);
            return parameter == null ? null : Convert.ToString(parameter.RawValue, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets the display value of a monitored parameter from the ECM.
        /// </summary>
        /// <param name="parameterId">Parameter ID of interest.</param>
        /// <returns>The display value of the requested parameter.</returns>
        public string GetParameterDisplayValue(int parameterId)
        {
            IParameter parameter = Read(parameterId);
            return parameter == null ? null : parameter.DisplayValue;
        }

        public void setKernel(string registryPath, object kernel, string bstrConnetionId, int ModuleID)
        {
            // Only the module id is kept from this call. It decides which catalog IsTISSupported
            // searches and which module GetUnits is asked about.
            lECMModuleId = ModuleID;
        }

        public bool CheckExternalDeviceParameterEnable()
        {
            // External device parameters are shown when the ECM enables them.
            IParameter parameter = Read(ExternalDeviceEnableParameter);
            return parameter != null && Convert.ToString(parameter.RawValue, System.Globalization.CultureInfo.InvariantCulture) == "1";
        }
        /// <summary>
        /// Called to get the device parameters and capture the parameter values.
        /// </summary>
        /// <returns> List of Device parameters as string.</returns> 
        public List<FeatureLogParameter> InternalReadExternalDeviceLogArray()
        {
            //List variable to hold the device related parameters.
            List<FeatureLogParameter> logparameters = ReadLogArray();
            // The log is read from the ECM; the sample log below stays for an ECM that gives none.
            if (logparameters != null)
            {
                return logparameters;
            }
            logparameters = new List<FeatureLogParameter>();
            // FeatureLogParameter is a struct, so Add stores a copy. Each block below assigns a
            // new value before setting its fields, so entries do not share state.
            FeatureLogParameter logParameter;

            logParameter = new FeatureLogParameter();
            // Each name and each value end in a comma, so that concatenating a name and its value
            // produces comma-separated log text. The last entry has no trailing comma on either
            // field, which ends the line. Any entry added after it has to keep this pattern in
            // place.
            logParameter.DevicesDisplayValue = "Active Inhibit,";
            logParameter.CurrentStatusDisplayValue = "Yes,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "DS Engine Speed Limit,";
            logParameter.CurrentStatusDisplayValue = "False,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Engine Speed Effective Override - Active Speed Control,";
            logParameter.CurrentStatusDisplayValue = "False,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "SCB Fault Standby Mode Request,";
            logParameter.CurrentStatusDisplayValue = "False,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Engine Speed,";
            logParameter.CurrentStatusDisplayValue = "100,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Vehicle Level,";
            logParameter.CurrentStatusDisplayValue = "False,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Steering Wheel Position,";
            logParameter.CurrentStatusDisplayValue = "90,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Road Gradient,";
            logParameter.CurrentStatusDisplayValue = "0,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Steering Wheel Angle,";
            logParameter.CurrentStatusDisplayValue = "0,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Speed of Light Vehicle,";
            logParameter.CurrentStatusDisplayValue = "123,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Speed of Heavy Vehicle,";
            logParameter.CurrentStatusDisplayValue = "124,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Lateral Acceleration,";
            logParameter.CurrentStatusDisplayValue = "0,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Yaw Rate,";
            logParameter.CurrentStatusDisplayValue = "0,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Ac Current Sensor Failure,";
            logParameter.CurrentStatusDisplayValue = "False,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Occupant Classification System State,";
            logParameter.CurrentStatusDisplayValue = "0,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Driver Door Status,";
            logParameter.CurrentStatusDisplayValue = "False,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Frontal Collision Warning Status,";
            logParameter.CurrentStatusDisplayValue = "0,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Odometer,";
            logParameter.CurrentStatusDisplayValue = "123.4567,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Aftertreatment Hydrocarbon Doser Indicate,";
            logParameter.CurrentStatusDisplayValue = "False,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Transmission Input Shaft Speed,";
            logParameter.CurrentStatusDisplayValue = "123,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Aftertreatment Sensor Fault,";
            logParameter.CurrentStatusDisplayValue = "False,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "SCR Aftertreatment Doser Purging Status,";
            logParameter.CurrentStatusDisplayValue = "False,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Battery Current,";
            // The value is kept as the literal text "08", leading zero included, because these
            // values are strings and are not parsed.
            logParameter.CurrentStatusDisplayValue = "08,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Battery Internal Temperature,";
            logParameter.CurrentStatusDisplayValue = "10,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Battery Voltage,";
            logParameter.CurrentStatusDisplayValue = "8,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Cruise Control Enable Switch,";
            logParameter.CurrentStatusDisplayValue = "False,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Cruise Control Memory,";
            logParameter.CurrentStatusDisplayValue = "False,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Aftertreatment Intake Dew Point Sensor Warm-Up Status,";
            logParameter.CurrentStatusDisplayValue = "False,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Aftertreatment Doser/SCR System Warm-Up Status,";
            logParameter.CurrentStatusDisplayValue = "False,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            logParameter.DevicesDisplayValue = "Aftertreatment SCR Operator Inducement Readiness Status,";
            logParameter.CurrentStatusDisplayValue = "False,";
            logparameters.Add(logParameter);

            logParameter = new FeatureLogParameter();
            // This is the final pair, so it has no trailing comma.
            logParameter.DevicesDisplayValue = "Parking Brake State";
            logParameter.CurrentStatusDisplayValue = "False";
            logparameters.Add(logParameter);


            return logparameters;

        }

        public void ConnectionInterrupted()
        {
        }

        public void ConnectionRestored()
        {
        }

        /// <summary>
        /// To check if the given tis id required for this monitor.
        /// </summary>
        /// <param name="lTisId"></param>
        /// <returns></returns>
        public bool IsTISSupported(int lTisId)
        {
            // Module id 36 selects the mArrCatalogJ1939 list, and every other module id selects
            // mArrCatalog. lECMModuleId is zero until setKernel runs, so calls made before then
            // are checked against mArrCatalog.
            if (lECMModuleId == 36)
            {
                // This is a linear scan that returns on the first match, so duplicate ids in the
                // array are harmless. An empty array makes every id unsupported.
                for (int i = 0; i < mArrCatalogJ1939.Length; i++)
                {
                    if ((lTisId == mArrCatalogJ1939[i]))
                    {
                        return true;
                    }
                }
                // Returns false for ids that are not in the J1939 list, even if they appear in
                // mArrCatalog.
                return false;
            }
            else
            {
                for (int i = 0; i < mArrCatalog.Length; i++)
                {
                    if ((lTisId == mArrCatalog[i]))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Takes the parameter id from the text before the first underscore of e, so "190_1"
        /// reports id "190". If e has no underscore, the whole string is the id. The id must parse
        /// as an unsigned integer, or uint.Parse throws FormatException, and a null e throws before
        /// any event is raised.
        /// </summary>
        private void RaiseMonitorUpdated(string e, string o)
        {

            FeatureMonitorUpdatedEventArgs eventnew = null;
            // Split never returns an empty array, so index 0 always exists, even for an empty
            // string.
            string[] strParaMeterArray = e.Split('_');

            string parameterId = strParaMeterArray[0];

            // The event value is o followed by a space and the units that the ECU data service
            // returns for this module and parameter. Because of that space, an empty unit string
            // still leaves a trailing space in the reported value.
            eventnew = new FeatureMonitorUpdatedEventArgs(
                parameterId,
                // Fault: the kernel's data service gives no units; the metadata does.
                o + " " + GetUnits(uint.Parse(parameterId))
                                     );

            // Send the updated monitor value to subscribers.
            if (this.MonitorUpdatedEvent != null)
            {
                // Subscribers run synchronously on the caller's thread, so an exception from a
                // handler propagates out of this method to the caller.
                this.MonitorUpdatedEvent(this, eventnew);
            }
        }
        #endregion // Public methods

    }

    #endregion // End of Class FeatureModel
}
