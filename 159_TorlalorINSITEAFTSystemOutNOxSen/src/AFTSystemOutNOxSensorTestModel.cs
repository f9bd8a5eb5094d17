using Torlalor.INSITE.CNL.SpecialFeatures;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMSERVICESAPILib;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.CNL.Factory;
using System.Globalization;
using IMonitorService = Torlalor.INSITE.Kernel.ECMServicesAPI.IMonitorService;

namespace Torlalor.INSITE.AFTSystemOutNOxSensorTest
{
    /// <summary>
    /// The model class representing the AFT System Out NOx Sensor Test tool. This class provides the business logic 
    /// for executing the tests and communicating the test status between and the parent test framework and the custom UI.
    /// It is the built model of the part under the ProgId and Guid of the part's TestModel.cs, which is left out of the
    /// build: that file is written against status and error objects of another test framework, where the part's
    /// TestStatus and TestError are the enumerations this interface, its event arguments and the page use.
    /// </summary>
    [ComVisible(true) ]
    [ProgId("Torlalor.AFTSystemOutNOxSensorTestModel" )]
    [Guid("A66E02A4-5650-42BC-80D4-9BAF9602B806" )]
    [ClassInterface(ClassInterfaceType.None)]

    public class AFTSystemOutNOxSensorTestModel : ECMTestHelper, ITestModel
    {
        #region Fields
        private object m_lockObject;
        private TestState m_testState;
        private IDataService m_dataService;
        private IMonitorService m_monitorService;
        private int m_monitorId;
        private IECMServices m_ecmServices;
        private bool m_eventsRegistered;
        /// <summary>
        /// Both parameter lists are created with the object, so the list properties never return
        /// null.
        /// </summary>
        private List<String> m_monitorParameterList = new List<String>();
        private List<String> m_outputParameterList = new List<String>();
        private TestStatus m_testStatus;

        /// <summary>
        /// The parameters shown in the monitor grid, as the ECM's metadata has them.
        /// </summary>
        private static readonly string[] MonitorTokens =
        {
            TestTokens.AFT_Outlet_NOx,
            TestTokens.AFT_Outlet_NOx_Corrected,
            TestTokens.AFT_Outlet_NOx_Reading_Stable,
            TestTokens.AFT_Outlet_O2,
            TestTokens.AFT_Outlet_Dew_Point,
            TestTokens.AFT_Datalink_Outlet_NOx_Sensor_Temperature_Status,
            TestTokens.AFT_Datalink_Outlet_NOx_Heater_Control,
            TestTokens.AFT_Datalink_Outlet_NOx_Heater_FMI,
            TestTokens.AFT_Datalink_Outlet_NOx_Value,
            TestTokens.AFT_Datalink_Outlet_NOx_FMI,
            TestTokens.AFT_Datalink_Outlet_NOx_Read_Stable,
            TestTokens.AFT_Datalink_Outlet_NOx_Voltage,
            TestTokens.AFT_Datalink_Outlet_O2_FMI,
            TestTokens.AFT_Datalink_Outlet_O2_Read_Stable,
            TestTokens.AFT_Datalink_Outlet_NOx_Power_In_Range
        };

        /// <summary>
        /// The test's results (its output parameters), as the ECM's metadata has them.
        /// </summary>
        private static readonly string[] OutputTokens =
        {
            TestTokens.AFT_SONOx_Accuracy,
            TestTokens.AFT_SONOx_O2_Accuracy,
            TestTokens.AFT_Outlet_NSST_NOx_Value,
            TestTokens.AFT_Outlet_NSST_O2_Value,
            TestTokens.AFT_Outlet_NSST_Dew_Point,
            TestTokens.AFT_Outlet_NOx_Unstable_Value,
            TestTokens.AFT_Outlet_O2_Unstable_Value,
            TestTokens.AFT_Outlet_NOx_Unstable_Time,
            TestTokens.AFT_Outlet_O2_Unstable_Time,
            TestTokens.AFT_Outlet_NOx_Heater_AutoMode_Drop_Count,
            TestTokens.AFT_Outlet_NOx_Heater_AutoMode_Reached,
            TestTokens.AFT_Outlet_NOx_Heater_Preheat_Percentage_Time,
            TestTokens.AFT_Outlet_NOx_Heater_Preheat_Time,
            TestTokens.AFT_Outlet_NOx_Heater_Power_Reached,
            TestTokens.AFT_Outlet_NOx_Sensor_O2_Positive_Tolerace,
            TestTokens.AFT_Outlet_NOx_Sensor_O2_Negative_Tolerance
        };

