using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using ECMSERVICESAPILib;

namespace Torlalor.INSITE.HPFSActuatorOverrideTest
{
    /// <summary>
    /// This class allows you to access the model.
    /// </summary>
    [Guid("97DD9EFF-88E8-4489-92C3-CA14B08ECFE2")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Torlalor.HPFSActuatorOverrideTestModel.1")]
    public class HPFSActuatorOverrideTestModel : ECMTestHelper, IHPFSActuatorOverrideTestModel
    {
        /// <summary>
        /// Members below are reached by COM clients only through IHPFSActuatorOverrideTestModel,
        /// because ClassInterfaceType.None means no class interface is generated for this type.
        /// </summary>
        private IMonitorService _monitorService;
        /// <summary>
        /// Private object kept for locking around monitor work; being private, no outside code can
        /// take the same lock.
        /// </summary>
        private Object _lockMonitorObject = new Object();
        /// <summary>
        /// Each public event below stores its handlers in one of these private delegate fields, so
        /// the class can invoke the field directly when raising the event.
        /// </summary>
        private EventHandler<TestStatusUpdatedEventArgs> EventHandlerHPFSActuatorOverrideTestStatusUpdated;
        private HPFSActuatorOverrideTestState PrivateCurrentTestState;
        private EventHandler<ErrorOccurredEventArgs> EventHandlerErrorOccurred;
        private EventHandler<RunOperationEventArgs> EventHandlerErrorOccurredInOperation;
        private EventHandler<MonitorUpdatedEventArgs> EventHandlerMonitorUpdated;
        private EventHandler EventHandlerTestStopped;
        private Thread thread = null;
        private IDataService _dataService = null;
        private bool isStopEventSubscribed = false;
        private List<string> _supportedMonitorParameters = null;
        /// <summary>
        /// Starts as a new status object rather than null, so PrivateStatus always has an object
        /// before any status is assigned.
        /// </summary>
        private HPFSActuatorOverrideTestStatus _privateStatus = new HPFSActuatorOverrideTestStatus();
        private bool _isDispose = false;
        private int _powerMode;

        private bool _IsSVFEnabled = false;
        private IECMServices IECMServices;

        /// <summary>
        /// Handlers added or removed here are combined into the private delegate field. Removing a
        /// handler that was never added leaves the list unchanged.
        /// </summary>
        public event EventHandler<TestStatusUpdatedEventArgs> HPFSActuatorOverrideTestStatusUpdated
        {
            add { EventHandlerHPFSActuatorOverrideTestStatusUpdated += value; }
            remove { EventHandlerHPFSActuatorOverrideTestStatusUpdated -= value; }
        }

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred
        {
            add { EventHandlerErrorOccurred += value; }
            remove { EventHandlerErrorOccurred -= value; }
        }

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation
        {
            add { EventHandlerErrorOccurredInOperation += value; }
            remove { EventHandlerErrorOccurredInOperation -= value; }
        }

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated
        {
            add { EventHandlerMonitorUpdated += value; }
            remove { EventHandlerMonitorUpdated -= value; }
        }

        public event EventHandler TestStopped
        {
            add { EventHandlerTestStopped += value; }
            remove { EventHandlerTestStopped -= value; }
        }

        #region RaiseEvents
        private void RaiseErrorOccurred(HPFSActuatorOverrideTestError errCode)
        {
        }

        private void RaiseErrorOccurredInOperation(RunOperationEventError errCode)
        {
        }

        private void RaiseHPFSActuatorOverrideTestStatusUpdated(HPFSActuatorOverrideTestStatus msg, bool logMessage = true)
        {
        }

        private void RaiseTestStopped()
        {
        }

        private void CleanUp()
        {
        }
        #endregion

        /// <summary>
        /// DLL default entry point, allows INSITE to run any required initialization functionality.
        /// </summary>
        /// <param name="regKeyPath">Registry key path.</param>
        #region Init
        protected override void Init(string regKeyPath)
        {
        }
        #endregion
        #region UnLoad
        protected override void UnLoad()
        {
        }
        #endregion
        #region Implement Interface IHPFSActuatorOverrideTestModel

        public void AbortSimulatorThread()
        {
        }

        private void DisconnectMonitorParameters()
        {
        }

        private HPFSActuatorOverrideTestStatus GetCurrentParameterValues()
        {
            return default(HPFSActuatorOverrideTestStatus);
        }

        public HPFSActuatorOverrideTestState CheckPrecondition()
        {
            return default(HPFSActuatorOverrideTestState);
        }

        public HPFSActuatorOverrideTestState StartTest()
        {
            return default(HPFSActuatorOverrideTestState);
        }

        private int GetSelectedPowerMode(OperationInputArgument op1, OperationInputArgument op2, OperationInputArgument op3)
        {
            return 0;
        }

        private bool HighPriorityFanActuatorOverride()
        {
            return true;
        }

        public HPFSActuatorOverrideTestState StopTest()
        {
            return default(HPFSActuatorOverrideTestState);
        }

        private void Wait()
        {
        }

        /// <summary>
        /// Reads and writes the status field directly with no locking or copying, so callers share
        /// the same status object.
        /// </summary>
        private HPFSActuatorOverrideTestStatus PrivateStatus
        {
            get
            {
                return _privateStatus;
            }
            set
            {
                _privateStatus = value;
            }
        }

        public HPFSActuatorOverrideTestState CurrentTestState
        {
            get
            {
                return default(HPFSActuatorOverrideTestState);
            }
        }

        public List<string> SupportedMonitorParametersList
        {
            get
            {
                return default(List<string>);
            }
        }

        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            return default(ParameterDisplayInfo);
        }

        public void Apply(int selectedInputOption)
        {
        }

        public bool IsSimulatorConnection
        {
            get
            {
                return true;
            }
        }

        public string GetDisplayValue(string tokenId)
        {
            return null;
        }

        private void _DiagnosticID_DisplayValueUpdated(object sender, DisplayValueUpdatedEventArgs e)
        {
        }

        public void SetMonitorParameters()
        {
        }

        private void MonitorParameter_TokenIdAddedOrModified(string appendedTokenId, string tokenId)
        {
        }

        #endregion

        private void MySelfDispose()
        {
        }
    }
}
