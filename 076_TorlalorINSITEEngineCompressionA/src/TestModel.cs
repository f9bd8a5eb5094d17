using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Interfaces2;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.CNL.SpecialFeatures.Engine;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest
{
    /// <summary>
    /// The test's logic: the test enable starts and stops the test's operation; while the test
    /// runs the status the ECM reports is followed, and one that ends the test raises TestStopped.
    /// It publishes itself as the extension's application service (DataReady while its connection
    /// is open), monitors the parameters the presenter names (the cylinders) and follows the
    /// test's token values the presenter publishes. Its events are raised on the thread that
    /// loaded it (the page's).
    /// </summary>
    [Guid("1A25966D-8C23-448D-8016-6F96741C0C6D")]
    [ComVisible(true)]
    [ProgId("Torlalor.EngineCompressionAndAirHandlingSystemTestModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TestModel : ECMTestHelper, ITestModel, IApplicationService2, IApplicationStateControl, IContextSensitiveHelpProvider
    {
        private readonly List<string> supportedMonitorParameters = new List<string>();
        private readonly Dictionary<string, string> monitoredNames = new Dictionary<string, string>();
        private readonly List<IMonitor> runningMonitors = new List<IMonitor>();
        private readonly EventPublisher eventPublisher = new EventPublisher();
        private IECUDataService dataService;
        private IMonitorManager monitorManager;
        private IMonitor statusMonitor;
        private bool stopping;

        /// <summary>
        /// A window of the thread that loaded the model (the page's): the monitors' values are
        /// handed to that thread through it.
        /// </summary>
        private Control invoker;

        public TestModel()
        {
            this.CurrentTestState = TestState.Initialize;
            this.TestStatus = TestStatus.Unknown;
        }

        public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        public event EventHandler<TestStatusUpdatedEventArgs> ILTestStatusUpdated;

        public event EventHandler<TestStatusUpdatedEventArgs> EGRRTestStatusUpdated;

        public event EventHandler<TestStatusUpdatedEventArgs> ELTestStatusUpdated;

        public event EventHandler<TestStatusUpdatedEventArgs> CCTestStatusUpdated;

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        public event EventHandler TestStopped;

        public event EventHandler ClosePopUpDialog;

        public event EventHandler<TestStatusUpdatedEventArgs> PopulateWarning;

        /// <summary>
        /// The core parameters the ECM's metadata has.
        /// </summary>
        public List<string> SupportedMonitorParametersList
        {
            get { return this.supportedMonitorParameters; }
        }

        public TestStatus TestStatus { get; set; }

        public TestState CurrentTestState { get; set; }

        public TestState TestState
        {
            get { return this.CurrentTestState; }
        }

        protected override void Init(string regKeyPath)
        {
            base.Init(regKeyPath);
            this.invoker = new Control();
            this.invoker.CreateControl();
            ECMExtensionMain.GetKernel().Model = this;
            this.eventPublisher.Subscribe(this, typeof(TestEventArgs), new EventHandler<TestEventArgs>(this.OnTestEventPublished));
            try
            {
                this.dataService = (IECUDataService)this.GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
                this.monitorManager = (IMonitorManager)this.GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
                this.monitorManager.DataChanged += this.OnMonitorDataChanged;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        protected override void UnLoad()
        {
            this.eventPublisher.Unsubscribe(this, typeof(TestEventArgs));
            foreach (IMonitor monitor in this.runningMonitors)
            {
                monitor.Stop();
            }

            this.runningMonitors.Clear();
            if (this.monitorManager != null)
            {
                this.monitorManager.DataChanged -= this.OnMonitorDataChanged;
            }

            if (ECMExtensionMain.GetKernel().Model == this)
            {
                ECMExtensionMain.GetKernel().Model = null;
            }

            if (this.invoker != null)
            {
                this.invoker.Dispose();
            }

            base.UnLoad();
        }

        #region Application service

        public IApplicationStateControl GetApplicationStateControl()
        {
            return this;
        }

        /// <summary>
        /// DataReady while the model's connection is open and has its data service.
        /// </summary>
        public ECMApplicationState GetState()
        {
            IConnection connection = this.ECMServices == null ? null : this.ECMServices.Connections.Get(this.ConnectionId);
            return this.dataService != null && connection != null && connection.IsConnected ? ECMApplicationState.DataReady : ECMApplicationState.NotConnected;
        }

        #endregion

        #region Presenter's calls

        /// <summary>
        /// The page's status: Active once the presenter starts the test, Idle or Disabled after.
        /// </summary>
        public void UpdateTestStatus(TestEventArgs args)
        {
            this.TestStatus = (TestStatus)args.Value;
            this.TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(this.TestStatus));
        }

        /// <summary>
        /// Enabled starts the test on the ECM, Disabled stops a running one.
        /// </summary>
        public void UpdateTestEnable(TestEventArgs args)
        {
            if ((TestEnable)args.Value == TestEnable.Enabled)
            {
                this.StartTest();
            }
            else
            {
                this.StopTest();
            }
        }

        public void UpdateTestUserSelective(TestEventArgs args, bool selected)
        {
            this.UserSelective = selected ? (TestUserSelective)args.Value : TestUserSelective.Disabled;
        }

        public TestUserSelective UserSelective { get; private set; }

        /// <summary>
        /// Takes a group of core parameters: those the ECM's metadata has.
        /// </summary>
        public void SetupParameter(int groupId, int firstParameterId, int secondParameterId, int thirdParameterId)
        {
            foreach (int parameterId in new[] { firstParameterId, secondParameterId, thirdParameterId })
            {
                if (this.IsSupported(parameterId))
                {
                    this.supportedMonitorParameters.Add(parameterId.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        public bool IsStatusApplicable(TestStatusUpdatedEventArgs args)
        {
            return args.Status != TestStatus.Unknown;
        }

        /// <summary>
        /// The error the test's log holds (None when it holds none); FailedToReadParameterData when
        /// it cannot be read.
        /// </summary>
        public object GetStlError(string token)
        {
            int value;
            if (!this.TryReadValue(token, out value))
            {
                return TestError.FailedToReadParameterData;
            }

            return (TestError)value;
        }

        /// <summary>
        /// The display value of a parameter, by its id or name; null when it cannot be read.
        /// </summary>
        public string GetStringToken(string token)
        {
            try
            {
                IParameter parameter = this.dataService.ReadParameter(this.ToId(token));
                return parameter.LastReadStatus == ECMServicesErrorCodes.NoError ? parameter.DisplayValue : null;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return null;
            }
        }

        /// <summary>
        /// The model holds no monitor update back: there is nothing to release.
        /// </summary>
        public void UnprotectMonitorUpdate()
        {
        }

        /// <summary>
        /// Monitors a parameter by name; its id, or 0 when the ECM's metadata has none of that name.
        /// </summary>
        public int StartMonitor(string parameterName)
        {
            int parameterId = this.ToId(parameterName);
            if (this.monitorManager == null || !this.IsSupported(parameterId))
            {
                return 0;
            }

            string token = parameterId.ToString(CultureInfo.InvariantCulture);
            this.monitoredNames[token] = parameterName;
            IMonitor monitor = this.monitorManager.GetMonitor(token);
            this.runningMonitors.Add(monitor);
            monitor.Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
            return parameterId;
        }

        #endregion

        #region Test

        /// <summary>
        /// Runs the test's operation with the start argument; once the ECM accepts it, the status it
        /// reports is followed.
        /// </summary>
        public TestState StartTest()
        {
            if (this.CurrentTestState == TestState.Running)
            {
                return this.CurrentTestState;
            }

            if (!this.RunOperation(OperationInputArgument.Start))
            {
                this.CurrentTestState = TestState.OperationFailed;
                this.ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.StartOperationFailed));
                return this.CurrentTestState;
            }

            this.CurrentTestState = TestState.Running;
            this.statusMonitor = this.monitorManager.GetMonitor(TestTokens.TestStatus);
            this.statusMonitor.Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
            int value;
            if (this.TryReadValue(TestTokens.TestStatus, out value))
            {
                this.FollowStatus(ToTestStatus(value));
            }

            return this.CurrentTestState;
        }

        /// <summary>
        /// Runs the test's operation with the stop argument; a stop the ECM does not take is
        /// reported and leaves the test running.
        /// </summary>
        public TestState StopTest()
        {
            if (this.CurrentTestState != TestState.Running || this.stopping)
            {
                return this.CurrentTestState;
            }

            if (!this.RunOperation(OperationInputArgument.Stop))
            {
                // The presenter answers the error by disabling the test once more: that stop is
                // not tried again.
                this.stopping = true;
                try
                {
                    this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(TestError.StopOperationFailed));
                }
                finally
                {
                    this.stopping = false;
                }

                return this.CurrentTestState;
            }

            this.EndTest();
            return this.CurrentTestState;
        }

        #endregion

        #region Parameters

        public List<ParameterDisplayInfo> GetFileParameters()
        {
            return this.supportedMonitorParameters.ConvertAll(this.GetParameterDisplayInfo);
        }

        public IParameter GetLogAndTestResultParameter(string parameterId)
        {
            return this.dataService.ReadParameter(this.ToId(parameterId));
        }

        /// <summary>
        /// The parameter's display name and unit from the metadata, and its display value.
        /// </summary>
        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            IMetadataServices metadata = this.ECMServices.MetadataServices;
            int id = this.ToId(parameterId);
            IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(this.EcuType, id);
            return new ParameterDisplayInfo
            {
                DisplayName = metadata.GetParameterDisplayNameInEnglish(id, this.EcuType),
                ValueText = this.GetStringToken(parameterId),
                Unit = definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId)
            };
        }

        public string GetDisplayValue(string tokenId)
        {
            return this.GetStringToken(tokenId);
        }

        public IEnumeration GetEnumInfo(int enumId)
        {
            return this.ECMServices.MetadataServices.Enumerations.GetEnumeration(enumId, this.ConnectionId, this.ModuleId);
        }

        public string GetPCFGParameterUnit(int parameterId)
        {
            return this.ECMServices.MetadataServices.GetPCFGParameterUnit(parameterId);
        }

        public object ReadTimeRemainingParameter(string parameterId)
        {
            return this.GetLogAndTestResultParameter(parameterId).RawValue;
        }

        #endregion

        #region Help

        public void ShowHelp(Torlalor.INSITE.CNL.Help.IHelpInformation helpInformation)
        {
            Help.ShowHelp(this.invoker, helpInformation.GUID.ToString());
        }

        public void DisplayTopicInHelpViewer(string topic)
        {
            Help.ShowHelp(this.invoker, topic);
        }

        #endregion

        private int EcuType
        {
            get { return this.ECMServices.Connections.Get(this.ConnectionId).Systems[0].GetECU(this.ModuleId).ECUType; }
        }

        private static TestStatus ToTestStatus(int value)
        {
            return Enum.IsDefined(typeof(TestStatus), value) ? (TestStatus)value : TestStatus.Unknown;
        }

        /// <summary>
        /// A parameter's id: the token itself when it is a number, else the id of its name.
        /// </summary>
        private int ToId(string token)
        {
            int id;
            return int.TryParse(token, NumberStyles.Integer, CultureInfo.InvariantCulture, out id)
                ? id
                : this.ECMServices.MetadataServices.ParameterDefinitions.GetParameterId(token);
        }

        private bool IsSupported(int parameterId)
        {
            return parameterId != 0 && this.ECMServices.MetadataServices.ParameterDefinitions.IsParameterSupported(this.EcuType, parameterId);
        }

        private bool TryReadValue(string token, out int value)
        {
            value = 0;
            try
            {
                IParameter parameter = this.dataService.ReadParameter(this.ToId(token));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    value = Convert.ToInt32(parameter.RawValue, CultureInfo.InvariantCulture);
                    return true;
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }

            return false;
        }

        /// <summary>
        /// Runs the test's operation with its test state argument; true when the ECM accepted it.
        /// </summary>
        private bool RunOperation(OperationInputArgument argument)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(TestTokens.TestStateToken, (int)argument);
                IGroup outParams;
                return this.dataService.ExecuteOperation(TestConstants.OperationID, inputArgs, out outParams) == TestConstants.OperationSuccess;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return false;
            }
        }

        private void EndTest()
        {
            if (this.statusMonitor != null)
            {
                this.statusMonitor.Stop();
                this.statusMonitor = null;
            }

            this.CurrentTestState = TestState.Stopped;
            this.TestStopped?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A status the ECM reports while the test runs: one that is no step of a running test
        /// (passed, failed, a condition that stops it, inactive) ends it.
        /// </summary>
        private void FollowStatus(TestStatus reported)
        {
            this.TestStatus = reported;
            this.TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(reported));
            switch (reported)
            {
                case TestStatus.Active:
                case TestStatus.Initialize:
                case TestStatus.BeginCranking:
                case TestStatus.StopCranking:
                case TestStatus.StarterCooldownPeriodActive:
                case TestStatus.Unknown:
                    return;
                default:
                    this.EndTest();
                    return;
            }
        }

        /// <summary>
        /// The status while the test runs, or a monitored parameter's value (its name and display
        /// value), handed to the page's thread.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            string value = Convert.ToString(e.Value, CultureInfo.InvariantCulture);
            this.Post(() =>
            {
                string name;
                if (e.ParameterToken == TestTokens.TestStatus)
                {
                    int status;
                    if (this.CurrentTestState == TestState.Running && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out status))
                    {
                        this.FollowStatus(ToTestStatus(status));
                    }
                }
                else if (this.monitoredNames.TryGetValue(e.ParameterToken, out name))
                {
                    this.MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(new MonitoredParameter(int.Parse(e.ParameterToken, CultureInfo.InvariantCulture), name, value)));
                }
            });
        }

        /// <summary>
        /// A value of one of the test's tokens that the presenter published.
        /// </summary>
        private void OnTestEventPublished(object sender, TestEventArgs args)
        {
            switch (args.Token)
            {
                case TestTokens.TestStatus:
                    this.UpdateTestStatus(args);
                    break;
                case TestTokens.TestEnable:
                    this.UpdateTestEnable(args);
                    break;
                case TestTokens.TestUserSelective:
                    this.UpdateTestUserSelective(args, true);
                    break;
            }
        }

        private void Post(Action action)
        {
            Control target = this.invoker;
            if (target != null && target.IsHandleCreated && !target.IsDisposed)
            {
                target.BeginInvoke((MethodInvoker)delegate { action(); });
            }
        }
    }
}