        /// <summary>
        /// Seconds in an hour: the ECM counts the engine run time in seconds.
        /// </summary>
        private const double SecondsPerHour = 3600;
        #endregion // Fields

        #region Events
        /// <summary>
        /// Event indicating that the test status has been updated.  Updates to the test status include
        /// messages, test state changes, and errors.
        /// </summary>
        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;
        /// <summary>
        /// Event indicating that an error occurred
        /// </summary>
        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        /// <summary>
        /// Event indicating that an error occurred while running an operation
        /// </summary>
        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
        /// <summary>
        ///  Event indicating that a monitor update has occurred.
        /// </summary>
        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
        /// <summary>
        /// Event indicating that the test has stopped.
        /// </summary>
        public event EventHandler TestStopped;
        #endregion // Events

        #region Event Handlers
        /// <summary>
        /// Notify that an error occurred while running the test
        /// </summary>
        /// <param name="p_args">Exception</param>
        private void ReportError( TestError p_args ) // Handle Test Error
        {
            // This generic failure line is logged first so the detailed message that follows sits
            // under it in the log.
            LogMessage( "AFT System Out NOx Sensor Testing Failed:", MessageType.Error );
            LogMessage( p_args.ToString(), MessageType.Error );

            // The error is always logged, even when nothing subscribes to ErrorOccurred; the event
            // is raised only if a handler is attached.
            ErrorOccurred?.Invoke( this, new ErrorOccurredEventArgs( p_args ) );
        }//void ReportError

        /// <summary>
        /// Callback function that will handle errors that occur during a monitoring run.
        /// </summary>
        /// <param name="p_eventArgs">Contains the error to be handled</param>
        private void ReportRunOperationError( RunOperationEventError p_eventArgs )
        {
            // The event is raised only when a handler is attached; with no subscriber the
            // operation error is dropped and not logged.
            if( ErrorOccurredInOperation != null )
                ErrorOccurredInOperation( this, new RunOperationEventArgs( p_eventArgs ) );
        }// void ReportRunOperationError

        /// <summary>
        /// Notify that the test has a new status available
        /// </summary>
        /// <param name="p_args">Contains the current status of the test</param>
        private void HandleStatusForTest( TestStatus p_args ) // Handles Test Status
        {
            LogMessage( "Test status: " + p_args, MessageType.Objective );
            TestStatusUpdated?.Invoke( this, new TestStatusUpdatedEventArgs( p_args ) );
        }// void HandleStatusForTest

        #endregion // Event Handlers

        #region Properties
        /// <summary>
        /// Supported monitor parameters
        /// </summary>
        public List<String> SupportedMonitorParametersList
        {
            // This returns the live list rather than a copy, so changes made by the caller change
            // the model's list.
            get { return m_monitorParameterList; }
        }//List<String> SupportedMonitorParametersList

        /// <summary>
        /// Supported output parameters
        /// </summary>
        public List<String> SupportedOutputParametersList
        {
            // This returns the live list, so changes made by callers are seen by the model and by
            // later SetOutputParameters calls.
            get { return m_outputParameterList; }
        }//List<String> SupportedOutputParametersList

        /// <summary>
        /// TestStatus
        /// </summary>
        public TestStatus TestStatus
        {
            get
            {
                return m_testStatus;
            }
            set
            {
                m_testStatus = value;
            }
        }//TestStatus TestStatus

        /// <summary>
        /// MonitoringService
        /// </summary>
        public IMonitorService MonitoringService
        {
            get
            {
                return m_monitorService;
            }
            set
            {
                m_monitorService = value;
            }
        }//MonitoringService

        /// <summary>
        /// CurrentTestState
        /// </summary>
        public TestState CurrentTestState
        {
            get
            {
                return m_testState;
            }
            set
            {
                m_testState = value;
            }
        }
        #endregion // Properties

