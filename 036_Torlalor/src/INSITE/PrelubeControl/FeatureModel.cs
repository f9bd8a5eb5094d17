using Torlalor.INSITE.CNL.SpecialFeatures;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Resources;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using C1.Win.C1FlexGrid;
using ECMSERVICESAPILib;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.JALNOTEC.PrelubeControl;
// The kernel's monitor service, not the COM type library's.
using IMonitorService = Torlalor.INSITE.Kernel.ECMServicesAPI.IMonitorService;

namespace Torlalor.INSITE.PrelubeControl
{
    /// <summary>
    /// Exposed to COM with no generated class interface, so callers reach it through the interfaces
    /// it implements; the Guid and ProgId must stay stable for registered callers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("70FA2742-5972-4C2A-9C5C-A91C4BD7CD87")]
    [ProgId("Torlalor.PrelubeControlModel.1")]
    public partial class FeatureModel : ECMPropertyPageHelper, IFeatureModel
    {

        #region Private Event Declarations
        private IMonitorService monitorService;

        private object syncRoot;

        private IDataService dataService;

        private FeatureState currentFeatureState;

        private bool isFeatureRunning;

        /// <summary>
        /// Started refreshes the prelube monitor, Initialized sets the first operator status, and
        /// every other status is only logged at debug level.
        /// </summary>
        private void UpdateFeatureModelStatus(FeatureStatus e)
        {
            switch (e)
            {
                case FeatureStatus.Started:
                    UpdatePrelubeMonitor();
                    break;
                case FeatureStatus.Initialized:
                    SetInitialOperatorStatus();
                    break;
                default:
                    LogMessage("Model Status Updated: " + e.ToString(), MessageType.Debug);
                    break;
            }
        }

        /// <summary>
        /// Keeps the lubrication status and tells the subscribers, with the feedback of the
        /// running prelube.
        /// </summary>
        private void UpdateFeatureLubricationStatus(FeatureLubricationStatus e)
        {
            this.lubricationStatus = e;
            FeatureLubricationStatusUpdatedEventArgs args = new FeatureLubricationStatusUpdatedEventArgs(e, this.prelubeFeedback);
            if (FeatureLubricationStatusUpdated != null)
            {
                FeatureLubricationStatusUpdated(this, args);
            }
            if (LubricationStatusUpdated != null)
            {
                LubricationStatusUpdated(this, args);
            }
        }

        /// <summary>
        /// Reads the prelube's values from the ECM: the lubrication status, the oil warning and,
        /// while the prelube runs, its status (a status other than active ends it); a change of
        /// these is posted as a lubrication status update. The oil operational status is posted
        /// as a monitor update when it changes.
        /// </summary>
        private void UpdatePrelubeMonitor()
        {
            if (Services == null)
            {
                return;
            }
            int value;
            FeatureLubricationStatus lubrication = TryReadValue(ParameterNumbers.LubricationStatus, out value) ? (FeatureLubricationStatus)value : FeatureLubricationStatus.Unknown;
            bool changed = lubrication != this.lubricationStatus | ReadWarning();
            FeatureStatus status = FeatureStatus.Active;
            if (isFeatureRunning)
            {
                status = SetOperatorStatus();
                string feedback = "Prelube_Status=" + status;
                changed |= feedback != this.prelubeFeedback;
                this.prelubeFeedback = feedback;
            }
            if (changed)
            {
                UpdateFeatureLubricationStatus(lubrication);
            }
            if (status != FeatureStatus.Active)
            {
                EndPrelube(status);
            }
            UpdateOilOperationalStatus();
        }
        #endregion Private Methods


        #region FeatureModel Constructor and EventHandlers

        /// <summary>
        /// Constructor
        /// </summary>
        public FeatureModel() : base()
        {
            // The ECM is followed once a second from the start, on the thread that made the model
            // (the page's); nothing is read before the host gives the helper its connection.
            this.invoker = new System.Windows.Forms.Control();
            this.invoker.CreateControl();
            this.updateTimer = new System.Threading.Timer(state => PostUpdate(), null, UpdateInterval, UpdateInterval);
        }

