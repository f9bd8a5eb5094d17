using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.AdefSystemLeakTestVer2
{
    internal enum CustomServiceTypes
    {
        DeviceControlService
    }

    internal enum ServiceMethodTypes
    {
        QueryValue
    }

    /// <summary>
    /// The device control services of the test's logic, by which the presenter queries the ECM.
    /// </summary>
    internal interface ICustomServices
    {
        /// <param name="parameterId">The parameter's id.</param>
        /// <param name="valueName">Which of its values: RawValue or DisplayValue.</param>
        object Service(CustomServiceTypes serviceType, ServiceMethodTypes methodType, string parameterId, string valueName);
    }

    /// <summary>
    /// The test's logic: runs the ADEF system leak test's operation on the ECM (start and stop),
    /// reads its parameters through the ECU data service and follows the test's counts, status and
    /// doser state through monitors while it runs. Its events reach the page on the thread the
    /// logic was initialized on.
    /// </summary>
    [ProgId("Torlalor.ADEFSystemLeakTest2Model.1")]
    [Guid("F09DA64E-F189-4FD5-90D1-8728895874B2")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class TestModel : ECMTestHelper, ITestModel, ICustomServices
    {
        #region Fields

        private static readonly string[] MonitoredTokens = { TestTokens.TestCounts, TestTokens.TestStatus, TestTokens.DoserState };

        private IDataService m_DataService;
        private IMonitorManager m_MonitorManager;
        private Control m_PageThread;

        #endregion

        #region Events

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<TestDoserStateUpdatedEventArgs> TestDoserStateUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Raised when the ECM ends a running test by itself.
        /// </summary>
        public event EventHandler TestStopped;

        #endregion

        #region Constructor

        /// <summary>
        /// Parameterless constructor so the class can be created through COM by its ProgId.
        /// </summary>
        public TestModel()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The monitored parameters and their rows in the monitor grid.
        /// </summary>
        public Dictionary<string, int> SupportedMonitorParametersList { get; } = new Dictionary<string, int>
        {
            { TestTokens.TestCounts, TestConstants.MonitorGridRowIndex },
            { TestTokens.DefPressure, TestConstants.PressureRowIndex },
            { TestTokens.DoserState, TestConstants.DoserStateRowIndex }
        };

        public TestStatus TestStatus { get; set; }

        public DoserState CurrentDoserState { get; set; }

        public TestState CurrentTestState { get; set; }

        #endregion

        #region Overloaded OnMethods

        protected override void Init(string regKeyPath)
        {
            try
            {
                base.Init(regKeyPath);
                // A control of the page's thread, to which the monitors hand their updates (Mono's
                // synchronization context serves only the first thread that shows a window).
                m_PageThread = new Control();
                m_PageThread.CreateControl();
                m_DataService = GetSubSystem(typeof(IDataService), SubSystemIDs.DataService, new Version(1, 1), true) as IDataService;
                m_MonitorManager = GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true) as IMonitorManager;
                m_MonitorManager.DataChanged += OnMonitorDataChanged;
                CurrentTestState = TestState.Stopped;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        protected override void UnLoad()
        {
            StopMonitors();
            if (m_MonitorManager != null)
            {
                m_MonitorManager.DataChanged -= OnMonitorDataChanged;
            }
            m_PageThread?.Dispose();
            base.UnLoad();
        }

        #endregion

        #region ITestModel

        public bool IsTestSupported()
        {
            return ReadRawValue(TestTokens.TestEnable) == TestConstants.TestIsEnabled;
        }

        /// <summary>
        /// Runs the test's start on the ECM and, once it is accepted, follows the test.
        /// </summary>
        /// <returns>The test's status after the start; OperationFailed when the ECM refused it.</returns>
        public TestStatus StartTest()
        {
            if (RunOperation(OperationInputArgument.Start, TestError.StartTestFailed))
            {
                CurrentTestState = TestState.Running;
                StartMonitors();
                UpdateTestStatus(CheckPreconditionStatus());
            }
            else
            {
                UpdateTestStatus(TestStatus.OperationFailed);
            }
            return TestStatus;
        }

        /// <summary>
        /// Ends the test: stops following it and, when asked, runs the test's stop on the ECM.
        /// </summary>
        public TestState StopTest(bool ExecuteOperation)
        {
            StopMonitors();
            if (ExecuteOperation)
            {
                RunOperation(OperationInputArgument.Stop, TestError.StopTestFailed);
            }
            CurrentTestState = TestState.Stopped;
            UpdateTestStatus(CheckPreconditionStatus());
            UpdateDoserState((DoserState)ReadRawValue(TestTokens.DoserState));
            return CurrentTestState;
        }

        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            IParameter parameter = m_DataService.ReadParameter(ToId(parameterId));
            string unit = parameter.UnitId == 0 ? string.Empty : ECMServices.MetadataServices.GetUnitShortNameInEnglish(parameter.UnitId);
            return new ParameterDisplayInfo(TestResources.ResourceManager.GetString("Parameter" + parameterId), unit);
        }

        /// <summary>
        /// The parameter's value as the page shows it: the doser state and the test status by
        /// their texts, others as the ECM's display value.
        /// </summary>
        public string GetDisplayValue(string tokenId)
        {
            switch (tokenId)
            {
                case TestTokens.DoserState:
                    return TestResources.ResourceManager.GetString(((DoserState)ReadRawValue(tokenId)).ToString());
                case TestTokens.TestStatus:
                    return ((TestStatus)ReadRawValue(tokenId)).ToString();
                default:
                    return m_DataService.ReadParameter(ToId(tokenId)).DisplayValue;
            }
        }

        /// <summary>
        /// The test's status as the ECM reports it.
        /// </summary>
        public TestStatus CheckPreconditionStatus()
        {
            return (TestStatus)ReadRawValue(TestTokens.TestStatus);
        }

        /// <summary>
        /// The test may start only while the ECM reports it inactive: an engine running, an active
        /// fault, a low DEF tank or the retry limit reached refuse it.
        /// </summary>
        public string TestValidation(ref TestStatus testStatus)
        {
            TestStatus status = CheckPreconditionStatus();
            testStatus = status == TestStatus.INACTIVE ? status : TestStatus.Fail;
            return string.Format(CultureInfo.InvariantCulture, "ADEF system leak test: the ECM reports {0}.", status);
        }

        public bool IsSimulatorConnection()
        {
            IConnection connection = ECMServices.Connections.Get(ConnectionId);
            return connection != null && connection.ConnectionType == ConnectionType.Simulator;
        }

        /// <summary>
        /// The engine details of the export file, as the ECM shows them.
        /// </summary>
        public TestExternalFileData GetExternalFileData()
        {
            return new TestExternalFileData
            {
                ECMCode = GetDisplayValue(TestTokens.ECMCodeToken),
                SystemSerialNumber = GetDisplayValue(TestTokens.SystemSerialNumberToken),
                EngineRunTime = GetDisplayValue(TestTokens.EngineRuntimeToken),
                EngineDistance = GetDisplayValue(TestTokens.EngineDistanceToken),
                Teststatus = GetDisplayValue(TestTokens.TestStatus)
            };
        }

        #endregion

        #region ICustomServices

        object ICustomServices.Service(CustomServiceTypes serviceType, ServiceMethodTypes methodType, string parameterId, string valueName)
        {
            IParameter parameter = m_DataService.ReadParameter(ToId(parameterId));
            return valueName == TestConstants.DisplayValueParam ? parameter.DisplayValue : parameter.RawValue;
        }

        #endregion

        #region Private Methods

        private static int ToId(string token)
        {
            return int.Parse(token, CultureInfo.InvariantCulture);
        }

        private int ReadRawValue(string token)
        {
            return Convert.ToInt32(m_DataService.ReadParameter(ToId(token)).RawValue, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Runs the test's operation with its argument; a response other than success is reported
        /// as the error given, a failure to reach the ECM as a failed operation.
        /// </summary>
        private bool RunOperation(OperationInputArgument argument, TestError error)
        {
            int response;
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(TestTokens.TestStateToken, (int)argument);
                IGroup outParams;
                response = m_DataService.ExecuteOperation(TestConstants.OperationID, inputArgs, out outParams);
            }
            catch (Exception ex)
            {
                HandleException(ex);
                Raise(ErrorOccurredInOperation, new RunOperationEventArgs(RunOperationEventError.StartOperationFailed));
                return false;
            }
            if (response == TestConstants.OperationSuccess)
            {
                return true;
            }
            CurrentTestState = response == TestConstants.InvalidApplicationState ? TestState.InvalidAppState : TestState.OperationFailed;
            Raise(ErrorOccurred, new ErrorOccurredEventArgs(error));
            return false;
        }

        private void StartMonitors()
        {
            foreach (string token in MonitoredTokens)
            {
                m_MonitorManager.GetMonitor(token).Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
            }
        }

        private void StopMonitors()
        {
            if (m_MonitorManager == null)
            {
                return;
            }
            foreach (string token in MonitoredTokens)
            {
                m_MonitorManager.GetMonitor(token).Stop();
            }
        }

        /// <summary>
        /// A monitored parameter's update: handed to the page's thread, which reads its value.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            if (m_PageThread.IsHandleCreated)
            {
                m_PageThread.BeginInvoke((MethodInvoker)delegate { OnMonitorValue(e.ParameterToken); });
            }
        }

        private void OnMonitorValue(string token)
        {
            if (CurrentTestState != TestState.Running)
            {
                return;
            }
            int value = ReadRawValue(token);
            switch (token)
            {
                case TestTokens.TestCounts:
                    Raise(MonitorUpdated, new MonitorUpdatedEventArgs(value));
                    break;
                case TestTokens.DoserState:
                    UpdateDoserState((DoserState)value);
                    break;
                case TestTokens.TestStatus:
                    UpdateTestStatus((TestStatus)value);
                    if (!IsRunningStatus(TestStatus))
                    {
                        // The ECM ended the test: the doser did not prime, or a condition stopped it.
                        StopMonitors();
                        CurrentTestState = TestState.Stopped;
                        Raise(TestStopped, EventArgs.Empty);
                    }
                    break;
            }
        }

        private static bool IsRunningStatus(TestStatus status)
        {
            return status == TestStatus.ACTIVE || status == TestStatus.DOSER_PURGING || status == TestStatus.DOSER_PRIMED;
        }

        private void UpdateTestStatus(TestStatus status)
        {
            if (TestStatus != status)
            {
                TestStatus = status;
                Raise(TestStatusUpdated, new TestStatusUpdatedEventArgs(status));
            }
        }

        private void UpdateDoserState(DoserState state)
        {
            if (CurrentDoserState != state)
            {
                CurrentDoserState = state;
                Raise(TestDoserStateUpdated, new TestDoserStateUpdatedEventArgs(state));
            }
        }

        private void Raise<T>(EventHandler<T> handler, T e)
        {
            handler?.Invoke(this, e);
        }

        private void Raise(EventHandler handler, EventArgs e)
        {
            handler?.Invoke(this, e);
        }

        #endregion
    }
}
