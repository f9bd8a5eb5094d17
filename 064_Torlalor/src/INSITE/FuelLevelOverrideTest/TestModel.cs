/*
 * Runs a COM-exposed fuel level override test: it checks a user-entered percentage, sends it to
 * the ECM through the operation manager, reads the manual and actual fuel level parameters from
 * the monitor service, and reports progress to the UI through events. Init, which overrides a base
 * class hook, sets up the data service and ECM services, and it must run before StartTest,
 * SendOperationForNewValue or SetMonitorParameters, because those use them. Most steps store their
 * latest TestStatus in the TestStatus property and then raise TestStatusUpdated. ApplyButtonEnable
 * turns the UI apply button off and back on around the ECM operation.
 */
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.CNL.SpecialFeatures;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.CNL.Common;

namespace Torlalor.INSITE.FuelLevelOverrideTest
{
    /// <summary>
    /// TestModel
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B250B8BF-F1D3-48F1-8212-E3E6B1538810")]
    [ProgId("Torlalor.FuelLevelOverrideTestModel.1")]
    public class TestModel : ECMTestHelper, ITestModel
    {
        public TestModel()
        {
        }
        /// <summary>
        /// Subscribers receive TestStatus objects through RaiseTestStatusUpdated, which invokes
        /// them while holding _eventLockObject.
        /// </summary>
        public event EventHandler<TestStatus> TestStatusUpdated;
        public event EventHandler<MessageIDs> StatusMessageUpdated;
        public event EventHandler<bool> ApplyButtonEnable;
        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        /// <summary>
        /// Carries RunOperationEventError values; the send path uses it for communication failures.
        /// </summary>
        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
        public event EventHandler TestStopped;
        /// <summary>
        /// Wraps the error with the base class InstanceID so listeners can tell which test instance
        /// failed.
        /// </summary>
        private void RaiseErrorOccuredEvent(TestError testError)
        {
            if (ErrorOccurred != null)
            {
                ErrorOccurred(this, new ErrorOccurredEventArgs(InstanceID, testError));
            }
        }
        private void RaiseErrorOccuredInOperationEvent(RunOperationEventError testError)
        {
            if (ErrorOccurredInOperation != null)
            {
                ErrorOccurredInOperation(this, new RunOperationEventArgs(testError));
            }
        }
        #region Attributes
        /// <summary>
        /// Shared by RaiseTestStatusUpdated and RaiseTestStopped, so handlers raised through these
        /// two methods never run at the same time.
        /// </summary>
        private object _eventLockObject = new object();
        private TestState _currentTestStateObject;
        private IDataService _dataService;
        /// <summary>
        /// While true, MonitorService_MonitorUpdated returns at once; StopTest and a rejected input
        /// set it.
        /// </summary>
        private bool _stopped;
        private IMonitorService _monitorService;
        private int _userInput;
        private IECMServices _ecmServices;
        private bool IsTestStopping;
        private List<string> _supportedMonitorParameters;
        private TestStatus _testStatus;
        /// <summary>
        /// Holds the last percentage that passed the range check in SendOperationForNewValue.
        /// </summary>
        public int _fuelLevelOverride;
        private static TestModel _object;

        #endregion
        /// <summary>
        /// Sends the operation to ECM
        /// </summary>

