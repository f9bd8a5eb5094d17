using System;
using System.Collections.Generic;
using System.Resources;
using System.Runtime.InteropServices;
using Torlalor.JALNOTEC.CNL.Localization;
using Torlalor.JALNOTEC.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.MessageLogger;

namespace Torlalor.JALNOTEC.AftertreatmentEngineOutNOxSensorTest
{
    /// <summary>
    /// Carries a monitored parameter id and its display value, both as strings.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {

        private string _parameterId;
        private string _value;

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public string ParameterId
        {
            get { return _parameterId; }
            set { _parameterId = value; }
        }

        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            ParameterId = parameterId;
            Value = value;
        }
    }
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        private TestStatus _status;

        public TestStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public TestStatusUpdatedEventArgs(TestStatus status)
        {
            Status = status;
        }
    }

    [Guid("BFF40802-A643-462F-85A0-80E8240EDB6A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.JALNOTEC.AftertreatmentEngineOutNOxSensorTest.TestModel")]
    [ComVisible(true)]

    public class TestModel : Torlalor.JALNOTEC.CNL.SpecialFeatures.ECMTestHelper, ITestModel
    {
        #region MemberVariables

        object _continueFlag;                
        TestState _testState;
        IDataService _dataService;
        IMonitorService _monitorService;
        int _testRunningTime;
        IECMServices _obj_ECMServices;
        bool _continueTest = true;
        List<string> _outputparameters;
        List<string> _monitorParameters;
        TestStatus _testStatus = TestStatus.NotStarted;               

        //Events
        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;
        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        public event EventHandler<Torlalor.JALNOTEC.CNL.Common.RunOperationEventArgs> ErrorOccurredInOperation;
        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
        public event EventHandler TestStopped;

        #endregion
        #region Constructor

        public TestModel()
            : base("Software/Torlalor/JALNOTEC/Diagnostics/AftertreatmentEngineOutNOxSensorTest")
        {
           
        }
        #endregion      

        #region ITestModel Members
        /// <summary>
        /// Both lists are null until Load has been called.
        /// </summary>
        public List<string> SupportedMonitorParametersList { get { return this._monitorParameters; } }       
        public List<string> SupportedOutputParametersList { get { return this._outputparameters; } }        
        public TestStatus TestStatus { get { return _testStatus; } set { _testStatus = value; } }       
        public TestState CurrentTestState { get { return _testState; } set { _testState = value; } }       
        public IMonitorService MonitorService { get { return _monitorService; } set { _monitorService = value; } }
        public bool ErrorOccuredInStopOperationFlag { get; set; }

        #endregion
        #region CalledByOperations
      
        private void OnError(TestError e)
        {
            if (null != ErrorOccurred)
            {
                ErrorOccurred(this, e);
            }
        }
        private void OnErrorOccurredInOperation(RunOperationEventError e)
        {
            if (null != ErrorOccurredInOperation)
            {
                ErrorOccurredInOperation(this, e);
            }
        }
        private void OnTestStatusChanged(TestStatus status)
        {
            if (null != TestStatusUpdated)
            {
                TestStatusUpdated(this, new TestStatusUpdatedEventArgs(status));
            }
        }   
        private void OnTestStopped()
        {
            if (null != TestStopped)
            {
                TestStopped(this, new EventArgs());
            }
        }
        #endregion
        #region ITestModel Members

              
        public void Load()
        {
            _outputparameters = new List<string>();
            _monitorParameters = new List<string>();  
        }   
        /// <summary>
        /// The data and monitor services are captured only while the ECM services report RUNNING.
        /// On false they keep their earlier values, which may be null, so later calls that use them
        /// depend on a successful check.
        /// </summary>
        public bool CheckConnection()
        {
            _obj_ECMServices = MainFactory.GetJALNOTEC_ECMServices();

            if (_obj_ECMServices.ServicesStatus == ECMServicesStatus.RUNNING)
            {
                _dataService = this._obj_ECMServices.EcmDataService;
                // The "as" cast yields null if the monitor service does not implement
                // IMonitorService, whereas SetOutputParameters goes through EcmMonitorService
                // directly.
                _monitorService = _obj_ECMServices.EcmMonitorService as IMonitorService;                
                return true;
            }
            return false;
        }
        public void SetMonitorParameters()
        {
        }
        public void SetOutputParameters()
        {
            // Both monitor entries use the value 500, which is passed to the monitor service
            // unchanged.
            _obj_ECMServices.EcmMonitorService.Add("ATDGRPNOXTSTSTATUS", 500);
            _obj_ECMServices.EcmMonitorService.Add("ATDEXHATTMPSENSORSTSTATUS", 500);

            _dataService.AddDisplayProperty("ATDGRPNOXTSTIGNSTSTATUSMON");      
        }   
        public bool IsTISEnabled(int TISId)
        {
            return true;
        }
        /// <summary>
        /// The status is Passed only when the display value is exactly "Monitoring Enabled". Any
        /// other text, including the empty string returned for a parameter that was never
        /// registered, gives NotRun.
        /// </summary>
        public TestStatus CheckTestStatus()
        {
            string MonitorStatus;           
            // This parameter is registered only by SetOutputParameters, so it has to be called
            // before this read can return anything but an empty string.
            MonitorStatus = this.GetParameterDisplayValue("ATDGRPNOXTSTIGNSTSTATUSMON");
            if ("Monitoring Enabled" == MonitorStatus)
            {
                _testStatus = TestStatus.Passed;
            }
            else
            {
                _testStatus = TestStatus.NotRun;
            }
            return this._testStatus;
        }

        public TestState StartTest()
        {
            // This resets the continue flag so a test that was stopped earlier can be run again.
            _continueTest = true;
            _testState = TestState.RUNNING;
            int result = RunOperation(new AftertreatmentEngineOutNOxSensorTestHeader(), new OperationInputArgument(), true);
            // Monitors are only started when none are already active, so a monitor session that is
            // already running is reused rather than started a second time.
            if (Convert.ToInt32(this._obj_ECMServices.EcmMonitorService.MonitorStatus) == (int)Torlalor.JALNOTEC.Kernel.ECMServicesAPI.eMonitorService.NoMonitorsActive)
            {
                _obj_ECMServices.EcmMonitorService.Start();
            }
            // A result of 0 means the start operation succeeded. Any other result leaves the
            // status as it was, but the state stays RUNNING and is returned as such.
            if (result == 0)
            {
                _testStatus = TestStatus.InProgress;
                this.OnTestStatusChanged(this._testStatus);
                // On a CPL connection, output parameters are registered only when the hardware ECM
                // variant is known, meaning neither "N/A" nor empty. Any other connection type
                // always registers them.
                if (_obj_ECMServices.EcmCommService.ConnectionType == ECMSERVICESAPILib.ConnectionTypesEnum.CPL)
                {
                    // if any ECM variants other than all phases enabled is used, this check is performed
                    if ((_obj_ECMServices.EcmVariants.HardwareECM.ToString() != "N/A") && (_obj_ECMServices.EcmVariants.HardwareECM.ToString() != ""))
                    {
                        SetOutputParameters();
                    }
                }
                else
                {
                    SetOutputParameters();
                }
            }
            return _testState;
        }

        /// <summary>
        /// The state is COMPLETE whatever the end operation returns. TestStopped is raised before
        /// that state is set, so handlers still see RUNNING in CurrentTestState.
        /// </summary>
        public TestState StopTest()
        {
            _testState = TestState.RUNNING;
            int result = RunOperation(new EndOfAftertreatmentEngineOutNOxSensorTest(), new OperationInputArgument(), true);
            this.OnTestStopped();
            _testState = TestState.COMPLETE;
            return _testState;
        }
        /// <summary>
        /// The value is queried only when the parameter is in _outputparameters; otherwise the
        /// empty string is returned. Load must run first, because a null list makes the loop throw.
        /// </summary>
        public string GetParameterDisplayValue(string parameter)
        {
            string paramValue = string.Empty;
            foreach (string parmName in _outputparameters)
            {
                if (parmName == parameter)
                {
                    paramValue = this._dataService.FormatValueForDisplay(parameter, _dataService.QueryDisplayValue(parameter).ToString());
                }               
            }         
            return paramValue;
        }
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            ParameterInfo paramInfo = this._obj_ECMServices.EcmParameterManager.Find(parameterId) as ParameterInfo;
            if (null == paramInfo)
            {
                return null;
            }
            return new ParameterDisplayInfo(paramInfo);
        }        
        /// <summary>
        /// Used to Read the value of Log Array parameter
        /// </summary>
        /// <param name="parameterID">ParamID</param>
        /// <returns>returns Array Values</returns>
        public IArray InternalReadLogArray(string parameterID)
        {
            return _dataService.ReadArray(parameterID);
        }
        #region Init
        /// <summary>
        /// Used to initialize the bool, Invalid values and to call the other methods from here
        /// </summary>
        [ComVisibleAttribute(false)]
        protected override void Init(string regKeyPath)
        {
            // The base initialisation runs first so that ECM services are available to the steps
            // below.
            base.Init(regKeyPath);
            Logger.Info("Initialize test and ecm services");

            _testState = TestState.NotStarted;
            InitializeECMServices(true);
            // The test logger manager is created only when it is absent, so an existing manager
            // and the logs it holds are kept.
            if (_obj_ECMServices.EcmTestLoggerManager == null)
            {
                // Initialize instance of ECM Services TestLoggerManager
                _obj_ECMServices.InitializeTestLogManagerService();
            }
            //stop default data collection whilst performing test logging
            _obj_ECMServices.EcmVehicleCommunicationsLogService.StopDataCollection();
            // This log is attached after default data collection is stopped, so the test log
            // records the communications of this test alone.
            _obj_ECMServices.EcmTestLoggerManager.AddVehicleCommunicationLog(_obj_ECMServices.EcmVehicleCommunicationsLogService);
        }

        /// <summary>
        /// Used to unload the service
        /// </summary>
        [ComVisibleAttribute(false)]
        protected override void UnLoad()
        {
            // Data service events are unsubscribed after the base unload.
            // UnsubscribeDataServiceEvents does nothing when CheckConnection never set the data
            // service.
            base.UnLoad();
            StopUpdates();
        }

        private void UnsubscribeDataServiceEvents()
        {
            if (null != _dataService)
                _dataService.UnsubscribeEvents();
        }
        private void StopUpdates()
        {
            UnsubscribeDataServiceEvents();
            CloseMonitorService();
        }

        #endregion
        #region Utilities
        /// <summary>
        /// Method to get the operation return value.
        /// </summary>
        /// <param name="argument">Operation input argument holding the operation result</param>
        private int GetOperationReturnValue(OperationInputArgument argument)
        {
            if (argument.operationResult.Equals(OperationResult.OK))
            {
                return (int)OperationReturnValue.OK;
            }
            else if (argument.operationResult.Equals(OperationResult.CANCEL))
            {
                return (int)OperationReturnValue.CANCEL;
            }
            return (int)OperationReturnValue.ERROR;
        }
        private void OnDisplayValueUpdated(object sender, DisplayValueUpdatedEventArgs e)
        {
            // An operation error is raised only for the intake DTC parameter and only when one or
            // two active DTCs are shown. Any other display text raises nothing.
            if ((e.Parameter.Equals("EPA13ActiveDTCsIntake")))
            {
                if (e.DisplayValue.Equals("2 Active DTCs") || e.DisplayValue.Equals("1 Active DTC"))
                { 
                    OnErrorOccurredInOperation(new RunOperationEventError(this, "EPA13DTCActiveOrHistoryP3"));
                }
            }
        }
        /// <summary>
        /// Apply is called after each update so the single change takes effect at once.
        /// </summary>
        private void UpdateDisplayProperty(string parameterId, string value)
        {
            _dataService.UpdateDisplayProperty(parameterId, value);
            _dataService.ApplyDisplayProperties();
        }
              
        /// <summary>
        /// This raises the same event as OnTestStatusChanged.
        /// </summary>
        private void UpdateTestStatus(TestStatus status)
        {
            if (null != TestStatusUpdated)
            {
                TestStatusUpdated(this, new TestStatusUpdatedEventArgs(status));
            }
        }      
        #endregion              
        #endregion
    }
}