        #region Methods
        #region Events
        /// <summary>
        /// Callback function that will handle display value updates.
        /// </summary>
        /// <param name="p_Sender">Sender</param>
        /// <param name="p_EvtArgs">Display value update arguments</param>
        private void OnDisplayValueUpdated( Object p_Sender, DisplayValueUpdatedEventArgs p_EvtArgs )
        {
            try
            {
                OnParameterValueUpdated( p_EvtArgs.ParameterId.ToString( CultureInfo.InvariantCulture ), p_EvtArgs.DisplayValue );
            }
            catch( Exception ex )
            {
                HandleException( ex );
            }
        }//void OnDisplayValueUpdated

        /// <summary>
        /// Callback function that will handle display & variable monitor
        /// parameter updates.
        /// </summary>
        /// <param name="p_parameterId">Parameter Id</param>
        /// <param name="p_newValue">New parameter value</param>
        private void OnParameterValueUpdated( string p_parameterId, string p_newValue )
        {
            // The monitor gives the ECM's raw value: the status is its number, a monitor parameter
            // is read again for its display form (units, enumeration texts).
            if( p_parameterId == TestTokens.TestStatus )
            {
                int status;
                UpdateTestStatus( int.TryParse( p_newValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out status ) ? ToTestStatus( status ) : CheckTestStatus() );
            }
            else if( MonitorUpdated != null )
            {
                MonitorUpdated( this, new MonitorUpdatedEventArgs( p_parameterId, GetDisplayValue( p_parameterId ) ) );
            }
        }//void OnParameterValueUpdated

        /// <summary>
        /// UpdateTestStatus
        /// </summary>
        /// <param name="p_status">TestStatus</param>
        private void UpdateTestStatus( TestStatus p_status )
        {
            lock( m_lockObject )
            {
                // A status is reported when it changes; the ECM ends a running test with any
                // status but active or initiated (engine speed, a sensor failure, a pass).
                if( p_status == m_testStatus )
                {
                    return;
                }

                m_testStatus = p_status;
                HandleStatusForTest( p_status );
                if( CurrentTestState == TestState.Running && p_status != TestStatus.Active && p_status != TestStatus.TestOperationInitiated )
                {
                    StopMonitoring();
                    CurrentTestState = TestState.Stopped;
                    LogMessage( "AFT System Out NOx Sensor Test ended by the ECM: " + p_status, MessageType.Objective );
                    TestStopped?.Invoke( this, EventArgs.Empty );
                }
            }
        }//void UpdateTestStatus

        #endregion // Events
        #region Test Lifecycle
        /// <summary>
        /// StartTest
        /// </summary>
        /// <returns>TestState</returns>
        public TestState StartTest()
        {
			LogMessage( "AFT System Out NOx Sensor Monitor Starting...", MessageType.Objective );
						
            lock( m_lockObject )
            {
                // The test is started only on a connected ECM that reports its status.
                if( CheckTestStatus() == TestStatus.Unknown )
                {
                    return CurrentTestState;
                }

                int result = MyResult( OperationInputArgument.Start );
                if( result != TestConstants.OperationSuccess )
                {
                    CurrentTestState = result == TestConstants.InvalidApplicationState ? TestState.InvalidAppState : TestState.OperationFailed;
                    ReportRunOperationError( RunOperationEventError.StartOperationFailed );
                    return CurrentTestState;
                }

                //  Start monitor parameters monitoring immediately after the start: the status and
                //  the monitors follow the ECM from here.
                CurrentTestState = TestState.Running;
                m_testStatus = TestStatus.Unknown;
                AddParametersToMonitor();
                UpdateTestStatus( CheckTestStatus() );
                return CurrentTestState;
            }
        }//TestState StartTest

        /// <summary>
        /// StopTest
        /// </summary>
        /// <returns>TestState</returns>
        public TestState StopTest()
        {
            lock( m_lockObject )
            {
                // Only a running test is stopped on the ECM.
                if( CurrentTestState != TestState.Running )
                {
                    return CurrentTestState;
                }

                int result = MyResult( OperationInputArgument.Stop );
                StopMonitoring();
                if( result != TestConstants.OperationSuccess )
                {
                    CurrentTestState = TestState.OperationFailed;
                    ReportError( TestError.StopOperationFailed );
                    return CurrentTestState;
                }

                CurrentTestState = TestState.Stopped;
                LogMessage( "AFT System Out NOx Sensor Test stopped.", MessageType.Objective );
                UpdateTestStatus( CheckTestStatus() );
                TestStopped?.Invoke( this, EventArgs.Empty );
                return CurrentTestState;
            }
        }//TestState StopTest