        /// <summary>
        /// The event handler subscribers can use to be notified when the feature status updates.
        /// </summary>
        /// <remarks>
        /// All Status Updates must be posted through this event handler.
        /// </remarks>
        public event EventHandler<FeatureStatusUpdatedEventArgs> FeatureStatusUpdated;

        /// <summary>
        /// The event handler subscribers can use to be notified when the parameter status updates.
        /// </summary>
        /// <remarks>
        /// All Status Updates must be posted through this event handler.
        /// </remarks>
        public event EventHandler<FeatureLubricationStatusUpdatedEventArgs> FeatureLubricationStatusUpdated;
        // The PRELUBE_FORM_LEFT_OUT regions hold code written against another feature's form and
        // device objects (Form1, the shift designative, serial number and crank engine, the InSite
        // device, its calibration version, class-typed errors) that no part has; nothing calls
        // them. The prelube runs through Start and Stop (FeatureModel.Prelube.cs).
#if PRELUBE_FORM_LEFT_OUT
        private void ErrorOccurredHandler(FeatureError e)
        {
            try
            {
                // The error text is looked up only when a form exists and the resource id is
                // non-empty, so an empty id leaves the current string unchanged.
                if (Form1 != null && e.ErrorResourceId != null && e.ErrorResourceId.Length > 0)
                {
                    ShiftDesignativeString = Localizer.GetString(e.ErrorResourceId, Thread.CurrentThread.CurrentCulture.ToString());
                }                

                Kernel.ECMServicesAPI.IInSiteDevice inSiteDevice = (Kernel.ECMServicesAPI.IInSiteDevice)this.inSiteDevice;

                // The ECM2 state is checked before the connection, so an ECM2 error shows the form
                // even when the device is connected.
                if (e.ECMState == ECMState.ECM2)
                {
                    this.currentFeatureState = FeatureState.ECM2;
                    if (Form1 != null)
                    {
                        Form1.Show();
                    }

                    ActivatedRequested(ECMState.ECM2);
                }               
                else if (inSiteDevice.Status == Kernel.ECMServicesAPI.DeviceStatus.Connected)
                {
                    // Failed but Connected to the harness so we are attached to the ECM
                    this.currentFeatureState = FeatureState.ECMUploaded;
                    ActivatedRequested(ECMState.ECMUploaded);
                }
                else
                {
                    // If we fail and not connected, device is in a bad state.
                    if (Form1 != null)
                    {
                        // With no connection the form is disposed and cleared before deactivation,
                        // so the logging below is skipped for this case.
                        Form1.Dispose();
                    }
                    Form1 = null;
                    this.currentFeatureState = FeatureState.NoDevice;
                    DeactivatedRequested();
                }

                // Form1 is null here after the disconnected branch, so only the ECM2 and connected
                // cases reach the logging.
                if (Form1 != null)
                {
                    if (e.Exception != null)
                    {
                        string assemblyName = "Unknown";
                        // The placeholder is replaced by the exception source, which may be null;
                        // a null source would throw on Length below and be caught by the outer
                        // handler.
                        assemblyName = e.Exception.Source;
                        string message = e.Exception.Message;
                        int lineNumber = GetLineNumberFromStackTrace(e.Exception.StackTrace, assemblyName);
                        // A line number is attached only when one is found in the stack trace for
                        // a non-empty source; otherwise the exception is logged without a
                        // location.
                        if (lineNumber > 0 && assemblyName.Length > 0)
                        {
                            LogException(new CodeFailureException(message, assemblyName, lineNumber, e.Exception));
                        }
                        else
                        {
                            LogException(new CodeFailureException(message, e.Exception));
                        }  
                    }
                    else
                    {
                        Form1.LogError(e.ErrorResourceId, new PrelubeException(""));
                    }
                }
            }
            catch (Exception failEx)
            {
                // Any failure during error handling is logged instead of raised, so reporting an
                // error never throws to the caller.
                LogException(failEx);
            }
        }
#endif

