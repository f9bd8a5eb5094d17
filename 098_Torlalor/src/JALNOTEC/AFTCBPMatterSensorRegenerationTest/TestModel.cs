using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.AFTCBPMatterSensorRegenerationTest;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.CNL.Common;
using Torlalor.JALNOTEC.CNL.Localization;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;

namespace Torlalor.JALNOTEC.AFTCBPMatterSensorRegenerationTest
{
   /// <summary>
   /// The test's logic: checks the precondition (the ECM enables the test and lets the user select
   /// it, and the status it reports), runs the test operation to start and stop the sensor
   /// regeneration and, while it runs, follows the monitored parameters and the status through the
   /// kernel's monitors. Its events are raised on the thread that loaded it (the page's).
   /// </summary>
   [Guid("C5895D5A-FF21-4712-87DA-D1E2AB7C33D1")]
   [ComVisible(true)]
   [ProgId("Torlalor.AFTCBPMatterSensorRegenerationTestModel.1")]
   [ClassInterface(ClassInterfaceType.None)]
   public class TestModel : ECMTestHelper, ITestModel, IConnectionLostEventsProxy
   {
      /// <summary>
      /// The value of the enable and user-selective tokens when the test may run.
      /// </summary>
      private const int TokenSet = 1;

      private readonly List<string> monitorParameters = new List<string> { TestTokens.AFTCBPMatterSensorRegen, TestTokens.EngineSpeed, TestTokens.ExhaustTemperature, TestTokens.IntakeNOx };
      private readonly Dictionary<string, IMonitor> monitors = new Dictionary<string, IMonitor>();
      private readonly ILocalizedStringProvider resourceProvider =
         LocalizedStringProvider.FromResourceManager("Torlalor.JALNOTEC.AFTCBPMatterSensorRegenerationTest.TestResources", typeof(TestModel).Assembly);
      private IECUDataService dataService;
      private IMonitorManager monitorManager;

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

      public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

      public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

      public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

      public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

      public event EventHandler TestStopped;

      public event EventHandler ShowProgressBar;

      public event EventHandler CloseProgressBar;

      public event EventHandler ECMConnectionInterrupted;

      public event EventHandler ECMConnectionRestored;

      /// <summary>
      /// The sensor regeneration, engine speed, exhaust temperature and NOx: the rows of the
      /// monitor grid.
      /// </summary>
      public List<string> SupportedMonitorParametersList
      {
         get { return this.monitorParameters; }
      }

      public TestStatus TestStatus { get; set; }

      public TestState CurrentTestState { get; set; }

      public ILocalizedStringProvider ResourceProvider
      {
         get { return this.resourceProvider; }
      }

      /// <summary>
      /// The model itself: the host advises it to the connection's events.
      /// </summary>
      public IConnectionLostEventsProxy ConnectionLostEventsProxy
      {
         get { return this; }
      }