        /// <summary>
        /// GetDisplayValue returns the current ecm parameter value for the parameter 
        /// </summary>
        /// <param name="tokenId"></param>
        /// <returns>returns the display value</returns>
        public string GetDisplayValue(string tokenId)
        {
            // The ECM's value in its display form; null when it cannot be read.
            try
            {
                IParameter parameter = m_dataService.ReadParameter( int.Parse( tokenId, NumberStyles.Integer, CultureInfo.InvariantCulture ) );
                if( parameter.LastReadStatus == ECMServicesErrorCodes.NoError )
                {
                    return parameter.DisplayValue;
                }
            }
            catch( ECMServicesException ex )
            {
                HandleException( ex );
            }

            return null;

        }//string GetDisplayValue

        /// <summary>
        /// CheckConnection
        /// </summary>
        /// <returns>bool</returns>
        public bool CheckConnection()
        {
            // The helper's connection to the ECM is open.
            IConnection connection = ECMServices == null ? null : ECMServices.Connections.Get( ConnectionId );
            return m_dataService != null && connection != null && connection.IsConnected;
        }//bool CheckConnection

        #endregion

        /// <summary>
        /// Override this method to implement custom tool framework startup logic: 
        /// Connect to ECM, create memory, spawn monitor threads, etc.
        /// </summary>
        /// <param name="regKeyPath">Tool registry key. You can use that registry key to store additional
        /// custom tool configuration parameters.</param>
        protected override void Init(string regKeyPath)
        {
            m_lockObject = new object();
            base.Init(regKeyPath);
            m_ecmServices = GetSubSystem( typeof( IECMServices ), SubSystemIDs.ECMServices, new Version( 1, 2 ), true ) as IECMServices;
            m_dataService = GetSubSystem( typeof( IDataService ), SubSystemIDs.DataService, new Version( 1, 1 ), true ) as IDataService;

            CurrentTestState = TestState.Initialize;
            TestStatus = TestStatus.Unknown;
            SetMonitorParameters();
            SetOutputParameters();

        }//void Init

        /// <summary>
        /// Override this method to implement custom tool framework shutdown logic: 
        /// disconnect from ECM, clean up memory, notify monitor threads, etc.
        /// </summary>
        protected override void UnLoad()
        {
            // The state is set to Stopped first, so anything reading CurrentTestState during the
            // rest of shutdown sees the test as stopped.
            CurrentTestState = TestState.Stopped;
            LogMessage( "AFT System Out NOx Sensor Testing Complete", MessageType.Objective );

            // The monitors stop and the monitor service goes back to the kernel.
            StopMonitoring();
            if( m_monitorService != null )
            {
                if( m_eventsRegistered )
                {
                    UnRegisterForECMEvents();
                    m_eventsRegistered = false;
                }
                m_ecmServices.MonitorServices.Remove( m_monitorId );
                m_monitorService = null;
            }

            // The base class is unloaded last, once the monitor service is given back.
            base.UnLoad();
        }//void UnLoad



        /// <summary>
        /// RegisterForECMEvents: the values of the monitored parameters.
        /// </summary>
        private void RegisterForECMEvents()
        {
            // Each += adds another subscription, so calling this twice delivers every update
            // twice. It must be balanced by UnRegisterForECMEvents.
            m_monitorService.DisplayValueUpdated += OnDisplayValueUpdated;

            LogMessage("Events Registered.", MessageType.Action);
        }//RegisterForECMEvents

        /// <summary>
        /// UnRegisterForECMEvents
        /// </summary>
        private void UnRegisterForECMEvents()
        {
            // Removing a handler that was never added has no effect and does not throw.
            m_monitorService.DisplayValueUpdated -= OnDisplayValueUpdated;
            LogMessage("Events Un - Registered.", MessageType.Action);

        }//void UnRegisterForECMEvents

