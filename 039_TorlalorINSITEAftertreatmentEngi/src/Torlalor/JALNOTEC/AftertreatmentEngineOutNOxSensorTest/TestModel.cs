using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.AftertreatmentEngineOutNOxSensorTest;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.CNL.Localization;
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
        TestStatus _testStatus = TestStatus.Inactive;
        // The parameters the monitor service follows: its id, and the token or name it was added by
        Dictionary<int, string> _monitoredParameters = new Dictionary<int, string>();
        // A control of the thread that made the monitor service (the page's), to which its values
        // are handed (Mono's synchronization context serves only the first thread that shows a window)
        Control _monitorThread;

        //Events
        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;
        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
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
                ErrorOccurred(this, new ErrorOccurredEventArgs(e));
            }
        }
        private void OnErrorOccurredInOperation(RunOperationEventError e)
        {
            if (null != ErrorOccurredInOperation)
            {
                ErrorOccurredInOperation(this, new RunOperationEventArgs(e));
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
        /// The data and monitor services are captured only while the helper's connection is open
        /// (the kernel hands out its ECU data service then). On false they keep their earlier
        /// values, which may be null, so later calls that use them depend on a successful check.
        /// </summary>
        public bool CheckConnection()
        {
            _obj_ECMServices = ECMServices;

            if (_obj_ECMServices != null && Services != null)
            {
                _dataService = Services;
                // One monitor service for the test, made on the first successful check; its
                // display values reach OnDisplayValueUpdated on the thread that made it.
                if (null == _monitorService)
                {
                    _monitorThread = new Control();
                    _monitorThread.CreateControl();
                    _monitorService = _obj_ECMServices.MonitorServices.Add(ConnectionId);
                    _monitorService.DisplayValueUpdated += OnMonitorDisplayValueUpdated;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// The monitor grid's parameters, in the rows TestConstants gives: the engine-out NOx and
        /// O2 accuracy, then the intake NOx (as read and corrected) and O2 the sensor reads. Their
        /// display values can be read, and the monitor service follows them once the test starts.
        /// </summary>
        public void SetMonitorParameters()
        {
            _monitorParameters.Clear();
            _monitorParameters.Add(TestTokens.AftertreatmentEngineOutNOxAccuracyToken);
            _monitorParameters.Add(TestTokens.AftertreatmentEngineOutNOxO2AccuracyToken);
            _monitorParameters.Add(TestTokens.AFT_Intake_NOx);
            _monitorParameters.Add(TestTokens.AFT_Intake_NOx_Corrected);
            _monitorParameters.Add(TestTokens.AFT_Intake_O2);
            foreach (string parameter in _monitorParameters)
            {
                AddDisplayProperty(parameter);
                AddMonitor(parameter, 500);
            }
        }
        public void SetOutputParameters()
        {
            // Both monitor entries use the value 500, which is passed to the monitor service
            // unchanged.
            AddMonitor("ATDGRPNOXTSTSTATUS", 500);
            AddMonitor("ATDEXHATTMPSENSORSTSTATUS", 500);

            AddDisplayProperty("ATDGRPNOXTSTIGNSTSTATUSMON");
            // The engine details the test's log (the export file) names.
            AddDisplayProperty(TestTokens.ECM_Code);
            AddDisplayProperty(TestTokens.System_Serial_Number);
            AddDisplayProperty(TestTokens.Engine_Run_Time);
            AddDisplayProperty(TestTokens.TI_Vehicle_Trip_Engine_Distance);
        }
        /// <summary>
        /// Whether the ECM supports the TIS: the kernel's answer for the helper's connection and
        /// ECU (false before a successful CheckConnection).
        /// </summary>
        public bool IsTISEnabled(int TISId)
        {
            return null != _dataService && _dataService.IsTISEnabled(TISId, ConnectionId, ModuleId);
        }
        /// <summary>
        /// The status is NOxSensorTestPassed only when the display value is exactly "Monitoring
        /// Enabled". Any other text, including the empty string returned for a parameter that was
        /// never registered, gives Inactive.
        /// </summary>
        public TestStatus CheckTestStatus()
        {
            string MonitorStatus;           
            // This parameter is registered only by SetOutputParameters, so it has to be called
            // before this read can return anything but an empty string.
            MonitorStatus = this.GetParameterDisplayValue("ATDGRPNOXTSTIGNSTSTATUSMON");
            if ("Monitoring Enabled" == MonitorStatus)
            {
                _testStatus = TestStatus.NOxSensorTestPassed;
            }
            else
            {
                _testStatus = TestStatus.Inactive;
            }
            return this._testStatus;
        }

        public TestState StartTest()
        {
            // This resets the continue flag so a test that was stopped earlier can be run again.
            _continueTest = true;
            _testState = TestState.Running;
            int result = RunOperation(OperationInputArgument.Start);
            // Monitors are only started when none are already active, so a monitor session that is
            // already running is reused rather than started a second time.
            if (!_monitorService.IsActive)
            {
                _monitorService.StartMonitoring();
            }
            // A result of 0 means the start operation succeeded: the status is the operation
            // initiated and the test's status monitors are added. Any other result is reported
            // through ErrorOccurredInOperation and leaves the test in OperationFailed.
            if (result == 0)
            {
                _testStatus = TestStatus.TestOperationInitiated;
                this.OnTestStatusChanged(this._testStatus);
#if CPL_VARIANT_CHECK_LEFT_OUT
                // The kernel has no CPL connection type and no ECM variants, so the check is
                // left out and the output parameters are always registered.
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
#else
                SetOutputParameters();
#endif
            }
            else
            {
                _testState = TestState.OperationFailed;
                OnErrorOccurredInOperation(RunOperationEventError.StartOperationFailed);
            }
            return _testState;
        }

        /// <summary>
        /// The state is Stopped whatever the end operation returns; a failed one sets
        /// ErrorOccuredInStopOperationFlag. TestStopped is raised before that state is set, so
        /// handlers still see Running in CurrentTestState.
        /// </summary>
        public TestState StopTest()
        {
            _testState = TestState.Running;
            int result = RunOperation(OperationInputArgument.Stop);
            ErrorOccuredInStopOperationFlag = result != 0;
            this.OnTestStopped();
            _testState = TestState.Stopped;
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
                    paramValue = this._dataService.ReadParameter(GetParameterId(parameter)).DisplayValue;
                }               
            }         
            return paramValue;
        }
        /// <summary>
        /// The parameter's display name and unit from the metadata of the helper's ECU; null for a
        /// parameter the metadata does not define.
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            int id = GetParameterId(parameterId);
            int ecuType = GetECUType();
            IParameterDefinition paramInfo = this._obj_ECMServices.MetadataServices.ParameterDefinitions.GetParameterDefinition(ecuType, id);
            if (null == paramInfo)
            {
                return null;
            }
            return new ParameterDisplayInfo(_obj_ECMServices.MetadataServices.GetParameterDisplayNameInEnglish(id, ecuType),
                _obj_ECMServices.MetadataServices.GetUnitShortNameInEnglish(paramInfo.UnitId));
        }
        /// <summary>
        /// Used to Read the value of Log Array parameter
        /// </summary>
        /// <param name="parameterID">ParamID</param>
        /// <returns>returns Array Values</returns>
        public IArray InternalReadLogArray(string parameterID)
        {
            return _dataService.ReadArray(GetParameterId(parameterID));
        }
        #region Init
        /// <summary>
        /// Used to initialize the bool, Invalid values and to call the other methods from here
        /// </summary>
        [ComVisibleAttribute(false)]
        protected override void Init(string regKeyPath)
        {
            // The base initialisation runs first; the kernel the host gave the helper is the test's
            // ECM services.
            base.Init(regKeyPath);
            Logger.Info("Initialize test and ecm services");

            _testState = TestState.Initialize;
            _obj_ECMServices = ECMServices;
#if TEST_LOG_MANAGER_LEFT_OUT
            // The kernel has no test logger manager and no vehicle communications log service,
            // so the test's communications log is left out.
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
#endif
        }

        /// <summary>
        /// Used to unload the service
        /// </summary>
        [ComVisibleAttribute(false)]
        protected override void UnLoad()
        {
            // The monitor's events are unsubscribed and the monitor service closed after the base
            // unload; both do nothing when CheckConnection never made the monitor service.
            base.UnLoad();
            StopUpdates();
        }

        private void UnsubscribeDataServiceEvents()
        {
            if (null != _monitorService)
                _monitorService.DisplayValueUpdated -= OnMonitorDisplayValueUpdated;
        }
        /// <summary>
        /// Stops the test's monitor service and gives it back to the kernel.
        /// </summary>
        private void CloseMonitorService()
        {
            if (null == _monitorService)
            {
                return;
            }
            if (_monitorService.IsActive)
            {
                _monitorService.StopMonitoring();
            }
            _obj_ECMServices.MonitorServices.Remove(_monitorService.Id);
            _monitorService = null;
            _monitoredParameters.Clear();
            _monitorThread.Dispose();
            _monitorThread = null;
        }
        private void StopUpdates()
        {
            UnsubscribeDataServiceEvents();
            CloseMonitorService();
        }

        #endregion
        #region Utilities
        /// <summary>
        /// Runs the test's operation (TestConstants.OperationID) with the test state
        /// (TestTokens.TestStateToken: 0 start, 1 stop) and gives its return value: 0 when the ECM
        /// ran it.
        /// </summary>
        private int RunOperation(OperationInputArgument argument)
        {
            OperationResult operationResult;
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(TestTokens.TestStateToken, (int)argument);
                IGroup outParams;
                operationResult = _dataService.ExecuteOperation(TestConstants.OperationID, inputArgs, out outParams) == TestConstants.OperationSuccess
                    ? OperationResult.OK : OperationResult.ERROR;
            }
            catch (Exception ex)
            {
                Logger.LogMessage("Aftertreatment engine-out NOx sensor test: operation " + argument + " failed: " + ex.Message, MessageType.Error);
                operationResult = OperationResult.ERROR;
            }
            return GetOperationReturnValue(operationResult);
        }
        /// <summary>
        /// Method to get the operation return value.
        /// </summary>
        /// <param name="operationResult">The operation result</param>
        private int GetOperationReturnValue(OperationResult operationResult)
        {
            if (operationResult.Equals(OperationResult.OK))
            {
                return (int)OperationReturnValue.OK;
            }
            else if (operationResult.Equals(OperationResult.CANCEL))
            {
                return (int)OperationReturnValue.CANCEL;
            }
            return (int)OperationReturnValue.ERROR;
        }
        /// <summary>
        /// The monitor service raises its values on its own thread: they are handed on to the
        /// thread that made it.
        /// </summary>
        private void OnMonitorDisplayValueUpdated(object sender, DisplayValueUpdatedEventArgs e)
        {
            Control monitorThread = _monitorThread;
            if (null != monitorThread && monitorThread.IsHandleCreated)
            {
                monitorThread.BeginInvoke((MethodInvoker)delegate { OnDisplayValueUpdated(sender, e); });
            }
        }
        private void OnDisplayValueUpdated(object sender, DisplayValueUpdatedEventArgs e)
        {
            string parameter;
            if (!_monitoredParameters.TryGetValue(e.ParameterId, out parameter))
            {
                return;
            }
            // An operation error is raised only for the intake DTC parameter and only when one or
            // two active DTCs are shown. Any other display text raises nothing.
            if ((parameter.Equals("EPA13ActiveDTCsIntake")))
            {
                if (e.DisplayValue.Equals("2 Active DTCs") || e.DisplayValue.Equals("1 Active DTC"))
                { 
                    OnErrorOccurredInOperation(RunOperationEventError.ReadOperationFailed);
                }
            }
            // The test's status is reported as a TestStatus (Unknown for a value that is none);
            // any other parameter's display value goes to the monitor grid.
            else if (parameter.Equals("ATDGRPNOXTSTSTATUS"))
            {
                _testStatus = ToTestStatus(e.DisplayValue);
                UpdateTestStatus(_testStatus);
            }
            else if (null != MonitorUpdated)
            {
                MonitorUpdated(this, new MonitorUpdatedEventArgs(parameter, e.DisplayValue));
            }
        }
        /// <summary>
        /// The value is written and saved at once, so the single change takes effect at once.
        /// </summary>
        private void UpdateDisplayProperty(string parameterId, string value)
        {
            _dataService.WriteParameter(GetParameterId(parameterId), (object)value, false, true);
        }
        /// <summary>
        /// Registers a parameter (token or name) whose display value GetParameterDisplayValue
        /// reads; registering it twice keeps one entry.
        /// </summary>
        private void AddDisplayProperty(string parameter)
        {
            if (!_outputparameters.Contains(parameter))
            {
                _outputparameters.Add(parameter);
            }
        }
        /// <summary>
        /// Adds a parameter (token or name) to the monitor service for the helper's ECU at the
        /// sampling rate (ms), once. A parameter the metadata does not know is reported as
        /// FailedToReadParameterData.
        /// </summary>
        private void AddMonitor(string parameter, int samplingRate)
        {
            int parameterId = GetParameterId(parameter);
            if (0 == parameterId)
            {
                OnError(TestError.FailedToReadParameterData);
                return;
            }
            if (_monitoredParameters.ContainsKey(parameterId))
            {
                return;
            }
            _monitoredParameters.Add(parameterId, parameter);
            _monitorService.AddParameter(parameterId, ModuleId, samplingRate, TriggerType.Periodic);
        }
        /// <summary>
        /// A token is the parameter's id; any other text is its name, which the metadata gives the
        /// id of (0 when it does not know it).
        /// </summary>
        private int GetParameterId(string parameter)
        {
            int parameterId;
            if (int.TryParse(parameter, NumberStyles.Integer, CultureInfo.InvariantCulture, out parameterId))
            {
                return parameterId;
            }
            return _obj_ECMServices.MetadataServices.ParameterDefinitions.GetParameterId(parameter);
        }
        private int GetECUType()
        {
            return _obj_ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
        }
        private static TestStatus ToTestStatus(string displayValue)
        {
            double value;
            if (double.TryParse(displayValue, NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                && Enum.IsDefined(typeof(TestStatus), (byte)Math.Max(0, Math.Min(255, value))))
            {
                return (TestStatus)(byte)value;
            }
            return TestStatus.Unknown;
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