        public void SendOperationForNewValue()
        {
            // Set before validation so a rejected value leaves the model stopped; it is cleared
            // once the input is accepted.
            _stopped = true;

            // The accepted range is 0 to 100 inclusive, with the int compared to double literals:
            // 100 passes, while -1 or 101 publishes manualFuelLevelPercentageInvalid and returns
            // without contacting the ECM.
            if (0.0 > SetUserInput || 100.0 < SetUserInput)
            {
                TestStatus msgTestStatus = new TestStatus();
                msgTestStatus.OperationIDNumber = Convert.ToInt32(0); 
                msgTestStatus.OperationStatus = OperationStatus.RxValue;
                msgTestStatus.OperationStatusMessage = MessageIDs.manualFuelLevelPercentageInvalid;
                TestStatus = msgTestStatus;
                RaiseTestStatusUpdated(msgTestStatus);
                return;
            }
            _stopped = false;
            RaiseButtonEnableEvent(false);
            _fuelLevelOverride = SetUserInput;
            try
            {
                int index;
                // A disconnected link gets one Reconnect attempt; the status is read again below,
                // so a reconnect that ends in Failed aborts with a communication error.
                if (_ecmServices.CommEnvironmentManager.CommEnvironmentStatus == CommEnvironmentStatus.Disconnected)
                {
                    Reconnect();
                }
                if (_ecmServices.CommEnvironmentManager.CommEnvironmentStatus == CommEnvironmentStatus.Failed)
                {
                    StartCommErrorHandler(true);
                    RaiseErrorOccuredInOperationEvent(RunOperationEventError.Communication); // error communication occurs
                    return;
                }
                // Prepare and then RxValue are published in that order before the operation; each
                // is a new object, so earlier event arguments are not altered.
                TestStatus msgOpTestStatus = new TestStatus();
                msgOpTestStatus.OperationIDNumber = Convert.ToInt32(0); // No operation number used
                msgOpTestStatus.OperationStatus = OperationStatus.Prepare;
                TestStatus = msgOpTestStatus;
                RaiseTestStatusUpdated(msgOpTestStatus);

                msgOpTestStatus = new TestStatus();
                msgOpTestStatus.OperationStatus = OperationStatus.RxValue;
                TestStatus = msgOpTestStatus;
                RaiseTestStatusUpdated(msgOpTestStatus);
                // The ECM parameter index is looked up from the accepted override value, with null
                // passed as the second argument.
                index = Utility.GetParameterIndex(_fuelLevelOverride, null, _dataService);
                int waitTime = 0;
                // Runs operation 1 on that index with a wait time of 0 and reports success as a
                // bool.
                bool success = _ecmServices.OperationManager.PerformOperation(1, index, waitTime);
                msgOpTestStatus = new TestStatus();
                if (success)
                {
                    msgOpTestStatus.OperationStatusMessage = MessageIDs.fuelLevelOverrideSuccessMessage;
                    msgOpTestStatus.OperationStatus = OperationStatus.SuccessMessage;
                    TestStatus = msgOpTestStatus;
                    RaiseTestStatusUpdated(msgOpTestStatus);
                }
                _fuelLevelOverride = SetUserInput;
                // A false result publishes no success status and is reported as a communication
                // error instead.
                if (!success)
                {
                    RaiseErrorOccuredInOperationEvent(RunOperationEventError.Communication);
                }
                RaiseButtonEnableEvent(true);
            }
            catch
            {
                // Any exception from the reconnect, the index lookup or the operation ends up
                // here, is reported as a communication error, and re-enables the apply button.
                RaiseErrorOccuredInOperationEvent(RunOperationEventError.Communication); // error communication occurs
                RaiseButtonEnableEvent(true);
                return;
            }
        }
        /// <summary>
        /// Sets the fuel level override value
        /// </summary>
        public int SetUserInput { get { return _userInput; } set { _userInput = value; } }
        /// <summary>
        /// Starts the Test
        /// </summary>
        public TestState StartTest()
        {
            TestState recentTestState = new TestState();
            RaiseButtonEnableEvent(false);
            // Resets the stored status before publishing ReadParameter with the inProgress
            // message.
            TestStatus = new TestStatus();           
                TestStatus status = new TestStatus();
                status.OperationStatus = OperationStatus.ReadParameter;
                status.OperationStatusMessage = MessageIDs.inProgress;
                TestStatus = status;
                RaiseTestStatusUpdated(status);
                // Monitoring is switched on before TransferData reads the two fuel level
                // parameters.
                _ecmServices.MonitorService.Monitoring = true;                
                TransferData();
                // Returns the same instance held by CurrentTestState, which TransferData has just
                // marked InProgress.
                recentTestState = _currentTestStateObject;
                return recentTestState;
        }
        /// <summary>
        /// Stops the Test
        /// </summary>
        public TestState StopTest()
        {
            _stopped = true;    
            TestState recentTestState = new TestState();
            try
            {
                // If CurrentTestState is null, the NullReferenceException is caught, a
                // TestStoppingFailure error is raised, and a fresh TestState is returned instead.
                _currentTestStateObject.InProgress = false;
                return _currentTestStateObject;
            }
            catch (Exception)
            {
                RaiseErrorOccuredEvent(GetError(TestError.TestStoppingFailure));
                return recentTestState;
            }
        }
        private void RaiseStatusMessageUpdatedEvent(MessageIDs messageId)
        {
            if (StatusMessageUpdated != null)
            {
                StatusMessageUpdated(this, messageId);
            }
        }
        private void RaiseButtonEnableEvent(bool buttonEnable)
        {
            if (ApplyButtonEnable != null)
            {
                ApplyButtonEnable(this, buttonEnable);
            }
        }
        /// <summary>
        /// Initializes the Model
        /// </summary>
        /// <param name="regKeyPath">Registry key path</param>
        protected override void Init(string regKeyPath)
        {
            // Creates both objects first, so TestStatus and CurrentTestState are not null after
            // Init.
            TestStatus = new TestStatus();
            CurrentTestState = new TestState();           
            // The cast throws InvalidCastException if the base Services object does not implement
            // IDataService.
            _dataService = (IDataService)base.Services;
            _ecmServices = base.ECMServices;
            _supportedMonitorParameters = new List<string>();
            _ecmServices.MonitorService.Monitoring = true;
            // Monitoring is set to true both before and after the registry update.
            UpdateRegistry(accessMode: RegistryAccessMode.ReadWrite);
            _ecmServices.MonitorService.Monitoring = true;
        }
        /// <summary>
        /// Cleans the Model
        /// </summary>
        protected override void UnLoad()
        {
            // Builds a stopped, not-in-progress state with operation number 0 and publishes an
            // empty TestStatus so listeners clear their display.
            TestState msgTestState = new TestState();
            msgTestState.InProgress = false;
            msgTestState.StateID = TestStateID.Stopped;
            msgTestState.OperationNumber = Convert.ToInt32(0); // No operation number used
            CurrentTestState = msgTestState;
            CurrentTestState.InProgress = false;
            RaiseTestStatusUpdated(new TestStatus());
            IsTestStopping = false;
        }
        /// <summary>
        /// Remove Parameter From Monitor
        /// </summary>
        public void RemoveParametersFromMonitor()
        {
            // Publishes a ValidateValue status after writing SetUserInput, in its default integer
            // string form, into the operation's ManualFuelLevelPercentage input argument.
            TestStatus msgTestStatus = new TestStatus();
            msgTestStatus.OperationStatus = OperationStatus.ValidateValue;
            TestStatus = msgTestStatus;

            OperationInputArgument fuelLevelOverride = _ecmServices.OperationManager.InputArguments.GetArgument("ManualFuelLevelPercentage");
            fuelLevelOverride.SetValue(SetUserInput.ToString());
            TestStatus = msgTestStatus;
            RaiseTestStatusUpdated(msgTestStatus);
        }
        /// <summary>
        /// Returns the Value for a given parameter
        /// </summary>
        /// <param name="parameterId">Parameter's Identifier</param>
        /// <returns>Parameter's Display Information</returns>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            // Any exception from the Utility call is swallowed, and the object passed by ref is
            // returned, including any fields it had set before the throw.
            ParameterDisplayInfo parameterDisplayInfo = new ParameterDisplayInfo();
            try
            {
                return Utility.UpdateDisplay(ref parameterDisplayInfo, parameterId);
            }
            catch (Exception)
            {
            }
            return parameterDisplayInfo;
        }
        /// <summary>
        /// Sets Monitor Parameters For Monitor From ECM
        /// </summary>
        public void SetMonitorParameters()
        {
            try
            {
                _monitorService = _ecmServices.MonitorService;
                // Registers the manual and actual fuel level parameters. A failure raises
                // ApplicationError, but the monitoring switch below still runs.
                _monitorService.AddParameterForMonitoring(_dataService.ManualFuelLevelPercentage);
                _monitorService.AddParameterForMonitoring(_dataService.ActualFuelLevelPercentage);      
            }
            catch (Exception)
            {
                RaiseErrorOccuredEvent(GetError(TestError.ApplicationError));
            }
            // Monitoring is on only when the registry string equals the string form of
            // MONITORING_IS_ON; any other value turns it off.
            _monitorService.Monitoring = (RegistryData.GetRegistryDataValue(RegistryDataElement.MonitoringReading) == RegistryData.MONITORING_IS_ON.ToString());
        }
        /// <summary>
        /// Supported the Monitor Parameters
        /// </summary>
        public List<string> SupportedMonitorParametersList
        {
            get
            {
                // Returns the list created in Init, so callers share and can change it; it is null
                // before Init.
                return _supportedMonitorParameters;
            }
        }
        /// <summary>
        /// Test status
        /// </summary>
        public TestStatus TestStatus
        {
            get
            {
                return _testStatus;
            }
            set
            {
                _testStatus = value;
            }
        }
        /// <summary>
        /// Current Test state
        /// </summary>
        public TestState CurrentTestState
        {
            get
            {
                return _currentTestStateObject;
            }
            set
            {
                _currentTestStateObject = value;
            }
        }
        private void MonitorService_MonitorUpdated(object sender, Kernel.ECMServicesAPI.DisplayValueUpdatedEventArgs e)
        {
            if (_stopped)
            {
                return;
            }
        }
        private void RaiseTestStatusUpdated(TestStatus testStatus)
        {
            // The null check is made outside the lock. Handlers run while the lock is held, so a
            // slow handler delays any other raise that uses _eventLockObject.
            if (TestStatusUpdated != null)
            {
                lock (_eventLockObject)
                {
                    {
                        TestStatusUpdated(this, testStatus);

                    }
                }
            }
        }