        /// <summary>
        /// The event handler subscribers use to know when an error has occurred.
        /// </summary>
        /// <remarks>
        /// Errors must be posted through this event handler.
        /// </remarks>
        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// The operation event handler subscribers can use to be notified when an error has occurred.
        /// Errors of this type are not shown in the INSITE PRO error console.
        /// </summary>
        /// <remarks>
        /// Operation Errors must be posted through this event handler.
        /// </remarks>
        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
#if PRELUBE_FORM_LEFT_OUT
        private void ErrorOccurredInOperationHandler(RunOperationEventError e)
        {
            // Nothing is shown unless a form exists and the resource id is non-empty.
            if (Form1 != null && e.ErrorResourceId != null && e.ErrorResourceId.Length > 0)
            {
                //Check for ECM2
                Kernel.ECMServicesAPI.IInSiteDevice inSiteDevice = (Kernel.ECMServicesAPI.IInSiteDevice)this.inSiteDevice;
                // An ECM2 error is checked again against the device, so the message shown reflects
                // the controller's current state rather than the reported id.
                if (e.ErrorResourceId.Equals(ErrorResource.ECM2))
                {
                    ECMState eCMState = IsECM2(inSiteDevice);
                    if (eCMState == ECMState.Fail)
                    {
                        // A failed check is shown as a communication error, not as ECM2.
                        ShowSerialNumberError(ErrorResource.UnableToCommunicateChecked);
                    }
                    else if (eCMState == ECMState.ECM2)
                    {
                        ShowSerialNumberError(ErrorResource.ECM2);
                    }
                    else
                    {
                        // ECM Type
                        ShowSerialNumberError(ErrorResource.UnableToReadSerialNumber);
                    }
                }
                else
                {
                    ShiftDesignativeString = Localizer.GetString(e.ErrorResourceId, Thread.CurrentThread.CurrentCulture.ToString());
                }
            }
         }
#endif

        /// <summary>
        /// The event handler subscribers use to know when model has notified that a parameter has been updated.
        /// </summary>
        /// <remarks>
        /// Errors must be posted through this event handler.
        /// </remarks>
        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// The event handler subscribers use to know when model has stopped.
        /// </summary>
        /// <remarks>
        /// FeatureStopped must be posted through this event handler.
        /// </remarks>
        public event EventHandler FeatureStopped;
        #endregion FeatureModel EventHandlers

        #region Public Properties

        /// <summary>
        /// Returns the type of connection this featuremodel supports.
        ///  - ecmOffline
        ///  - ecmOnline
        ///  - ecmCombination
        /// </summary>
        public ConnectionTypesEnum ConnectionType { get { return ConnectionTypesEnum.ecmOnline; } }

        /// <summary>
        /// Returns the current state of the feature.
        /// </summary>
        public FeatureState CurrentFeatureState { get { return this.currentFeatureState; } }

        // Current percentage of overall progress
        private int progressState = 0;

        private IECMServices iECMServices;
        #endregion Public Properties


        #region Public Methods

        /// <summary>
        /// Start Feature Operation
        /// </summary>  
        public void StartFeature()
        {
#if PRELUBE_FORM_LEFT_OUT
            // Set FormActive to false so form.BringToFront is not done when we start the fature
            FormActive = false;
            // FormClosing is set to false so we do not close the form when we start the feature
            FormClosing = false;
#endif
            // Remote Feature Capability must be enabled
            // Use File->Options->Display->Remote Feature Capability to access
            try
            {
                // Failures while starting are turned into the error string and logged here, so
                // StartFeature never throws to the host.
                BeginFeature();
            }
            catch (Exception ex)
            {
#if PRELUBE_FORM_LEFT_OUT
                MakeErrorString(ex);
#endif
                LogException(ex);
            }
#if PRELUBE_FORM_LEFT_OUT
            // FormActive is set to true so we will initialize to FormActive in the base class.
            FormActive = true;
#endif
        }

        /// <summary>
        /// Stop Feature Operation
        /// </summary>
        public void StopFeature()
        {
            StopFeatureOperation();
        }

