using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.EngineStartStopOverride
{
    /// <summary>
    /// The Engine Start Stop Override feature model class.
    /// This class contains all of the business logic for the Engine Start Stop Override feature.
    /// </summary>
    [Guid("DB74DEA8-5DED-434D-BBEA-4AFB35975E1E")]
    [ComVisible(true)]
    [ProgId("Torlalor.EngineStartStopOverrideModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class EngineStartStopOverrideModel : ECMPropertyPageHelper, IEngineStartStopOverrideModel, CONMANEVENTSLib.IConnectionLostEvents
    {
        #region - Public Events -

        public event EventHandler<EngineStartStopOverrideUpdateUIEventArgs> FeatureUIUpdated;
        public event EventHandler<EngineStartStopOverrideUpdateFeatureStateEventArgs> FeatureStateUpdated;

        #endregion

        #region - Private Fields -

        private IMonitorManager m_MonitorManager;
        private IDataService m_DataService;

        private IECMServices m_ECMServices;

        private object m_FeatureStateLock = new object();

        private ILocalizedStringProvider m_localizedStringProvider = null;
        
        private bool m_Aborting = false;
        #endregion - Private Fields -

        #region - Constructor -

        /// <summary>
        /// Parameterless constructor so the class can be created through COM by its ProgId.
        /// </summary>
        public EngineStartStopOverrideModel()
        {
        }

        #endregion - Constructor -

        #region - Public Properties -

        public bool IsDisposed { get; set; }
        #endregion - Public Properties -

        #region - Public Methods -

        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);

                // Subsystems are fetched by interface type and minimum version; a failed cast
                // leaves the field null rather than throwing here.
                m_MonitorManager = GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager,
                    new Version(1, 0), true) as IMonitorManager;
                m_DataService = GetSubSystem(typeof(IDataService), SubSystemIDs.DataService,
                    new Version(1, 1), true) as IDataService;

                m_ECMServices = GetSubSystem(typeof(IECMServices), SubSystemIDs.ECMServices,
                    new Version(1, 2), true) as IECMServices;

                m_localizedStringProvider = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider,
                    new Version(1, 0)) as ILocalizedStringProvider;
                // Localized strings for enum descriptions are looked up in this feature's resource
                // table.
                m_localizedStringProvider.StringTable = EngineStartStopOverrideResources.ResourceManager;

                m_Aborting = false;
                }
            catch (Exception ex)
            {
                // helper to handle errors
                HandleException(ex);
            }
        }

        /// <summary>
        /// The ECM services object is released before base unload and cleared so a second unload
        /// does not release it twice.
        /// </summary>
        protected override void UnLoad()
        {
            try
            {
                if (m_ECMServices != null)
                {
                    ConnectionServices.ReleaseObject(m_ECMServices);
                    m_ECMServices = null;
                }
                base.UnLoad();
            }
            catch (Exception ex)
            {
                // helper to handle errors
                HandleException(ex);
            }
        }

        public void StartFeature()
        {
            // Stopped is raised first so the buttons are enabled and the progress bar hidden while
            // the confirmation box is open.
            UpdateFeatureState(FeatureState.Stopped);
            var startFeature = ShowMessageBox("Are you sure you want to Start the Override Request feature?", MessageButtons.YesNo, MessageDefaultButton.Second);
            
            if (startFeature == MessageResult.Yes)
            {
                // The operation is committed in finally so it is logged even when opening the
                // connection throws.
                Operation startRequest = EventLog.BeginOperation(EngineStartStopOverrideOperationType.StartOverrideRequest.ToString());

                try
                {
                    if (TryOpenECMConnection())
                    {
                        // Clears any leftover abort flag so the first packet after a restart is
                        // not treated as a stop.
                        m_Aborting = false;
                        UpdateFeatureState(FeatureState.InProgress);

                        SetStatusLabel(EngineStartStopOverrideControlUpdate.OperatorIntent, GetLocalizedText(OperatorIntentState.StartRequestInProgress));

                        RunOverrideOperation(OperationArgument.Start);
                        StartMonitor();
                    }
                }
                finally
                {
                    EventLog.CommitOperation(startRequest);
                }
            }
        }

        public void StopFeature()
        {
            Operation stopRequest = EventLog.BeginOperation(EngineStartStopOverrideOperationType.StopOverrideRequest.ToString());

            // Stopping does not stop the monitor here; the next packet sees this flag in
            // HandleResponse, which stops it. With no monitor running, the feature stays in
            // Stopping.
            m_Aborting = true;

            try
            {
                UpdateFeatureState(FeatureState.Stopping);

            SetStatusLabel(EngineStartStopOverrideControlUpdate.OperatorIntent, GetLocalizedText(OperatorIntentState.StopRequestInProgress));

                RunOverrideOperation(OperationArgument.Stop);
            }
            finally
            {
                EventLog.CommitOperation(stopRequest);
            }
        }

        /// <summary>
        /// Reads the override state, the engine running time remaining and the engine speed from
        /// the ECM and shows them.
        /// </summary>
        public void PopulateMonitorInitialData()
        {
            SetStatusLabel(EngineStartStopOverrideControlUpdate.EngineStartStopOverrideState,
                m_localizedStringProvider.GetLocalizedString(GetEngineOverrideState().ToString()));

            // The ECM gives the running time in seconds; it is shown as hours, minutes and seconds.
            IParameter runningTime = m_DataService.ReadParameter(Convert.ToInt32(EngineStartStopOverrideTokens.Engine_Running_Time_Remaining));
            SetStatusLabel(EngineStartStopOverrideControlUpdate.EngineRunningTimeRemaining,
                TimeSpan.FromSeconds(GetValue(runningTime)).ToString(@"hh\:mm\:ss"));

            IParameter engineSpeed = m_DataService.ReadParameter(Convert.ToInt32(EngineStartStopOverrideTokens.EngineSpeed));
            SetStatusLabel(EngineStartStopOverrideControlUpdate.EngineSpeed, engineSpeed.DisplayValue,
                m_ECMServices.MetadataServices.GetUnitShortNameInEnglish(engineSpeed.UnitId));
        }

        #endregion - Public Methods -

        #region - Connection Events -

        /// <summary>
        /// Occurs when the connection to the ECM is lost.
        /// </summary>
        public void ConnectionInterrupted()
        {
            // The monitor is stopped before the state change so no further packets arrive against
            // a lost connection.
            StopMonitor();
            UpdateFeatureState(FeatureState.Stopped);
        }

        /// <summary>
        /// Occurs when the connection to the ECM has been restored.
        /// </summary>
        public void ConnectionRestored()
        {
            UpdateFeatureState(FeatureState.Ready);
        }

        #endregion - Connection Events -

        #region - Private Methods -

        /// <summary>
        /// Set up and start SWT for this feature. 
        /// </summary>
        /// <returns>
        /// True if successfully started - false otherwise.  
        /// If not successful, the reason will be written to the screen and the message logging panel. 
        /// </returns>
        private bool TryOpenECMConnection()
        {
            try
            {
                // The override runs on the connection the host opened for this feature; a closed
                // or removed connection leaves the feature in Stopped with no message, unlike the
                // exception path.
                IConnection connection = m_ECMServices.Connections.Get(ConnectionId);
                bool opened = connection != null && connection.IsConnected;
                if (!opened)
                {
                return false;
                }
                else
                {
                    return true;
                }                
            }
            // we catch communication exceptions here to write the appropriate
            // message to screen - all other exceptions are handled by the framework
            catch (ECMServicesException)
            {
                ShowMessageBox(EngineStartStopOverrideResources.MsgSWTHardwareNotInitialized);
                return false;
            }
        }

        /// <summary>
        /// Occurs when the monitored data associate with this feature has made
        /// a packet of data available.  Implementing this monitor callback is
        /// required for the use of monitors.  Use monitors to poll periodic in
        /// formation from the ECM for the feature. 
        /// (For the monitor to be available here, it must have been defined as a DevMon in the feature.xml file.) 
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">The monitored data and/or errors that have occurred</param>
        private void OnRegulationDeviationDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            bool result;
            lock (m_FeatureStateLock)
            {
                // The first update is skipped; only from the second update onwards is the override
                // state read.
                result = e.UpdateCount > 1;
            }
            if (result)
            {
                // The value is read from the parameter's estimate rather than from the event args.
                EngineStartStopOverrideState EngineStartStopOverrideState = GetEngineOverrideState();

                HandleResponse(EngineStartStopOverrideState);
                PopulateMonitorInitialData();
            }
        }

        /// <summary>
        /// Sets the status label.
        /// </summary>
        /// <param name="control">The control value to update.</param>
        /// <param name="value">The updated status value.</param>
        /// <param name="unit">The updated Unit value.</param>
        private void SetStatusLabel(EngineStartStopOverrideControlUpdate control, string value, string unit = null)
        {
            // Copying the delegate first keeps the null check and the call on the same list if a
            // handler unsubscribes in between.
            var handler = FeatureUIUpdated;
            handler?.Invoke(this, new EngineStartStopOverrideUpdateUIEventArgs(control, value, unit));
        }

        /// <summary>
        /// Set the feature state.
        /// </summary>
        private void UpdateFeatureState(FeatureState featureState)
        {
            // The event is raised inside the lock, so state changes from the monitor callback and
            // the UI thread reach the view one at a time.
            lock (m_FeatureStateLock)
            {
                var handler = FeatureStateUpdated;
                handler?.Invoke(this, new EngineStartStopOverrideUpdateFeatureStateEventArgs(featureState));
            }
        }

        /// <summary>
        /// Get the engine start stop override state from the ECM
        /// </summary>
        /// <returns></returns>
        private EngineStartStopOverrideState GetEngineOverrideState()
        {
            IParameter StartStopOverride = GetStswitchParameter();

            // Any integer converts to the enum; values not named there fall through to the default
            // case in HandleResponse.
            return (EngineStartStopOverrideState)GetValue(StartStopOverride);
        }

        /// <summary>
        /// Gets the engine start stop override state parameter.
        /// </summary>
        /// <returns>Parameter object.</returns>
        private IParameter GetStswitchParameter()
        {
            return m_DataService.ReadParameter(Convert.ToInt32(EngineStartStopOverrideTokens.Hybrid_Eng_StartStop_Override_State));
        }

        /// <summary>
        /// Gets the value of a parameter.
        /// </summary>
        /// <param name="parameter">Parameter to get value from.</param>
        /// <returns>Value of parameter.</returns>
        private int GetValue(IParameter parameter)
        {
            return Convert.ToInt32(parameter.RawValue);
        }

        /// <summary>
        /// Starts monitoring the engine start stop override state.
        /// </summary>
        private void StartMonitor()
        {
            // The monitor is looked up by token each time, so StopMonitor finds the one started
            // here.
            IMonitor monitor = m_MonitorManager.GetMonitor(EngineStartStopOverrideTokens.Hybrid_Eng_StartStop_Override_State);
            monitor.DataChanged += OnRegulationDeviationDataChanged;
            // Rates come from the constants: polling 0, update 1000.
            monitor.Start(EngineStartStopOverrideConstants.MonitorPollingRate, EngineStartStopOverrideConstants.MonitorUpdateRate);
        }

        /// <summary>
        /// Stops monitoring the engine start stop override state.
        /// </summary>
        private void StopMonitor()
        {
            IMonitor monitor = m_MonitorManager.GetMonitor(EngineStartStopOverrideTokens.Hybrid_Eng_StartStop_Override_State);
            // Stopped before unsubscribing so a packet raised during stop still reaches the
            // handler.
            monitor.Stop();
            monitor.DataChanged -= OnRegulationDeviationDataChanged;
        }

        /// <summary>
        /// Runs the override operation on the ECM: its test state argument starts or stops the
        /// override request.
        /// </summary>
        /// <param name="argument">Start or Stop.</param>
        private void RunOverrideOperation(OperationArgument argument)
        {
            IParameterValueGroup inputArgs = new Torlalor.INSITE.Kernel.DataServices.ParameterValueGroup();
            inputArgs.Add(EngineStartStopOverrideConstants.TestState, (int)argument);
            IGroup outParams;
            m_DataService.ExecuteOperation(EngineStartStopOverrideConstants.OperationID, inputArgs, out outParams);
        }

        private void HandleMonitoringError()
        {
            // stop the monitors so the feature requests are not left active
            StopMonitor();
        }

        /// <summary>
        /// Gets the localized text of an enumeration value.
        /// </summary>
        /// <param name="value">The enumeration value.</param>
        /// <returns>The localized text.</returns>
        private string GetLocalizedText(Enum value)
        {
            return m_localizedStringProvider.GetLocalizedString(value.GetDescription());
        }

        /// <summary>
        /// Updates the operator intent from the override state reported by the ECM,
        /// or ends the feature when it is being stopped.
        /// </summary>
        /// <param name="EngineStartStopOverrideState">The override state reported by the ECM.</param>
        private void HandleResponse(EngineStartStopOverrideState EngineStartStopOverrideState)
        {
            // A pending stop ends the feature on the next packet whatever state the ECM reports.
            if (m_Aborting == true)
            {
                HandleMonitoringError();

                // Abort the feature.
                UpdateFeatureState(FeatureState.Stopped);
                // Stopped then Ready: the first resets buttons and progress bar, the second leaves
                // the feature ready for a new start.
                UpdateFeatureState(FeatureState.Ready);

                this.m_Aborting = false;
                return;
            }
            else
            {
                switch (EngineStartStopOverrideState)
                {
                    case EngineStartStopOverrideState.Inactive:
                    {
                        SetStatusLabel(EngineStartStopOverrideControlUpdate.OperatorIntent, GetLocalizedText(OperatorIntentState.NoOverrideRequest));
                        break;
                    }
                    case EngineStartStopOverrideState.Active:
                    {
                        SetStatusLabel(EngineStartStopOverrideControlUpdate.OperatorIntent, GetLocalizedText(OperatorIntentState.StartRequestReady));
                        break;
                    }
                    // States other than these two leave the operator intent label unchanged.
                    default:
                        break;
                }
            }
        }
        #endregion - Private Methods -
    }
}