        /// <summary>
        /// MyResult
        /// </summary>
        /// <param name="p_o">OperationInputArgument</param>
        /// <returns>int</returns>
        private int MyResult(OperationInputArgument p_o)
        {
            // Runs the test operation with the test state argument (0 start, 1 stop) and gives the
            // ECM's result code; -1 when it cannot be run.
            IParameterValueGroup inputArgs = new Torlalor.INSITE.Kernel.DataServices.ParameterValueGroup();
            inputArgs.Add( TestTokens.TestStateToken, (int)p_o );
            try
            {
                IGroup outParams;
                int result = m_dataService.ExecuteOperation( TestConstants.OperationID, inputArgs, out outParams );
                LogMessage( "Test operation " + p_o + ": " + result, MessageType.Action );
                return result;
            }
            catch( ECMServicesException ex )
            {
                HandleException( ex );
                return -1;
            }
        }//int MyResult

        /// <summary>
        /// Creates the necessary monitor for the parameters this tool should monitor
        /// </summary>
        public void AddParametersToMonitor()
        {
            if( m_monitorService == null )
            {
                m_monitorService = m_ecmServices.MonitorServices.Add( ConnectionId );
                m_monitorId = m_monitorService.Id;
            }
            if( !m_eventsRegistered )
            {
                RegisterForECMEvents();
                m_eventsRegistered = true;
            }

            // The test's status and the monitor parameters.
            m_monitorService.AddParameter( int.Parse( TestTokens.TestStatus, CultureInfo.InvariantCulture ), ModuleId, TestConstants.MonitorPollingRate, TriggerType.Periodic );
            foreach( string parameterId in m_monitorParameterList )
            {
                m_monitorService.AddParameter( int.Parse( parameterId, CultureInfo.InvariantCulture ), ModuleId, TestConstants.MonitorPollingRate, TriggerType.Periodic );
            }
            m_monitorService.SetSamplingRate( TestConstants.MonitorUpdateRate );
            if( !m_monitorService.IsActive )
            {
                m_monitorService.StartMonitoring();
            }
        }//void AddParametersToMonitor

        /// <summary>
        /// Stops the monitors of a running test.
        /// </summary>
        private void StopMonitoring()
        {
            if( m_monitorService != null && m_monitorService.IsActive )
            {
                m_monitorService.StopMonitoring();
            }
        }//void StopMonitoring

        /// <summary>
        /// GetParameterDisplayInfo - Aka SupportedDisplayParameters
        /// Return information about this parameter (monitor or output) that the Tool
        /// author uses to define how window pane columns should look,
        /// such as column widths, color coding, and floating point precision.
        /// supported monitor parameters
        /// </summary>
        /// <param name="parameterId">Parameter Id</param>
        /// <returns>ParameterDisplayInfo</returns>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            // The parameter's display name and units, from the metadata; its id when the metadata
            // has no definition of it.
            int ecuType = GetECUType();
            IParameterDefinition definition = m_ecmServices.MetadataServices.ParameterDefinitions.GetParameterDefinition( ecuType, int.Parse( parameterId, CultureInfo.InvariantCulture ) );
            if( definition == null )
            {
                return new ParameterDisplayInfo( parameterId, string.Empty );
            }

            return new ParameterDisplayInfo(
                m_ecmServices.MetadataServices.GetParameterDisplayNameInEnglish( definition.Id, ecuType ),
                m_ecmServices.MetadataServices.GetUnitShortNameInEnglish( definition.UnitId ) );
        }// ParameterDisplayInfo GetParameterDisplayInfo

        /// <summary>
        /// The type of the test's ECU, by which the metadata knows its parameters.
        /// </summary>
        private int GetECUType()
        {
            IConnection connection = m_ecmServices.Connections.Get( ConnectionId );
            if( connection != null && connection.Systems != null )
            {
                foreach( ISystem system in connection.Systems )
                {
                    IECU ecu = system.GetECU( ModuleId );
                    if( ecu != null )
                    {
                        return ecu.ECUType;
                    }
                }
            }

            return 0;
        }//int GetECUType

        /// <summary>
        /// The tokens of the list that the metadata has for the test's ECU.
        /// </summary>
        private void AddSupported( List<String> p_list, IEnumerable<string> p_tokens )
        {
            int ecuType = GetECUType();
            p_list.Clear();
            foreach( string token in p_tokens )
            {
                if( m_ecmServices.MetadataServices.ParameterDefinitions.IsParameterSupported( ecuType, int.Parse( token, CultureInfo.InvariantCulture ) ) )
                {
                    p_list.Add( token );
                }
            }
        }//void AddSupported