        /// <summary>
        /// Gets the display value of a parameter from the parameter grid.
        /// </summary>
        /// <param name="parameterId">id of the parameter</param>
        /// <returns>the display value, or an empty string if the parameter is not found</returns>
        public string GetDisplayValue(string parameterId)
        {
            string displayValue = "";

            // FindRowByParameterId sets row to -1 when the parameter is not found, giving an empty
            // display value.
            int row;
            FindRowByParameterId(parameterId, out row);

            if (row != -1)
            {
                // A null cell value would throw here, since ToString is called on the grid data
                // directly.
                displayValue = paramGrid.GetData(row, (int)ParamColumn.DisplayValue).ToString();
            }
            return displayValue;
        }

        public FeatureType CheckFeatureType()
        {
            FeatureType type = FeatureType.ECMAND;
            return type;
        }

        // <Initialize>
        protected override void Init(string regKeyPath)
        {
            // Remote Feature Capability must be enabled
            // Use File->Options->Display->Remote Feature Capability to access
            base.Init(regKeyPath); // This function will automatically create the form and initialize it
        }
        // </Initialize>

        // <UnLoad>
        protected override void UnLoad()
        {
#if PRELUBE_FORM_LEFT_OUT
            // Handlers are removed with new delegates for the same methods, which matches the
            // originals because delegate equality compares target and method.
            inSiteDevice.DisplayValueUpdated -= new EventHandler<Kernel.ECMServicesAPI.DisplayValueUpdatedEventArgs>(handleDisplayValueUpdated);
            inSiteDevice.RawValueUpdated -= new EventHandler<Kernel.ECMServicesAPI.RawValueUpdatedEventArgs>(handleRawValueUpdated);
            // Cleanup
            if (Form1 != null)
            {
                // Remove delegates
                Form1.FormUpdateMonitorDelegate -= new Action<string, string>(UpdateFormParameter);
                Form1.FormSetShiftStateDelegate -= new Action<int>(Form1SetShiftState);
                Form1.FormSetSerialNumberStateDelegate -= new Action<int>(Form1SerialNumberStateDelegate);
                Form1.FormCrankEngineDelegate -= new UpdateCrankEngine(OnActivated);
                Form1.FormCancelDelegate -= new Action(OnFormCanceled);
                Form1.FormFinishDelegate -= new Action<int>(OnFormFinished);
                Form1.FormLogMessageDelegate -= new Action<string, MessageType>(OnLogMessage);

                // Handlers still attached to the form are cleared before closing, so the closed
                // form keeps no references back into the model.
                Form1.ClearAllEventHandlers();

                Form1.Close();
                // The form and the services reference are cleared only when a form existed.
                Form1 = null;
                iECMServices = null;
            }
#endif
        }
        #endregion Public Methods


        #region Private Methods

        private void StopFeatureOperation()
        {
#if PRELUBE_FORM_LEFT_OUT
            // This performs Cleanup  
            APP_STRING = null;
            // Stopping with no form does nothing beyond clearing APP_STRING, so FeatureStopped is
            // raised only when a form was open.
            if (Form1 != null)
            {
                Form1.Hide();
                // The form is hidden and marked inactive before deactivation, so a later start
                // does not bring it to the front.
                FormActive = false;
                currentFeatureState = FeatureState.NoDevice;

                // Request that we be no longer visible
                DeactivatedRequested();

                // Fire the feature stopped event.
                if (FeatureStopped != null)
                {
                    // Raised last, after the state is reset to NoDevice, so subscribers see the
                    // stopped state.
                    FeatureStopped(this, new EventArgs());
                }
            }
#endif
        }

        private void BeginFeature()
        {
#if PRELUBE_FORM_LEFT_OUT
            // The routine runs only when ShiftNegative is set; otherwise an operation error asks
            // for the negative shift first and nothing is started.
            if (ShiftNegative)
            {
                var startPrelube = new StartPrelube(inSiteDevice as Kernel.ECMServicesAPI.IInSiteDevice);
                startPrelube.ShiftDesignativeEXT = (uint)downstreamSystem.Ecm1.CurrentCalVersion.ShiftDesignativeEXT;
                // Parallel.Invoke with a single action blocks until it finishes, so Execute
                // completes before the operator status is set.
                Parallel.Invoke(() =>
                {
                    startPrelube.Execute();
                    // A failed run raises ErrorOccurred from inside the invoked action, and only
                    // when a subscriber is attached.
                    if (startPrelube.Status == OperationStatus.Failed && ErrorOccurred != null)
                      ErrorOccurred(this, new ErrorOccurredEventArgs(new FeatureError(ErrorResource.PRELUBE_ERROR, ErrorType.UNABLE_TO_OPERATE)));
                });
                SetOperatorStatus();
            }
            else
            {
                FeatureError error = new FeatureError(ErrorResource.GO_NEGATIVE_PRELUBE, ErrorType.OPERATION_ALLOWED);
                if (ErrorOccurredInOperation != null)
                {
                    ErrorOccurredInOperation(this, new RunOperationEventArgs(new RunOperationEventError(error)));
                }
            }
#endif

        }

