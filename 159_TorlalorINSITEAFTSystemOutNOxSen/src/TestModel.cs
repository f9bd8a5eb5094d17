using Torlalor.INSITE.CNL.SpecialFeatures;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMSERVICESAPILib;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.CNL.Factory;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.CSSHelperComponent;

namespace Torlalor.INSITE.AFTSystemOutNOxSensorTest
{
    /// <summary>
    /// The model class representing the AFT System Out NOx Sensor Test tool. This class provides the business logic 
    /// for executing the tests and communicating the test status between and the parent test framework and the custom UI.
    /// </summary>
    [ComVisible(true) ]
    [ProgId("Torlalor.AFTSystemOutNOxSensorTestModel" )]
    [Guid("A66E02A4-5650-42BC-80D4-9BAF9602B806" )]
    [ClassInterface(ClassInterfaceType.None)]

    public class TestModel : ECMTestHelper, ITestModel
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
            LogMessage( p_args.xmlMessage, MessageType.Error );

            // The error is always logged, even when nothing subscribes to ErrorOccurred; the event
            // is raised only if a handler is attached.
            ErrorOccurred?.Invoke( this, new ErrorOccurredEventArgs { Error = p_args.xmlMessage } );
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
                ErrorOccurredInOperation( this, new RunOperationEventArgs { Error = p_eventArgs.xmlMessage } );
        }// void ReportRunOperationError

        /// <summary>
        /// Notify that the test has a new status available
        /// </summary>
        /// <param name="p_args">Contains the current status of the test</param>
        private void HandleStatusForTest( TestStatus p_args ) // Handles Test Status
        {
            // The state is stored before TestStatusUpdated is raised, so handlers that read
            // CurrentTestState see the new state rather than the previous one.
            CurrentTestState = p_args.TestState;
            LogMessage( p_args.Message, MessageType.Objective );

            // The event carries the state as an int, so subscribers compare against the numeric
            // TestState values rather than the enum.
            TestStatusUpdated?.Invoke( this, new TestStatusUpdatedEventArgs { Message = p_args.Message, State = (int) p_args.TestState} );
        }// void HandleStatusForTest

        /// <summary>
        ///  Notifies that a monitor update has occurred
        /// </summary>
        private void OnMonitorUpdated()
        {
            if( MonitorUpdated != null )
            {
                MonitorUpdated( this, new MonitorUpdatedEventArgs() );
            }
        }// void OnMonitorUpdated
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

        }//void OnDisplayValueUpdated

        /// <summary>
        /// Callback function that will handle display & variable monitor
        /// parameter updates.
        /// </summary>
        /// <param name="p_parameterId">Parameter Id</param>
        /// <param name="p_newValue">New parameter value</param>
        private void OnParameterValueUpdated( string p_parameterId, string p_newValue )
        {
        }//void OnParameterValueUpdated

        /// <summary>
        /// UpdateTestStatus
        /// </summary>
        /// <param name="p_status">TestStatus</param>
        private void UpdateTestStatus( TestStatus p_status )
        {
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
						
            //  Start monitor parameters monitoring immediately after initial monitor update is complete.
            //  This function will set off the MonitorService.
            TestStatus = TestStatus.Start;
            // TestStatus is set before monitoring is requested, so anything triggered by
            // AddParametersToMonitor already sees the Start status.
            AddParametersToMonitor();

            // This returns the last state reported through HandleStatusForTest or UnLoad, not a
            // state derived from TestStatus.Start.
            return CurrentTestState;
        }//TestState StartTest

        /// <summary>
        /// StopTest
        /// </summary>
        /// <returns>TestState</returns>
        public TestState StopTest()
        {
            TestStatus = TestStatus.End;

			// As in StartTest, the returned state is the last reported one; assigning
			// TestStatus.End does not change CurrentTestState.
			return CurrentTestState;
        }//TestState StopTest

        /// <summary>
        /// GetDisplayValue returns the current ecm parameter value for the parameter 
        /// </summary>
        /// <param name="tokenId"></param>
        /// <returns>returns the display value</returns>
        public string GetDisplayValue(string tokenId)
        {
			// tokenId must be a key of OperationInput. If Value is null, ToString throws
			// NullReferenceException.
			return OperationInput[tokenId].Value.ToString();

        }//string GetDisplayValue

        /// <summary>
        /// CheckConnection
        /// </summary>
        /// <returns>bool</returns>
        public bool CheckConnection()
        {
            // Because this returns true unconditionally, CheckTestStatus never takes its
            // connection-failure branch.
            return true;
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
            // Init custom objects.
            TestStatus = new TestStatus(this);

            // TestStatus is created before base.Init, so its value exists even if the base startup
            // throws.
            try
            {
                base.Init(regKeyPath);
            }
            catch( Exception )
            {
                // On failure the status is marked NotInitialized before the exception is rethrown.
                // The bare throw keeps the original stack trace for the host.
                TestStatus = TestStatus.NotInitialized;
                throw;
            }
            // Initialized is set only after base.Init returns without an exception.
            TestStatus = TestStatus.Initialized;

        }//void Init

        /// <summary>
        /// Override this method to implement custom tool framework shutdown logic: 
        /// disconnect from ECM, clean up memory, notify monitor threads, etc.
        /// </summary>
        protected override void UnLoad()
        {
            // The state is set to STOPPED first, so anything reading CurrentTestState during the
            // rest of shutdown sees the test as stopped.
            CurrentTestState = TestState.STOPPED;
            LogMessage( "AFT System Out NOx Sensor Testing Complete", MessageType.Objective );

            // Set the memory capture target back to the default and let the framework handle
            // any changes to the capture target.
            ECMStorageSetProperty( ECMSTORAGETARGET, ECMSTORAGE_DEFAULT, 0 );

            // The base class is unloaded last, so the storage target is reset while the base
            // helper is still loaded.
            base.UnLoad();
        }//void UnLoad



        /// <summary>
        /// RegisterForECMEvents
        /// </summary>
        private void RegisterForECMEvents()
        {
            // Each += adds another subscription, so calling this twice delivers every update
            // twice. It must be balanced by UnRegisterForECMEvents.
            m_ecmServices.DisplayValueUpdated += OnDisplayValueUpdated;

            LogMessage("Events Registered.", MessageType.Action);
        }//RegisterForECMEvents

        /// <summary>
        /// UnRegisterForECMEvents
        /// </summary>
        private void UnRegisterForECMEvents()
        {
            // Removing a handler that was never added has no effect and does not throw.
            m_ecmServices.DisplayValueUpdated -= OnDisplayValueUpdated;
            LogMessage("Events Un - Registered.", MessageType.Action);

        }//void UnRegisterForECMEvents

        /// <summary>
        /// MyResult
        /// </summary>
        /// <param name="p_o">OperationInputArgument</param>
        /// <returns>int</returns>
        private int MyResult(OperationInputArgument p_o)
        {
            // The argument is ignored and the result is always 0.
            return 0;
        }//int MyResult

        /// <summary>
        /// Creates the necessary monitor for the parameters this tool should monitor
        /// </summary>
        public void AddParametersToMonitor()
        {
        }//void AddParametersToMonitor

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
            // The same default display info is returned for any parameterId, including unknown or
            // null ids.
            return new ParameterDisplayInfo();
        }// ParameterDisplayInfo GetParameterDisplayInfo


        /// <summary>
        /// Creates and configures the monitor.
        /// </summary>
        public void SetMonitorParameters()
        {
        } // void SetMonitorParameters

        /// <summary>
        /// Creates and configures the Output parameters.
        /// </summary>
        public void SetOutputParameters()
        {

            // Each call appends again; calling SetOutputParameters twice leaves the same
            // identifier in the list twice.
            m_outputParameterList.Add("TIS001516");
        }//void SetOutputParameters



        /// <summary>
        /// Check the status of Tis
        /// </summary>
        /// <param name="TISId"></param>
        /// <returns>true</returns>
        public Boolean IsTISEnabled(int TISId)
        {
            // TISId is not examined; every id is reported as enabled.
            return true;
        }



        /// <summary>
        /// CheckTestStatus returns the current status of this Test
        /// </summary>
        /// <returns>Current TestStatus</returns>
        public TestStatus CheckTestStatus()
        {
            String msg;

            // Check if the test can run
            if (!CheckConnection())
            {
                ReportError(new TestError("Check connection failed!  Verify communication hardware is connected and properly configured,"
                    + " and that the ECM is properly connected to it and has power."));

                // ReportError has already logged the failure and raised ErrorOccurred, so the
                // caller only needs to act on NotStarted.
                return TestStatus.NotStarted;
            }
            else
            {
                // If Init failed the status is NotInitialized. While it stays at that value,
                // this check reports that the test cannot start.
                if (TestStatus == TestStatus.NotInitialized)
                {
                    msg = "Required modules are excluded by configuration file, tool can't run!";
                    LogMessage(msg, MessageType.Error);
                    ReportError(new TestError(msg));
                    LogMessage("Test cannot be started.  Required monitors are either not supported or not available in this ECM.", MessageType.Action);

                    // Both the error and the follow-up action message are logged before NotStarted
                    // is returned.
                    return TestStatus.NotStarted;
                }

                LogMessage("Test can be started.", MessageType.Action);
                // Ready is returned only when the connection check passes and the status is not
                // NotInitialized.
                return TestStatus.Ready;
            }
        }//TestStatus CheckTestStatus returns the current status of this Test


        /// <summary>
        /// Implement this method to provide internal reporting functionality.
        /// </summary>
        public IArray InternalReadLogArray(string parameterID)
        {
            // Callers receive null here and must handle a missing array.
            return null;
        }//IArray InternalReadLogArray
        #endregion // Methods
    }//class TestModel
}//namespace Torlalor.INSITE.AFTSystemOutNOxSensorTest