        /// <summary>
        /// The model's log lines go to the shared message log.
        /// </summary>
        private void LogMessage( string p_message, MessageType p_type )
        {
            Logger.Log( p_type == MessageType.Error ? Torlalor.INSITE.MessageLogger.MessageType.Error : Torlalor.INSITE.MessageLogger.MessageType.Info,
                GetType().Name + " (" + p_type + "): " + p_message );
        }//void LogMessage


        /// <summary>
        /// Creates and configures the monitor.
        /// </summary>
        public void SetMonitorParameters()
        {
            AddSupported( m_monitorParameterList, MonitorTokens );
        } // void SetMonitorParameters

        /// <summary>
        /// Creates and configures the Output parameters.
        /// </summary>
        public void SetOutputParameters()
        {
            AddSupported( m_outputParameterList, OutputTokens );
        }//void SetOutputParameters



        /// <summary>
        /// Check the status of Tis
        /// </summary>
        /// <param name="TISId"></param>
        /// <returns>true</returns>
        public Boolean IsTISEnabled(int TISId)
        {
            // Whether the ECM's configuration enables the TIS.
            return m_dataService.IsTISEnabled( TISId, ConnectionId, ModuleId );
        }



        /// <summary>
        /// CheckTestStatus returns the current status of this Test
        /// </summary>
        /// <returns>Current TestStatus</returns>
        public TestStatus CheckTestStatus()
        {
            // Check if the test can run: the status the ECM reports, Unknown (and an error) when
            // the ECM is not connected or the status cannot be read.
            if (!CheckConnection())
            {
                LogMessage("Check connection failed!  Verify communication hardware is connected and properly configured,"
                    + " and that the ECM is properly connected to it and has power.", MessageType.Error);
                ReportError(TestError.FailedToReadParameterData);
                return TestStatus.Unknown;
            }

            try
            {
                IParameter status = m_dataService.ReadParameter( int.Parse( TestTokens.TestStatus, CultureInfo.InvariantCulture ) );
                if( status.LastReadStatus == ECMServicesErrorCodes.NoError )
                {
                    return ToTestStatus( Convert.ToInt32( status.RawValue, CultureInfo.InvariantCulture ) );
                }
            }
            catch( ECMServicesException ex )
            {
                HandleException( ex );
            }
            catch( FormatException ex )
            {
                HandleException( ex );
            }

            ReportError( TestError.FailedToReadTestStatusEnum );
            return TestStatus.Unknown;
        }//TestStatus CheckTestStatus returns the current status of this Test

        /// <summary>
        /// The status of a number the ECM reports; Unknown for a number that names none.
        /// </summary>
        private static TestStatus ToTestStatus( int p_value )
        {
            return Enum.IsDefined( typeof( TestStatus ), p_value ) ? (TestStatus)p_value : TestStatus.Unknown;
        }//TestStatus ToTestStatus

        /// <summary>
        /// The details of the engine the test runs on, read from the ECM: its ECM code, serial
        /// number and engine hours.
        /// </summary>
        public StidevInformation StidevInformationValues
        {
            get
            {
                int serialNumber;
                double runTime;
                string serial = GetDisplayValue( TestTokens.System_Serial_Number );
                string hours = GetDisplayValue( TestTokens.Engine_Run_Time );
                return new StidevInformation( GetDisplayValue( TestTokens.ECM_Code ),
                    int.TryParse( serial, NumberStyles.Integer, CultureInfo.InvariantCulture, out serialNumber ) ? serialNumber : 0,
                    double.TryParse( hours, NumberStyles.Float, CultureInfo.InvariantCulture, out runTime ) ? runTime / SecondsPerHour : (double?)null );
            }
        }//StidevInformation StidevInformationValues


        /// <summary>
        /// Reads the values of a log array parameter from the ECM.
        /// </summary>
        public IArray InternalReadLogArray(string parameterID)
        {
            return m_dataService.ReadArray( int.Parse( parameterID, CultureInfo.InvariantCulture ) );
        }//IArray InternalReadLogArray
        #endregion // Methods
    }//class AFTSystemOutNOxSensorTestModel
}//namespace Torlalor.INSITE.AFTSystemOutNOxSensorTest