        /// <summary>
        /// Reads the prelube's status from the ECM (Unknown when it cannot be read) and posts it.
        /// </summary>
        private FeatureStatus SetOperatorStatus()
        {
            int value;
            FeatureStatus status = TryReadValue(ParameterNumbers.PrelubeStatus, out value) ? (FeatureStatus)value : FeatureStatus.Unknown;
            if (FeatureStatusUpdated != null)
            {
                FeatureStatusUpdated(this, new FeatureStatusUpdatedEventArgs(status));
            }
            return status;
        }

        #endregion Private Methods


        #region Read / Write Support Methods 

        /// <summary>
        /// Gets a parameter display info structure from the datadefinition
        /// </summary>
        /// <param name="parameterId">id of the parameter</param>
        /// <returns>informatoin describing the display info for the parameter</returns>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            // Empty name and units are returned when the dictionary cannot be read or has no entry
            // for the id.
            ParameterDisplayInfo displayInfo = new ParameterDisplayInfo("", "");

            DataDefinition dataDefinition;
            Dictionary<string, DataDefinition> dictionary;
            if (inSiteDevice.GetDataDefinition(out dictionary))
            {
                if (dictionary.TryGetValue(parameterId, out dataDefinition))
                {
                    displayInfo = new ParameterDisplayInfo(dataDefinition.ParameterText, dataDefinition.FullUnitsText);
                }
            }
            else
            {
                // A missing id in a readable dictionary is not logged; only a failed dictionary
                // read is.
                LogError("Failed to get dictionary data for parameter ID(" + parameterId + ")");
            }

            return displayInfo;
        }

        #endregion Read / Write Support Methods


        #region Event Handlers

#if PRELUBE_FORM_LEFT_OUT
        private void handleDisplayValueUpdated(object sender, Kernel.ECMServicesAPI.DisplayValueUpdatedEventArgs args)
        {
            UpdateFormParameter(args.ParameterID, args.ParameterDisplayValue);
        }

        private void handleRawValueUpdated(object sender, Kernel.ECMServicesAPI.RawValueUpdatedEventArgs args)
        {
            // Only the SHIFT_DESIGNATIVE parameter changes the shift state; other raw values are
            // ignored.
            if (args.ParameterID.Equals("SHIFT_DESIGNATIVE"))
            {
                int row;
                FindRowByParameterId(args.ParameterDisplayValue, out row);

                // The raw value is cast straight to int, so a fractional raw value is truncated.
                int lubritionState = (int)args.ParameterRawValue;
                ShiftState = lubritionState;
            }
        }

        private void UpdateFormParameter(string parameterId, string rawOrDisplayValue)
        {
            // Only updates for the shift designative parameter change ShiftState; others leave the
            // grid state as it is.
            if (parameterId.Equals(ShiftDesignative.ParameterId))
            {
                int rowindex;
                // The row is looked up by the value, not the parameter id, so each shift state
                // value has its own grid row.
                FindRowByParameterId(rawOrDisplayValue, out rowindex);

                // A value with no matching row gives -1 here, and UserData must hold a boxed int
                // or the cast throws.
                if (rowindex != -1)
                {
                    int lubricatingState = (int)paramGrid.Rows(rowindex).UserData;
                    ShiftState = lubricatingState;
                }
            }
        }

        private void Form1SetShiftState(int state)
        {
        }

        private void Form1SerialNumberStateDelegate(int state)
        {
        }
#endif
        #endregion Event Handlers
    }
}