        /// <summary>
        /// Reconnects to ECM
        /// </summary>
        private void Reconnect()
        {
            // Reconnects only while the plug-in reports itself connected; otherwise the
            // communication error handler is started.
            if (_ecmServices.CommEnvironmentManager.PlugInConnected)
            {
                _ecmServices.CommEnvironmentManager.Reconnect();
            }
            else
            {
                StartCommErrorHandler(true);
            }
        }
        /// <summary>
        /// UpdatesMonitorValueHandler
        /// </summary>
        /// <param name="name">The name of the parameter to update</param>
        /// <param name="updateValue">The new value</param>
        private void UpdatesMonitorValueHandler(string name, string updateValue)
        {
        }
        /// <summary>
        /// Event transfer happen between INSITE engine and UI
        /// </summary>
        private void TransferData()
        {
            // Marks the current state in progress, so it needs CurrentTestState to be non-null,
            // which Init ensures.
            _currentTestStateObject.InProgress = true;
            TestStatus status = new TestStatus();
            status.OperationStatus = OperationStatus.RxValue;
            // The registry gives the key used to find the manual fuel level parameter in the
            // monitor's parameter collection.
            Kernel.ECMServicesAPI.IParameter parameter = _ecmServices.MonitorService.Parameters[RegistryData.GetRegistryDataValue(RegistryDataElement.ManualFuelLevelParameter)];
            // Refresh runs before TransmittedValue and LastDisplayedValue are read, so the
            // published values come after the refresh.
            parameter.Refresh();
            status.OperationStatusMessage = MessageIDs.manualFuelLevelPercentage;
            // TransmittedValue is cast to ushort for the status.
            status.ParameterValue = (ushort)parameter.TransmittedValue;
            status.DisplayValue = parameter.LastDisplayedValue;
            TestStatus = status;
            RaiseTestStatusUpdated(TestStatus);
            // The same status object is changed and raised again for the actual fuel level, so a
            // subscriber that kept the first reference now sees the actual-level values.
            Kernel.ECMServicesAPI.IParameter parameter1 = _ecmServices.MonitorService.Parameters[RegistryData.GetRegistryDataValue(RegistryDataElement.ActualFuelLevelParameter)];
            parameter1.Refresh();
            status.OperationStatusMessage = MessageIDs.actualFuelLevelPercentage;
            status.ParameterValue = (ushort)parameter1.TransmittedValue;
            status.DisplayValue = parameter1.LastDisplayedValue;
            TestStatus = status;
            RaiseTestStatusUpdated(TestStatus);
            return;
        }
        /// <summary>
        /// Raises an event notifying that the test has stopped.
        /// Event notification happens through properly synchronized threads
        /// </summary>
        private void RaiseTestStopped()
        {
            // Uses the same null check and lock pattern as RaiseTestStatusUpdated, with
            // EventArgs.Empty as its argument.
            if (TestStopped != null)
            {
                lock (_eventLockObject)
                {
                    TestStopped(this, EventArgs.Empty);
                }
            }
        }
    }
}