      protected override void Init(string regKeyPath)
      {
         try
         {
            base.Init(regKeyPath);
            this.invoker = new Control();
            this.invoker.CreateControl();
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
         this.StopMonitoring();
         if (this.monitorManager != null)
         {
            this.monitorManager.DataChanged -= this.OnMonitorDataChanged;
         }

         if (this.invoker != null)
         {
            this.invoker.Dispose();
         }

         base.UnLoad();
      }

      /// <summary>
      /// The ECM must enable the test and let the user select it (else the application is not
      /// valid for it); then the status it reports is the precondition, and is reported. Tokens
      /// that cannot be read are reported and leave the status unknown.
      /// </summary>
      public TestState CheckPrecondition()
      {
         int enable;
         int userSelective;
         if (!this.TryReadValue(TestTokens.TestEnable, out enable) || !this.TryReadValue(TestTokens.TestUserSelective, out userSelective))
         {
            this.CurrentTestState = TestState.Precondition;
            this.OnErrorOccurred(TestError.FailedToReadParameterData);
            this.TestStatus = TestStatus.Unknown;
            this.OnTestStatusUpdated();
            return this.CurrentTestState;
         }

         if (enable != TokenSet || userSelective != TokenSet)
         {
            this.CurrentTestState = TestState.InvalidAppState;
            return this.CurrentTestState;
         }

         this.CurrentTestState = TestState.Precondition;
         this.TestStatus = this.CheckTestStatus();
         this.OnTestStatusUpdated();
         return this.CurrentTestState;
      }

      /// <summary>
      /// Runs the test operation with the start argument; once the ECM accepts it, the progress
      /// bar shows and the monitors and the status are followed.
      /// </summary>
      public TestState StartTest()
      {
         if (!this.RunOperation(OperationInputArgument.Start))
         {
            this.CurrentTestState = TestState.OperationFailed;
            this.OnErrorOccurredInOperation(RunOperationEventError.StartOperationFailed);
            return this.CurrentTestState;
         }

         this.CurrentTestState = TestState.Running;
         this.TestStatus = TestStatus.TestOperationInitiated;
         this.OnTestStatusUpdated();
         this.Raise(this.ShowProgressBar);
         this.StartMonitoring();
         this.StartStatusParameterMonitoring();
         return this.CurrentTestState;
      }

      /// <summary>
      /// Ends the monitors and runs the test operation with the stop argument; the status the ECM
      /// then reports is kept. A stop the ECM refuses is reported.
      /// </summary>
      public TestState StopTest()
      {
         this.CurrentTestState = TestState.Stopped;
         this.StopMonitoring();
         bool stopped = this.RunOperation(OperationInputArgument.Stop);
         this.Raise(this.CloseProgressBar);
         if (!stopped)
         {
            this.CurrentTestState = TestState.OperationFailed;
            this.OnErrorOccurred(TestError.StopOperationFailed);
            return this.CurrentTestState;
         }

         this.TestStatus = this.CheckTestStatus();
         this.OnTestStopped();
         return this.CurrentTestState;
      }

      public void StopMonitoring()
      {
         List<IMonitor> started;
         lock (this.monitors)
         {
            started = new List<IMonitor>(this.monitors.Values);
         }

         foreach (IMonitor monitor in started)
         {
            try
            {
               monitor.Stop();
            }
            catch (Exception ex)
            {
               this.HandleException(ex);
            }
         }
      }

      public void StartMonitoring()
      {
         foreach (string token in this.monitorParameters)
         {
            this.GetMonitor(token).Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
         }
      }

      public void StartStatusParameterMonitoring()
      {
         this.GetMonitor(TestTokens.TestStatus).Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
      }

      /// <summary>
      /// Gives each monitored parameter and the status its monitor.
      /// </summary>
      public void AddParametersToMonitorManager()
      {
         foreach (string token in this.monitorParameters)
         {
            this.GetMonitor(token);
         }

         this.GetMonitor(TestTokens.TestStatus);
      }

      public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
      {
         IMetadataServices metadata = this.ECMServices.MetadataServices;
         int ecuType = this.ECMServices.Connections.Get(this.ConnectionId).Systems[0].GetECU(this.ModuleId).ECUType;
         IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, ToId(parameterId));
         return new ParameterDisplayInfo(metadata.GetParameterDisplayNameInEnglish(ToId(parameterId), ecuType),
            definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId));
      }

      /// <summary>
      /// The token's value as the ECM gives it, for display; "-" when it cannot be read (the
      /// failure is reported).
      /// </summary>
      public string GetDisplayValue(string tokenId)
      {
         string value;
         if (this.TryReadDisplayValue(tokenId, out value))
         {
            return value;
         }

         this.OnErrorOccurred(TestError.FailedToReadParameterData);
         return "-";
      }

      /// <summary>
      /// The status the ECM reports; Unknown when it cannot be read (the failure is reported) or
      /// is no status of the test.
      /// </summary>
      public TestStatus CheckTestStatus()
      {
         int value;
         if (this.TryReadValue(TestTokens.TestStatus, out value))
         {
            return ToTestStatus(value);
         }

         this.OnErrorOccurred(TestError.FailedToReadTestStatusEnum);
         return TestStatus.Unknown;
      }

