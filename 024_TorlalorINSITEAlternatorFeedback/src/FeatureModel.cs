/*
 * Backs an alternator feedback monitor page. It fetches the kernel's data, ECM, metadata and
 * monitor services through a registry in Init, records which parameters the first detected AAP
 * file supports, and keeps each parameter's latest display string in the form's faultLog.
 * SetMonitorGrid seeds that log with one read per supported parameter and registers each with the
 * monitor service. BeginMonitoring then subscribes and starts sampling; each sample is passed to
 * the loading thread, stored, and announced through MonitorUpdated. Failed reads raise
 * ErrorOccurred, and the counter reset runs inside an event-log operation that a finally block
 * commits.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.CNL.Localization;
using System.Windows.Forms;
using DataGridView = C1.Win.C1FlexGrid.C1FlexGrid;
using CalibrationProperties = System.Object;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.CSSHelperComponent.Forms;
using Torlalor.INSITE.CNL.Errors;
using ECMVEDV3 = ECMSERVICESAPILib.IECMServicesOld;
using ECMSERVICESAPILib;
using Torlalor.INSITE.AlternatorFeedbackMonitorVer2;
using OBDDMDTIDNO_COUNTERS = ECMSERVICESAPILib.OBDDMDTIDNOEnum;
using Torlalor.INSITE.CNL.Help;
using C1.Win.C1FlexGrid;
using CONMANCLIENTATTRIBUTESLib;
using Torlalor.INSITE.Kernel.DataServices;
// The kernel's API and the connection manager's both name these: the monitor service is the
// kernel's, the connections and their kinds are the connection manager's.
using IMonitorService = Torlalor.INSITE.Kernel.ECMServicesAPI.IMonitorService;
using IConnection = CONMANCLIENTATTRIBUTESLib.IConnection;
using ConnectionType = CONMANCLIENTATTRIBUTESLib.ConnectionType;

namespace Torlalor.INSITE.AlternatorFeedbackMonitorVer2
{
    /// <summary>
    /// Carries the FeatureError that ReadParameter reports through ErrorOccurred; the constructor
    /// sets it, and it is read-only outside the class.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        private FeatureError _Error;

        public ErrorOccurredEventArgs(FeatureError error)
        {
            Error = error;
        }

        public FeatureError Error
        {
            get
            {
                return _Error;
            }
            private set
            {
                _Error = value;
            }
        }
    }

    /// <summary>
    /// Carries the RunOperationEventError that ErrorOccurredInOperation raises when the counter
    /// reset is refused or throws.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        private RunOperationEventError error;

        public RunOperationEventArgs(RunOperationEventError error)
        {
            Error = error;
        }

        public RunOperationEventError Error
        {
            get
            {
                return error;
            }
            private set
            {
                error = value;
            }
        }
    }

    public class FeatureLogParameters
    {
        public int ParameterId
        {
            get;
            set;
        }

        public string DisplayName
        {
            get;
            set;
        }

        public List<string> Value
        {
            get;
            set;
        }

        public string Unit
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Pairs a parameter id with a display string. OnDisplayValueUpdated fills it with the value
    /// read back from the fault log through GetDisplayValue, not with the sample's own value.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        private string _Value;
        private int _ParameterId;

        public MonitorUpdatedEventArgs(int parameterId, string value)
        {
            Value = value;
            ParameterId = parameterId;
        }

        public string Value
        {
            get
            {
                return this._Value;
            }
            private set
            {
                this._Value = value;
            }
        }
        public int ParameterId
        {
            get
            {
                return _ParameterId;
            }
            private set
            {
                _ParameterId = value;
            }
        }
    }

    /// <summary>
    /// A localized name and unit symbol for one parameter, built by GetParameterDisplayInfo;
    /// neither field can change after construction.
    /// </summary>
    public struct ParameterDisplayInfo
    {
        private string displayName;
        private string displayUnits;

        public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            this.displayName = displayName;
            this.displayUnits = displayUnits;
        }

        public string DisplayName
        {
            get { return displayName; }
        }

        public string DisplayUnits
        {
            get { return displayUnits; }
        }
    }

    /// <summary>
    /// ClassInterfaceType.None gives COM clients no generated class interface, so they reach this
    /// class through the interfaces it implements. IConnectionLostEvents is why
    /// ConnectionInterrupted and ConnectionRestored exist.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("FD4D0B19-386F-4E46-BF54-D37780C939A7")]
    [ProgId("Torlalor.AlternatorFeedbackMonitorVer2Model.1")]
    public class FeatureModel : ECMPropertyPageHelper, IFeatureModel, CONMANEVENTSLib.IConnectionLostEvents
    {
        #region "-- Define Variables -- "
        /// <summary>
        /// Backing delegates for the three public events. The events' add and remove accessors
        /// change these directly, and the raising helpers call them only when they are non-null.
        /// </summary>
        private EventHandler<ErrorOccurredEventArgs> ErrorOccurredEvent;
        private EventHandler<RunOperationEventArgs> ErrorOccurredInOperationEvent;
        private EventHandler<MonitorUpdatedEventArgs> MonitorUpdatedEvent;

        object Lockobj = new object();
        bool flag = false;

        IDataService iDataService;

        private int sessionID;

        IECMServices iEcmServices = null;
        ECMVEDV3 iECMServicesOld = null;
        IMetadataServices iMetadataServices = null;

        List<string> paramList = new List<string>();
        List<string> paramList1 = new List<string>();
        /// <summary>
        /// Parameter ids supported by the first AAP file, filled in Init. SupportedParametersList
        /// returns this same list object, so a caller that changes it changes what SetMonitorGrid
        /// registers.
        /// </summary>
        List<int> supportedList = new List<int>();

        private IMonitorService iMonitorService;

        /// <summary>
        /// Resolves every service this model uses; it is created with this model as owner and
        /// released in UnLoad.
        /// </summary>
        private readonly ServiceRegistry registry;

        /// <summary>
        /// A window of the thread that loaded the model (the page's): the monitor's values are
        /// handed to that thread through it.
        /// </summary>
        private Control invoker;

        /// <summary>
        /// The event-log operation that RunOperationBegin opens; it is non-null only until
        /// RunOperationEnded commits and clears it.
        /// </summary>
        private Operation runningOperation;
        #endregion

        #region "Public methods"

        /// <summary>
        /// Parameterless, so the host can create it by its ProgId.
        /// </summary>
        public FeatureModel()
        {
            // No service is fetched here, only in Init, so members that use the service fields
            // rely on Init having run first.
            registry = new ServiceRegistry(this);
        }

        #endregion

        #region "-- Public Variables -- "

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred
        {
            add { ErrorOccurredEvent += value; }
            remove { ErrorOccurredEvent -= value; }
        }

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation
        {
            add { ErrorOccurredInOperationEvent += value; }
            remove { ErrorOccurredInOperationEvent -= value; }
        }

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated
        {
            add { MonitorUpdatedEvent += value; }
            remove { MonitorUpdatedEvent -= value; }
        }


        /// <summary>
        /// Maps a parameter id, given as its decimal string, to the fault-log string that
        /// UpdateParameterValue last stored for it; for example, "33" returns BatteryVoltage. The
        /// match is textual, so "033" does not find 33.
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            switch (tokenId)
            {
                case "31":
                    return frmAlternatorFeedbackMonitorVer2.faultLog.ARMVoltage;

                case "30":
                    return frmAlternatorFeedbackMonitorVer2.faultLog.FieldVoltage;

                case "32":
                    return frmAlternatorFeedbackMonitorVer2.faultLog.CalculatedRegulatorVoltage;

                case "33":
                    return frmAlternatorFeedbackMonitorVer2.faultLog.BatteryVoltage;

                case "34":
                    return frmAlternatorFeedbackMonitorVer2.faultLog.CalculatedFieldCurrent;

                case "20":
                    return frmAlternatorFeedbackMonitorVer2.faultLog.MeasuredFieldCurrent;


                default:
                    return "test";
            }
        }

        /// <summary>
        /// Raises ErrorOccurred synchronously on the caller's thread; with no subscriber, the error
        /// goes nowhere.
        /// </summary>
        void OnErrorOccurred(FeatureError e)
        {
            if (ErrorOccurredEvent != null)
            {
                ErrorOccurredEvent(this, new ErrorOccurredEventArgs(e));
            }
        }

        /// <summary>
        /// Raises ErrorOccurredInOperation with the given error. The reset calls it only when the
        /// operation returns a nonzero code or throws.
        /// </summary>
        void RunOperationStarted(RunOperationEventError e)
        {
            if (ErrorOccurredInOperationEvent != null)
            {
                ErrorOccurredInOperationEvent(this, new RunOperationEventArgs(e));
            }
        }

        /// <summary>
        /// Opens an event-log operation under the reset's name; it must be paired with
        /// RunOperationEnded, which the reset calls from its finally block.
        /// </summary>
        void RunOperationBegin()
        {
            runningOperation = EventLog.BeginOperation("ResetAlternatorFeedbackMonitorVer2Data");
        }

        /// <summary>
        /// Clearing the field after the commit means a later reset always begins a new operation.
        /// </summary>
        void RunOperationEnded()
        {
            EventLog.CommitOperation(runningOperation);
            runningOperation = null;
        }

        /// <summary>
        /// The files that list the parameters of the AAPs the CSS helper component detected.
        /// </summary>
        private List<string> AapFiles
        {
            // Queries the helper component and builds a new list on each access. Init takes index
            // 0 and GetFileParameters takes the last entry; these are the same file when exactly
            // one AAP is detected.
            get
            {
                List<string> files = new List<string>();
                foreach (IAapInfo aap in registry.GetService<ICSSHelperComponentContracts>().GetDetectedAAPs())
                {
                    files.Add(aap.FileName);
                }
                return files;
            }
        }

        /// <summary>
        /// Returns the same fault-log strings as GetDisplayValue for the same tokens; no separate
        /// raw form is kept.
        /// </summary>
        public string GetRawValue(string tokenId)
        {
            switch (tokenId)
            {
                case "31":   //"ARM Voltage",
                    return frmAlternatorFeedbackMonitorVer2.faultLog.ARMVoltage;

                case "30":	//Field Voltage
                    return frmAlternatorFeedbackMonitorVer2.faultLog.FieldVoltage;

                case "32":	//Calculated Regulator Voltage
                    return frmAlternatorFeedbackMonitorVer2.faultLog.CalculatedRegulatorVoltage;

                case "33":	//Batter Voltage
                    return frmAlternatorFeedbackMonitorVer2.faultLog.BatteryVoltage;

                case "34":	//Calculated Field Current
                    return frmAlternatorFeedbackMonitorVer2.faultLog.CalculatedFieldCurrent;

                case "20":	//Measure FieldCurrent
                    return frmAlternatorFeedbackMonitorVer2.faultLog.MeasuredFieldCurrent;


                default:
                    return "test";
            }
        }

        public bool IsTokenSupported(int parameterId)
        {
            bool ret = true;

                return ret;

        }

        protected override void Init(string regKeyPath) 
        {
            // The control belongs to the thread that runs Init, so BeginInvoke in
            // OnDisplayValueUpdated runs its delegates on that thread; updates are skipped while
            // the control has no handle.
            invoker = new Control();
            invoker.CreateControl();
            iDataService   = registry.GetService<IDataService>();
            iEcmServices   = registry.GetService<IECMServices>();
            iECMServicesOld = registry.GetService<ECMVEDV3>();
            iMetadataServices = registry.GetService<IMetadataServices>();
            iMonitorService = registry.GetService<IMonitorService>();

            // At least one AAP must be detected, because AapFiles[0] on an empty list throws
            // ArgumentOutOfRangeException. The ids are appended, so a second Init would add
            // duplicates and SetMonitorGrid would register them twice.
            System.Collections.Generic.List<int> SupportedInfoModes = iEcmServices.GetAapSupportedParameters(AapFiles[0], true);
            for (int i = 0; i < SupportedInfoModes.Count; i++)
            {
                 supportedList.Add(SupportedInfoModes[i]);
            }



        }

        protected override void UnLoad()
        {
            // Unsubscribing comes before the registry is released, so no further sample reaches
            // this model. The control is disposed last, and OnDisplayValueUpdated checks
            // IsDisposed before queuing work.
            if (iMonitorService != null)
            {
                iMonitorService.DisplayValueUpdated -= OnDisplayValueUpdated;
            }
            registry.Release();
            if (invoker != null)
            {
                invoker.Dispose();
            }
        }

        private int intsort(object x)
        {
            return 0;
        }

        private bool IsDPF3Supported()
        {
              return true;
        }


        /// <summary>
        /// The parameter's unit in the configuration; null for one it does not define.
        /// </summary>
        public string GetPCFGParameterUnit(int parameterId) 
        {
            return iMetadataServices.GetPCFGParameterUnit(parameterId);
        }

        public bool IsSimulatorConnection()
        {

            bool retVal = false;
    
            // Returns true when any current connection is a virtual ECM; the loop does not stop at
            // the first match, and an empty list gives false.
            List<IConnection> connections = iEcmServices.GetCurrentConnections();

            foreach (IConnection connection in connections)
            {
                // Converts the connection's type by parsing its string form into this library's
                // ConnectionType; a name that enum does not define makes Enum.Parse throw
                // ArgumentException.
                ConnectionType connectionType = (ConnectionType)Enum.Parse(typeof(ConnectionType), connection.Type.ToString());
                if(connectionType == ConnectionType.VirtualEcm)
                {
                    retVal = true;
                }
            }

			return retVal;
        }

        public List<int> SupportedParametersList
        {
            get { return supportedList; }
        }

        /// <summary>
        /// Reads the supported parameters into the fault log and has the monitor service follow
        /// them.
        /// </summary>
        public void SetMonitorGrid()
        {
            // A parameter that fails to read keeps its old fault-log string, but it is still
            // registered for periodic sampling at FeatureTokens.MonitorSamplingRate, so later
            // samples can fill it in. ReadParameter has already raised ErrorOccurred for that
            // parameter.
            foreach (int parameterId in supportedList)
            {
                IParameter parameter = ReadParameter(parameterId);
                if (parameter != null)
                {
                    UpdateParameterValue(parameterId, parameter.DisplayValue);
                }
                iMonitorService.AddParameter(parameterId, ModuleId, FeatureTokens.MonitorSamplingRate, TriggerType.Periodic);
            }
        }

        // IFeatureModel returns a nullable ParameterDisplayInfo; this one did not match it (CS0738).
        public ParameterDisplayInfo? GetParameterDisplayInfo(string parameterId)
        {
            // int.Parse throws FormatException for a non-numeric id and OverflowException beyond
            // the Int32 range. Unlike GetDisplayValue, the match is numeric, so "031" still finds
            // 31.
            int paramId = int.Parse(parameterId);
            switch (paramId)
            {
                case 31: return new ParameterDisplayInfo(SM.Instance.GetString("ARM_Voltage"), Torlalor.INSITE.CNL.Localization.UnitOfMeasure.Instance.GetUnitSymbol(Torlalor.INSITE.CNL.Localization.UnitOfMeasure.VOLTAGE));
                case 30: return new ParameterDisplayInfo(SM.Instance.GetString("Calculated_Field_Voltage"), Torlalor.INSITE.CNL.Localization.UnitOfMeasure.Instance.GetUnitSymbol(Torlalor.INSITE.CNL.Localization.UnitOfMeasure.VOLTAGE));
                case 32: return new ParameterDisplayInfo(SM.Instance.GetString("Calculated_Regulator_Voltage"), Torlalor.INSITE.CNL.Localization.UnitOfMeasure.Instance.GetUnitSymbol(Torlalor.INSITE.CNL.Localization.UnitOfMeasure.VOLTAGE));
                case 33: return new ParameterDisplayInfo(SM.Instance.GetString("Battery_Voltage"), Torlalor.INSITE.CNL.Localization.UnitOfMeasure.Instance.GetUnitSymbol(Torlalor.INSITE.CNL.Localization.UnitOfMeasure.VOLTAGE));
                case 34: return new ParameterDisplayInfo(SM.Instance.GetString("Calculated_Field_Current"), Torlalor.INSITE.CNL.Localization.UnitOfMeasure.Instance.GetUnitSymbol(Torlalor.INSITE.CNL.Localization.UnitOfMeasure.AMPERAGE));
                case 20: return new ParameterDisplayInfo(SM.Instance.GetString("Measured_Field_Current"), Torlalor.INSITE.CNL.Localization.UnitOfMeasure.Instance.GetUnitSymbol(Torlalor.INSITE.CNL.Localization.UnitOfMeasure.AMPERAGE));

                default:
                    // An unknown id gives two empty strings, not null, even though the return type
                    // allows null.
                    return new ParameterDisplayInfo("", "");

            }

        }


        /// <summary>
        /// Starts the monitor service; each value it gives goes to the fault log and MonitorUpdated.
        /// </summary>
        public void BeginMonitoring()
        {
            // Subscribing before the start means samples raised as soon as monitoring begins
            // already have a handler. Calling this twice adds the handler twice, so each sample is
            // then stored and announced twice.
            iMonitorService.DisplayValueUpdated += OnDisplayValueUpdated;
            iMonitorService.StartMonitoring();
        }

        public List<IParameter> GetFileParameters()
        {
            List<IParameter> parameters = new List<IParameter>();

            // Uses the last detected AAP file, whereas Init uses the first. When a read fails,
            // ReadParameter returns null and that null is added to the list, so callers must allow
            // for null entries.
            List<int> fileParams = iEcmServices.GetAapSupportedParameters(AapFiles[AapFiles.Count - 1], true);
            foreach (int parameterId in fileParams)
            {
                if (IsTokenSupported(parameterId))
                {
                    IParameter param = (IParameter)ReadParameter(parameterId);
                    parameters.Add(param);
                }
            }
            return parameters;
        }

        /// <summary>
        /// Reads the parameter from the ECM; null when it cannot be read (ErrorOccurred tells).
        /// </summary>
        public IParameter ReadParameter(int parameterId)
        {
            // A thrown exception goes to HandleException first. It then ends in the same error
            // report and null result as a read whose status is not NoError. A parameter is
            // returned only when its last read succeeded.
            try
            {
                IParameter parameter = iDataService.ReadParameter(parameterId);
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return parameter;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            OnErrorOccurred(FeatureError.FailedToReadParameterData);
            return null;
        }

        /// <summary>
        /// Selections 1 to 3 pick all, current or deactivated counters, which the ECM's reset
        /// operation clears. Any other selection returns -1 and sends nothing; a reset the ECM takes
        /// returns 0, one it refuses its code and one that does not reach it -1 (both raise
        /// ErrorOccurredInOperation).
        /// </summary>
        public int ResetAlternatorFeedbackMonitorVer2Data(int selection)
        {
            int function;
            switch (selection)
            {
                case 1:
                    //DTC List CLEAR ALL
                    function = (int)OBDDMDTIDNO_COUNTERS.OBDDMDTIDNO_COUNTERS_ALL;
                    break;

                case 2:
                    //DTC List CLEAR ONLY ACTIVE
                    function = (int)OBDDMDTIDNO_COUNTERS.OBDDMDTIDNO_COUNTERS_CURRENT;
                    break;

                case 3:
                    //DTC List CLEAR ONLY DEACTIVATED
                    function = (int)OBDDMDTIDNO_COUNTERS.OBDDMDTIDNO_COUNTERS_DEACTIVATED;
                    break;

                default:
                    return -1;
            }

            // The operation is opened only after the selection check, so an invalid selection logs
            // nothing. From here, the finally block commits the operation on every path, including
            // an exception.
            RunOperationBegin();
            try
            {
                // The chosen counter value is the only input, sent under the reset selection
                // token; for example, selection 2 sends OBDDMDTIDNO_COUNTERS_CURRENT. The out
                // group is not read.
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(FeatureTokens.ResetCountersSelection, function);
                IGroup outParams;
                int result = iDataService.ExecuteOperation(FeatureTokens.ResetCountersOperationId, inputArgs, out outParams);
                if (result != 0)
                {
                    RunOperationStarted(RunOperationEventError.StartOperationFailed);
                }
                return result;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                RunOperationStarted(RunOperationEventError.StartOperationFailed);
                return -1;
            }
            finally
            {
                RunOperationEnded();
            }
        }

        public string GetExternalFileName()
        {
            IAapInfo[] aapInfo = registry.GetService<ICSSHelperComponentContracts>().GetDetectedAAPs();
            // Exactly one detected AAP is required; zero or several return null.
            if (aapInfo.Length != 1)
            {
                ErrorMessage err = new ErrorMessage(SM.Instance.GetString("ERROR_NO_AAP_FOUND"),
                    SM.Instance.GetString("ERROR_INVALID_VPS_DEVICE"), "");
                return null;
            }

            int id = 0;
                RnCRequestMsgBlock request = new RnCRequestMsgBlock((byte)ProductServicesModemOriginatedMessageDataLinkLayerID.dataLinkLayerSystemMessageBlock,10,(byte)ProductServicesModemOriginatedMessageConfigurationID.dataLinkLayerSetupRequest);
            string fileName = "";

            switch(id)
            {
                case 0:
                    fileName = "Tier2.vp";
                    break;

                default:
                    ErrorMessage err = new ErrorMessage(SM.Instance.GetString("ERROR_UNKNOWN_VPS"), 
                        SM.Instance.GetString("Unknown_VPS_Device_Support"), SM.Instance.GetString("ERROR_UNKnOWN_ENGINE_TYPE"));
                    break;
            }
            return fileName;
        }

        public string GetCurrentToolVersion()
        {
            return "2.0.0";
        }

        public void ConnectionInterrupted()
        {
			// Sets the shared fault log's comms-error flag, which ConnectionRestored clears;
			// monitoring is neither stopped nor restarted here.
			frmAlternatorFeedbackMonitorVer2.faultLog.ErrorInDataComms =true;
        }

        public void ConnectionRestored()
        {
            frmAlternatorFeedbackMonitorVer2.faultLog.ErrorInDataComms = false;
        }


        #endregion

        #region -- Non-Interface Functions --

        /// <summary>
        /// A monitored value, handed to the page's thread: into the fault log, then MonitorUpdated.
        /// </summary>
        private void OnDisplayValueUpdated(object sender, DisplayValueUpdatedEventArgs value)
        {
            // The field is read once into a local, so the checks and BeginInvoke use the same
            // control. BeginInvoke queues the work without waiting, so the monitor's thread is not
            // blocked and the fault log is written only on the control's thread.
            Control target = invoker;
            if (target != null && target.IsHandleCreated && !target.IsDisposed)
            {
                target.BeginInvoke((MethodInvoker)delegate
                {
                    UpdateParameterValue(value.ParameterId, value.DisplayValue);
                    if (MonitorUpdatedEvent != null)
                    {
                        // The event carries the value read back from the fault log. For an id
                        // outside the six mapped ones, UpdateParameterValue stores nothing and
                        // GetDisplayValue falls to its default branch.
                        MonitorUpdatedEvent(this, new MonitorUpdatedEventArgs(value.ParameterId, GetDisplayValue(value.ParameterId.ToString())));
                    }
                });
            }
        }


        /// <summary>
        /// Writes into faultLog, which is reached through the form's type and so is shared by every
        /// model instance. Ids other than 20 and 30 to 34 are ignored; for example, id 34 with
        /// "2.5" sets CalculatedFieldCurrent. SetMonitorGrid calls this on its caller's thread, and
        /// the monitor callback calls it on the control's thread.
        /// </summary>
        void UpdateParameterValue(int id, string value)
        {
            
            switch(id)
            {
                case 31:
                    frmAlternatorFeedbackMonitorVer2.faultLog.ARMVoltage = value;
                    break;

                case 30:
                    frmAlternatorFeedbackMonitorVer2.faultLog.FieldVoltage = value;
                    break;

                case 32:
                    frmAlternatorFeedbackMonitorVer2.faultLog.CalculatedRegulatorVoltage = value;
                    break;

                case 33:
                    frmAlternatorFeedbackMonitorVer2.faultLog.BatteryVoltage = value;
                    break;

                case 34:
                    frmAlternatorFeedbackMonitorVer2.faultLog.CalculatedFieldCurrent = value;
                    break;

                case 20:
                    frmAlternatorFeedbackMonitorVer2.faultLog.MeasuredFieldCurrent = value;
                    break;
            }
        }

        #endregion




    }
}
