namespace Torlalor.INSITE.AFTSCRSystemCleaningTest
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Runtime.InteropServices;
  using Torlalor.INSITE.CNL.Common;
  using Torlalor.INSITE.CNL.Events;
  using Torlalor.INSITE.CNL.Factory;
  using Torlalor.INSITE.CNL.Monitors;
  using Torlalor.INSITE.CNL.SpecialFeatures;
  using Torlalor.INSITE.Kernel.ECMServicesAPI;
  using Torlalor.INSITE.MessageLogger;
  using Torlalor.JALNOTEC.AFTSCRSystemCleaningTest;

  /// <summary>
  /// The test's logic: reads the aftertreatments the controller supports, checks the
  /// preconditions, runs the cleaning operation on the first, the second or both aftertreatments
  /// (one after the other), monitors the test's parameters while it runs and reports them, its
  /// status and its end through its events and the common event publisher.
  /// </summary>
  [Guid("6B1C7F0E-2D4A-4E61-9B8C-3A5F0D7E2C41")]
  [ComVisible(true)]
  [ProgId("Torlalor.AFTSCRSystemCleaningTestModel.1")]
  [ClassInterface(ClassInterfaceType.None)]
  public class TestModel : ECMTestHelper, ITestModel
  {
    private readonly object stateLock = new object();
    private readonly IEventPublisher eventPublisher = new EventPublisher();
    private readonly List<string> monitorParameters = new List<string>();
    private readonly List<string> aft1Parameters = new List<string>();
    private readonly List<string> aft2Parameters = new List<string>();
    private readonly List<IMonitor> runningMonitors = new List<IMonitor>();
    private IECUDataService dataService;
    private IMonitorManager monitorManager;
    private System.Windows.Forms.Control uiThread;
    private int runningIndex;
    private SupportedCleaningMethod cleaningTimeMethod = (SupportedCleaningMethod)(-1);

    public TestModel()
    {
      this.SupportedAft = SupportedAft.defaultvalue;
      this.CurrentTestState = TestState.Initialize;
    }

    public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

    public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

    public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

    public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

    public event EventHandler TestStopped;

    /// <summary>
    /// The common monitors: engine speed, cleaning method, engine state, minimum test time and the
    /// target SCR intake temperature (the rows of TestConstants).
    /// </summary>
    public List<string> SupportedMonitorParametersList
    {
      get { return this.monitorParameters; }
    }

    /// <summary>
    /// Each aftertreatment's monitors: SCR intake temperature, hydrocarbon loading level and
    /// elapsed test time; the controller reports the aftertreatment under test.
    /// </summary>
    public List<string> AFT1ParameterList
    {
      get { return this.aft1Parameters; }
    }

    public List<string> AFT2ParameterList
    {
      get { return this.aft2Parameters; }
    }

    public TestStatus TestStatus { get; set; }

    public TestState CurrentTestState { get; set; }

    public bool IsAFT1Stopped { get; set; }

    public bool IsSingleModule
    {
      get { return this.SupportedAft != SupportedAft.both; }
    }

    public SupportedAft SupportedAft { get; set; }

    public int MinimumTestTime { get; set; }

    public int StartRemainingTime { get; set; }

    public int SCRTempRange1 { get; set; }

    public int SCRTempRange2 { get; set; }

    public int TargetAftertreatmentSCRIntakeTemperature { get; set; }

    public int TemparatureRange1Count { get; set; }

    public SupportedCleaningMethod CleaningMethod { get; set; }

    public int NetTimerValue { get; set; }

    protected override void Init(string regKeyPath)
    {
      base.Init(regKeyPath);
      this.dataService = (IECUDataService)this.GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
      this.monitorManager = (IMonitorManager)this.GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
      this.monitorManager.DataChanged += this.OnMonitorDataChanged;
    }

    protected override void UnLoad()
    {
      try
      {
        this.StopMonitors();
        if (this.monitorManager != null)
        {
          this.monitorManager.DataChanged -= this.OnMonitorDataChanged;
        }

        this.uiThread?.Dispose();
      }
      catch (Exception ex)
      {
        this.HandleException(ex);
      }

      base.UnLoad();
    }

    /// <summary>
    /// Reads the configuration from the controller; the events are raised on the thread that
    /// calls this (the page's).
    /// </summary>
    public void InitModel()
    {
      this.uiThread = new System.Windows.Forms.Control();
      this.uiThread.CreateControl();
      this.monitorParameters.Clear();
      this.monitorParameters.AddRange(new[] { TestConstants.EngineSpeed, TestConstants.CleaningMethod, TestConstants.EngineState, TestConstants.MinimumTestTime, TestConstants.TargetAftertreatmentSCRIntakeTemperature });
      this.aft1Parameters.Clear();
      this.aft1Parameters.AddRange(new[] { TestConstants.AftertreatmentSCRIntakeTemperature, TestConstants.ModerateLoadingLevel, TestConstants.ElapsedTestTime });
      this.aft2Parameters.Clear();
      this.aft2Parameters.AddRange(this.aft1Parameters);
      this.IsTestSupported(this.dataService);
      this.CleaningMethod = (SupportedCleaningMethod)this.ReadValue(TestConstants.CleaningMethod);
      this.ResetCleaningTime(this.CleaningMethod);
      this.TargetAftertreatmentSCRIntakeTemperature = this.ReadValue(TestConstants.TargetAftertreatmentSCRIntakeTemperature);
      this.ResetStartRemainingTime();
      this.CurrentTestState = TestState.Initialize;
    }

    /// <summary>
    /// The test is supported when the controller enables cleaning on one aftertreatment or both
    /// (its enable token gives the SupportedAft value).
    /// </summary>
    public bool IsTestSupported(IDataService dataService)
    {
      try
      {
        this.SupportedAft = (SupportedAft)Convert.ToInt32(dataService.ReadParameter(Convert.ToInt32(TestTokens.TestEnable)).RawValue, CultureInfo.InvariantCulture);
      }
      catch (Exception ex)
      {
        this.HandleException(ex);
        this.SupportedAft = SupportedAft.none;
      }

      return this.SupportedAft == SupportedAft.Aft1 || this.SupportedAft == SupportedAft.Aft2 || this.SupportedAft == SupportedAft.both;
    }

    public bool IsTestSupportedBothAFT()
    {
      return this.SupportedAft == SupportedAft.both;
    }

    /// <summary>
    /// Precondition: the chosen aftertreatment is one the controller supports, no test runs, and
    /// the controller's test status names no reason that prohibits the test. Precondition when
    /// met; otherwise InvalidAppState (a choice or state the test cannot take) or Stopped (the
    /// controller's status, reported through TestStatusUpdated, prohibits it).
    /// </summary>
    public TestState CheckPrecondition(int selectedIndex)
    {
      bool supported = selectedIndex == TestConstants.Aftertreatment1 ? this.SupportedAft != SupportedAft.Aft2 && this.SupportedAft != SupportedAft.none
        : selectedIndex == TestConstants.Aftertreatment2 ? this.SupportedAft == SupportedAft.Aft2 || this.SupportedAft == SupportedAft.both
        : selectedIndex == TestConstants.Both && this.IsTestSupportedBothAFT();
      if (!supported || this.CurrentTestState == TestState.Running)
      {
        this.TestStatus = TestStatus.Unknown;
        return TestState.InvalidAppState;
      }

      this.CurrentTestState = TestState.Precondition;
      switch (this.CheckTestStatus())
      {
        case TestStatus.INACTIVE:
        case TestStatus.TEST_PASS:
        case TestStatus.TEST_FAIL:
          return TestState.Precondition;
        default:
          this.CurrentTestState = TestState.Stopped;
          this.RaiseStatus(this.TestStatus);
          return TestState.Stopped;
      }
    }

    /// <summary>
    /// Starts the cleaning of the chosen aftertreatment (both: the first, then the second once
    /// the first has stopped) and the monitors of its parameters.
    /// </summary>
    public TestState StartTest(int selectedIndex)
    {
      lock (this.stateLock)
      {
        this.runningIndex = selectedIndex;
        this.IsAFT1Stopped = selectedIndex == TestConstants.Aftertreatment2;
        this.NetTimerValue = 0;
        this.TemparatureRange1Count = 0;
        if (!this.RunOperation(OperationInputArgument.Start, this.IsAFT1Stopped ? 2 : 1))
        {
          this.CurrentTestState = TestState.OperationFailed;
          return this.CurrentTestState;
        }

        this.CurrentTestState = TestState.Running;
        this.TestStatus = TestStatus.ACTIVE;
        this.StartMonitors();
        Logger.Log(MessageType.Info, "AFT SCR system cleaning test started on aftertreatment " + (this.IsAFT1Stopped ? 2 : 1));
        return this.CurrentTestState;
      }
    }

    /// <summary>
    /// Stops the running test. Stopping the first aftertreatment of a test of both starts the
    /// second; any other stop ends the test (TestStopped, ECMTestCompleted).
    /// </summary>
    public TestState StopTest(int selectedIndex)
    {
      lock (this.stateLock)
      {
        if (this.CurrentTestState != TestState.Running)
        {
          return this.CurrentTestState;
        }

        int leg = this.IsAFT1Stopped ? 2 : 1;
        if (selectedIndex == TestConstants.Aftertreatment1 && this.runningIndex == TestConstants.Both && !this.IsAFT1Stopped)
        {
          if (this.RunOperation(OperationInputArgument.Stop, 1) && this.RunOperation(OperationInputArgument.Start, 2))
          {
            this.IsAFT1Stopped = true;
            this.ResetStartRemainingTime();
            return this.CurrentTestState;
          }
        }
        else if (!this.RunOperation(OperationInputArgument.Stop, leg))
        {
          this.RaiseError(TestError.StopOperationFailed);
        }

        this.StopMonitors();
        this.CurrentTestState = TestState.Stopped;
        this.TestStatus = this.CheckTestStatus();
        Logger.Log(MessageType.Info, "AFT SCR system cleaning test stopped on aftertreatment " + leg);
      }

      this.Raise(() =>
      {
        this.TestStopped?.Invoke(this, EventArgs.Empty);
        this.eventPublisher.Publish(new ErrorOccurredEventArgs(TestError.None), EventIDs.ECMTestCompleted);
      });
      return TestState.Stopped;
    }

    public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
    {
      int id = Convert.ToInt32(parameterId, CultureInfo.InvariantCulture);
      string name = this.ECMServices.MetadataServices.GetParameterDisplayNameInEnglish(id, 0);
      string unit = string.Empty;
      try
      {
        IParameter parameter = this.dataService.ReadParameter(id);
        unit = this.ECMServices.MetadataServices.GetUnitShortNameInEnglish(parameter.UnitId);
        if (string.IsNullOrEmpty(name))
        {
          name = parameter.Name;
        }
      }
      catch (Exception ex)
      {
        this.HandleException(ex);
      }

      return new ParameterDisplayInfo(string.IsNullOrEmpty(name) ? parameterId : name, unit);
    }

    /// <summary>
    /// The controller's value of a parameter as it is displayed (its unit and enumeration applied).
    /// </summary>
    public string GetDisplayValue(string tokenId)
    {
      IParameter parameter = this.dataService.ReadParameter(Convert.ToInt32(tokenId, CultureInfo.InvariantCulture));
      if (parameter.LastReadStatus != ECMServicesErrorCodes.NoError)
      {
        throw new ECMServicesException(parameter.LastReadStatus);
      }

      return parameter.DisplayValue;
    }

    /// <summary>
    /// Reads the controller's test status; a status that cannot be read is Unknown and reported
    /// through ErrorOccurred.
    /// </summary>
    public TestStatus CheckTestStatus()
    {
      try
      {
        this.TestStatus = (TestStatus)this.ReadValue(TestTokens.TestStatus);
      }
      catch (Exception ex)
      {
        this.HandleException(ex);
        this.TestStatus = TestStatus.Unknown;
        this.RaiseError(TestError.FailedToReadTestStatusEnum);
      }

      return this.TestStatus;
    }

    public bool IsSimulatorConnection()
    {
      IConnection connection = this.ECMServices.Connections.Get(this.ConnectionId);
      return connection != null && connection.ConnectionType == ConnectionType.Simulator;
    }

    public void ResetStartRemainingTime()
    {
      this.StartRemainingTime = this.MinimumTestTime;
    }

    public void ResetSCRTempRange1()
    {
      this.SCRTempRange1 = 0;
    }

    /// <summary>
    /// The minimum test time of a cleaning method: the desorb timer (medium), the decoke timer
    /// (high) or the controller's minimum test time (low); read once for each method.
    /// </summary>
    public void ResetCleaningTime(SupportedCleaningMethod cleaningMethod)
    {
      if (cleaningMethod == this.cleaningTimeMethod)
      {
        return;
      }

      try
      {
        this.MinimumTestTime = this.ReadValue(cleaningMethod == SupportedCleaningMethod.Medium ? TestConstants.DesorbTimer
          : cleaningMethod == SupportedCleaningMethod.High ? TestConstants.DecokeTimer : TestConstants.MinimumTestTime);
        this.cleaningTimeMethod = cleaningMethod;
      }
      catch (Exception ex)
      {
        this.HandleException(ex);
        this.RaiseError(TestError.FailedToReadParameterData);
      }
    }

    /// <summary>
    /// Runs the cleaning operation (TestConstants.OperationID) with its test state (start or stop)
    /// and the aftertreatment (leg 1 or 2); a refused operation is reported through
    /// ErrorOccurredInOperation.
    /// </summary>
    private bool RunOperation(OperationInputArgument argument, int leg)
    {
      IParameterValueGroup inputArgs = new Torlalor.INSITE.Kernel.DataServices.ParameterValueGroup();
      inputArgs.Add(TestTokens.TestStateToken, (int)argument);
      inputArgs.Add(TestTokens.LegNumber, leg);
      try
      {
        IGroup outParams;
        return this.dataService.ExecuteOperation(TestConstants.OperationID, inputArgs, out outParams) == TestConstants.OperationSuccess;
      }
      catch (Exception ex)
      {
        this.HandleException(ex);
        if (argument == OperationInputArgument.Start)
        {
          this.Raise(() => this.ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.StartOperationFailed)));
        }

        return false;
      }
    }

    private int ReadValue(string parameterId)
    {
      IParameter parameter = this.dataService.ReadParameter(Convert.ToInt32(parameterId, CultureInfo.InvariantCulture));
      if (parameter.LastReadStatus != ECMServicesErrorCodes.NoError)
      {
        throw new ECMServicesException(parameter.LastReadStatus);
      }

      return Convert.ToInt32(parameter.RawValue, CultureInfo.InvariantCulture);
    }

    private void StartMonitors()
    {
      List<string> parameters = new List<string>(this.monitorParameters);
      parameters.AddRange(this.aft1Parameters);
      parameters.Add(TestTokens.TestStatus);
      lock (this.runningMonitors)
      {
        foreach (string parameter in parameters)
        {
          IMonitor monitor = this.monitorManager.GetMonitor(parameter);
          if (!this.runningMonitors.Contains(monitor))
          {
            monitor.Start(TestConstants.MonitorPollingRate, MonitorUpdateRate);
            this.runningMonitors.Add(monitor);
          }
        }
      }
    }

    private void StopMonitors()
    {
      lock (this.runningMonitors)
      {
        foreach (IMonitor monitor in this.runningMonitors)
        {
          monitor.Stop();
        }

        this.runningMonitors.Clear();
      }
    }

    /// <summary>
    /// The monitors' update rate (ms); TestConstants' update rate of 0 leaves the rate to the model.
    /// </summary>
    private const int MonitorUpdateRate = 1000;

    /// <summary>
    /// A monitored value: the test status goes to the status, every value to MonitorUpdated
    /// (with the aftertreatment it belongs to) and the publisher's ECMMonitorUpdated.
    /// </summary>
    private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
    {
      if (this.CurrentTestState != TestState.Running)
      {
        return;
      }

      if (e.Value == null)
      {
        this.StopMonitors();
        this.Raise(() =>
        {
          this.ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(RunOperationEventError.ReadOperationFailed));
          this.eventPublisher.Publish(new RunOperationEventArgs(RunOperationEventError.ReadOperationFailed), EventIDs.ECMRunOperationEvent);
        });
        return;
      }

      string value = Convert.ToString(e.Value, CultureInfo.InvariantCulture);
      if (e.ParameterToken == TestTokens.TestStatus)
      {
        this.TestStatus = (TestStatus)(int)Convert.ToDouble(value, CultureInfo.InvariantCulture);
      }
      else if (e.ParameterToken == TestConstants.TargetAftertreatmentSCRIntakeTemperature)
      {
        this.TargetAftertreatmentSCRIntakeTemperature = (int)Convert.ToDouble(value, CultureInfo.InvariantCulture);
      }

      MonitorUpdatedEventArgs args = new MonitorUpdatedEventArgs(e.ParameterToken, value, this.IsAFT1Stopped);
      this.Raise(() =>
      {
        this.MonitorUpdated?.Invoke(this, args);
        this.eventPublisher.Publish(args, EventIDs.ECMMonitorUpdated);
      });
    }

    private void RaiseStatus(TestStatus status)
    {
      TestStatusUpdatedEventArgs args = new TestStatusUpdatedEventArgs(status, this.IsAFT1Stopped);
      this.Raise(() =>
      {
        this.TestStatusUpdated?.Invoke(this, args);
        this.eventPublisher.Publish(args, EventIDs.ECMTestStatusUpdated);
      });
    }

    private void RaiseError(TestError error)
    {
      Logger.Log(MessageType.Error, "AFT SCR system cleaning test: " + error);
      this.Raise(() => this.ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error)));
    }

    /// <summary>
    /// Raises an event on the page's thread (the one InitModel ran on), or at once without one.
    /// </summary>
    private void Raise(Action raise)
    {
      System.Windows.Forms.Control control = this.uiThread;
      if (control == null || !control.InvokeRequired)
      {
        raise();
      }
      else if (!control.IsDisposed)
      {
        control.BeginInvoke(raise);
      }
    }
  }
}