      /// <summary>
      /// The connection is lost: a running test ends here (the ECM cannot be asked to stop it).
      /// </summary>
      public void ConnectionInterrupted()
      {
         this.Post(() =>
         {
            if (this.CurrentTestState == TestState.Running)
            {
               this.CurrentTestState = TestState.Stopped;
               this.StopMonitoring();
               this.Raise(this.CloseProgressBar);
               this.TestStatus = TestStatus.Unknown;
               this.OnTestStopped();
            }

            this.Raise(this.ECMConnectionInterrupted);
         });
      }

      public void ConnectionRestored()
      {
         this.Post(() => this.Raise(this.ECMConnectionRestored));
      }

      private static int ToId(string token)
      {
         return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
      }

      private static TestStatus ToTestStatus(int value)
      {
         return Enum.IsDefined(typeof(TestStatus), value) && value != (int)TestStatus.Ready ? (TestStatus)value : TestStatus.Unknown;
      }

      private static int ToInt(object rawValue)
      {
         return Convert.ToInt32(Convert.ToDouble(Convert.ToString(rawValue, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
      }

      private IMonitor GetMonitor(string token)
      {
         lock (this.monitors)
         {
            IMonitor monitor;
            if (!this.monitors.TryGetValue(token, out monitor))
            {
               monitor = this.monitorManager.GetMonitor(token);
               this.monitors.Add(token, monitor);
            }

            return monitor;
         }
      }

      private bool TryReadValue(string token, out int value)
      {
         value = 0;
         try
         {
            IParameter parameter = this.dataService.ReadParameter(ToId(token));
            if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
            {
               value = ToInt(parameter.RawValue);
               return true;
            }
         }
         catch (Exception ex)
         {
            this.HandleException(ex);
         }

         return false;
      }

      private bool TryReadDisplayValue(string token, out string value)
      {
         value = null;
         try
         {
            IParameter parameter = this.dataService.ReadParameter(ToId(token));
            if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
            {
               value = parameter.DisplayValue;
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
      /// Runs the test operation with its test state argument; true when the ECM accepted it.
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

      /// <summary>
      /// A monitored value (read again for its display value) or the status, handed to the page's
      /// thread; values that come after the test ended are dropped.
      /// </summary>
      private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
      {
         if (e.ParameterToken == TestTokens.TestStatus)
         {
            TestStatus reported = ToTestStatus(ToInt(e.Value));
            this.Post(() => this.OnStatusMonitored(reported));
            return;
         }

         string value;
         bool read = this.TryReadDisplayValue(e.ParameterToken, out value);
         this.Post(() =>
         {
            if (this.CurrentTestState != TestState.Running)
            {
               return;
            }

            if (read)
            {
               this.MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(e.ParameterToken, value));
            }
            else
            {
               this.OnErrorOccurredInOperation(RunOperationEventError.ReadOperationFailed);
            }
         });
      }

      /// <summary>
      /// A status other than active (or initiated) ends the test: the ECM passed, failed or
      /// aborted it.
      /// </summary>
      private void OnStatusMonitored(TestStatus reported)
      {
         if (this.CurrentTestState != TestState.Running)
         {
            return;
         }

         this.TestStatus = reported;
         this.OnTestStatusUpdated();
         if (reported != TestStatus.Active && reported != TestStatus.TestOperationInitiated)
         {
            this.CurrentTestState = TestState.Stopped;
            this.StopMonitoring();
            this.Raise(this.CloseProgressBar);
            this.OnTestStopped();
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

      private void Raise(EventHandler handler)
      {
         handler?.Invoke(this, EventArgs.Empty);
      }

      private void OnTestStatusUpdated()
      {
         this.TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(this.TestStatus));
      }

      private void OnTestStopped()
      {
         this.Raise(this.TestStopped);
      }

      private void OnErrorOccurred(TestError error)
      {
         this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
      }

      private void OnErrorOccurredInOperation(RunOperationEventError error)
      {
         this.ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(error));
      }
   }
}
