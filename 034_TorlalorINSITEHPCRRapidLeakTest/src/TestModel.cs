using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.HPCRRapidLeakTest;

/// <summary>
/// The test's logic on the ECM: reads the test status, runs the test operation to start or stop
/// the test, and while it runs follows the monitors, the status and the raw data the test logs
/// through the kernel's monitors (whose thread raises the events of those reads).
/// </summary>
[Guid("27D82E40-39B4-42D6-B334-BBE20D08A447")]
[ComVisible(true)]
[ProgId("Torlalor.HPCRRapidLeakTestModel.1")]
[ClassInterface(ClassInterfaceType.None)]
public class TestModel : ECMTestHelper, ITestModel
{
	/// <summary>
	/// The statuses from which the test may start: not running, or the result of an earlier run.
	/// The others are conditions that keep it from running, or a test under way.
	/// </summary>
	private static readonly TestStatus[] StartableStatuses =
	{
		TestStatus.Not_Running,
		TestStatus.Test_Pass,
		TestStatus.Test_Fail,
		TestStatus.Not_Converged,
		TestStatus.Active_Engine_Speed_High,
		TestStatus.Target_Pressure_Not_Reached
	};

	/// <summary>
	/// The statuses of a test under way; any other ends it.
	/// </summary>
	private static readonly TestStatus[] ActiveStatuses = { TestStatus.Running, TestStatus.Active_Engage_Starter };

	/// <summary>
	/// The raw data the test logs while it runs.
	/// </summary>
	private static readonly int[] RawLogTokens = { TestTokens.HPCR_Fuel_Pump_Performance_Raw_Data1, TestTokens.HPCR_Fuel_Pump_Performance_Raw_Data2 };

	private readonly object stateLock = new object();

	private readonly List<string> monitorParameters = new List<string> { TestTokens.Monitor1, TestTokens.Monitor2, TestTokens.Monitor3 };

	private readonly List<IMonitor> runningMonitors = new List<IMonitor>();

	private readonly Dictionary<int, List<string>> rawLogs = new Dictionary<int, List<string>>();

	private IECUDataService dataService;

	private IMonitorManager monitorManager;

	/// <summary>
	/// The stop operation is under way: the monitors' values are no longer taken.
	/// </summary>
	private bool stopping;

	public TestModel()
	{
		CurrentTestState = TestState.Initialize;
		TestStatus = TestStatus.Unknown;
	}

	public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

	public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

	public event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

	public event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

	public event EventHandler TestStopped;

	/// <summary>
	/// The rows of the monitor grid.
	/// </summary>
	public List<string> SupportedMonitorParametersList
	{
		get
		{
			return monitorParameters;
		}
	}

	public TestStatus TestStatus { get; set; }

	public TestState CurrentTestState { get; set; }

	private bool IsRunning
	{
		get
		{
			return CurrentTestState == TestState.Running;
		}
	}

	protected override void Init(string regKeyPath)
	{
		try
		{
			base.Init(regKeyPath);
			dataService = (IECUDataService)GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
			monitorManager = (IMonitorManager)GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
			monitorManager.DataChanged += OnMonitorDataChanged;
		}
		catch (Exception ex)
		{
			HandleException(ex);
		}
	}

	protected override void UnLoad()
	{
		try
		{
			StopMonitors();
			if (monitorManager != null)
			{
				monitorManager.DataChanged -= OnMonitorDataChanged;
			}
		}
		catch (Exception ex)
		{
			HandleException(ex);
		}

		base.UnLoad();
	}

	/// <summary>
	/// Reads the status the ECM reports and reports it: Precondition when the test may start,
	/// InvalidAppState when the ECM reports a condition that keeps it from running (or a test
	/// under way), OperationFailed when the status cannot be read (reported).
	/// </summary>
	public TestState CheckPrecondition()
	{
		TestStatus = ReadTestStatus();
		if (TestStatus == TestStatus.Unknown)
		{
			CurrentTestState = TestState.OperationFailed;
			return CurrentTestState;
		}

		OnTestStatusUpdated();
		CurrentTestState = Array.IndexOf(StartableStatuses, TestStatus) >= 0 ? TestState.Precondition : TestState.InvalidAppState;
		return CurrentTestState;
	}

	/// <summary>
	/// Runs the operation with the start argument; once the ECM accepts it, a new raw log is kept
	/// and the monitors, the raw data and the status are followed.
	/// </summary>
	public TestState StartTest()
	{
		int result = RunOperation(OperationInputArgument.Start);
		switch (result)
		{
			case TestConstants.OperationSuccess:
				break;
			case TestConstants.InvalidApplicationState:
				CurrentTestState = TestState.InvalidAppState;
				return CurrentTestState;
			case TestConstants.InvalidArgs:
				CurrentTestState = TestState.InvalidArgs;
				return CurrentTestState;
			default:
				CurrentTestState = TestState.OperationFailed;
				OnErrorOccurredInOperation(RunOperationEventError.StartOperationFailed);
				return CurrentTestState;
		}

		lock (stateLock)
		{
			rawLogs.Clear();
			foreach (int token in RawLogTokens)
			{
				rawLogs.Add(token, new List<string>());
			}

			CurrentTestState = TestState.Running;
		}

		foreach (string token in monitorParameters)
		{
			StartMonitor(token);
		}

		foreach (int token in RawLogTokens)
		{
			StartMonitor(token.ToString(CultureInfo.InvariantCulture));
		}

		StartMonitor(TestTokens.TestStatus);
		return CurrentTestState;
	}

	/// <summary>
	/// Runs the operation with the stop argument. A stop the ECM does not take is reported and
	/// leaves the test running; a stop it takes ends the monitors and reports the status the ECM
	/// then gives.
	/// </summary>
	public TestState StopTest()
	{
		lock (stateLock)
		{
			if (!IsRunning)
			{
				return CurrentTestState;
			}

			stopping = true;
		}

		bool stopped = RunOperation(OperationInputArgument.Stop) == TestConstants.OperationSuccess;
		lock (stateLock)
		{
			stopping = false;
			if (stopped)
			{
				CurrentTestState = TestState.Stopped;
			}
		}

		if (!stopped)
		{
			OnErrorOccurred(TestError.StopOperationFailed);
			return CurrentTestState;
		}

		StopMonitors();
		TestStatus = ReadTestStatus();
		OnTestStatusUpdated();
		OnTestStopped();
		return CurrentTestState;
	}

	/// <summary>
	/// The status the ECM reports now (Unknown, and reported, when it cannot be read).
	/// </summary>
	public TestStatus CheckTestStatus()
	{
		TestStatus = ReadTestStatus();
		return TestStatus;
	}

	public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
	{
		IMetadataServices metadata = ECMServices.MetadataServices;
		return new ParameterDisplayInfo(metadata.GetParameterDisplayNameInEnglish(ToId(parameterId), EcuType), GetParameterDisplayUnit(parameterId));
	}

	/// <summary>
	/// The values the raw data took while the test last ran, one a monitor reading, as the ECM
	/// gave them; none for a token the test does not log.
	/// </summary>
	public List<string> GetRawLogData(int logParameterToken)
	{
		lock (stateLock)
		{
			List<string> log;
			return rawLogs.TryGetValue(logParameterToken, out log) ? new List<string>(log) : new List<string>();
		}
	}

	/// <summary>
	/// The token's value as the ECM gives it, for display; "-" when it cannot be read (the
	/// failure is reported).
	/// </summary>
	public string GetDisplayValue(string tokenId)
	{
		string value;
		if (TryReadDisplayValue(tokenId, out value))
		{
			return value;
		}

		OnErrorOccurred(TestError.FailedToReadParameterData);
		return "-";
	}

	/// <summary>
	/// The short name of the parameter's unit; empty when the metadata gives it none.
	/// </summary>
	public string GetParameterDisplayUnit(string parameterId)
	{
		IMetadataServices metadata = ECMServices.MetadataServices;
		IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(EcuType, ToId(parameterId));
		return definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId);
	}

	public bool IsSimulatorConnection()
	{
		IConnection connection = ECMServices.Connections.Get(ConnectionId);
		return connection != null && connection.ConnectionType == ConnectionType.Simulator;
	}

	private int EcuType
	{
		get
		{
			return ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
		}
	}

	private static int ToId(string token)
	{
		return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
	}

	private static TestStatus ToTestStatus(object rawValue)
	{
		int number;
		if (!int.TryParse(Convert.ToString(rawValue, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
		{
			return TestStatus.Unknown;
		}

		TestStatus status = (TestStatus)number;
		return Enum.IsDefined(typeof(TestStatus), status) ? status : TestStatus.Unknown;
	}

	private bool TryReadDisplayValue(string tokenId, out string value)
	{
		value = null;
		try
		{
			IParameter parameter = dataService.ReadParameter(ToId(tokenId));
			if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
			{
				value = parameter.DisplayValue;
				return true;
			}
		}
		catch (Exception ex)
		{
			HandleException(ex);
		}

		return false;
	}

	/// <summary>
	/// The test status the ECM reports; Unknown when it cannot be read (the failure is reported).
	/// </summary>
	private TestStatus ReadTestStatus()
	{
		try
		{
			IParameter status = dataService.ReadParameter(ToId(TestTokens.TestStatus));
			if (status.LastReadStatus == ECMServicesErrorCodes.NoError)
			{
				return ToTestStatus(status.RawValue);
			}
		}
		catch (Exception ex)
		{
			HandleException(ex);
		}

		OnErrorOccurred(TestError.FailedToReadTestStatusEnum);
		return TestStatus.Unknown;
	}

	/// <summary>
	/// Runs the test's operation with its test state argument; gives the ECM's result code, or -1
	/// when the operation did not reach it.
	/// </summary>
	private int RunOperation(OperationInputArgument argument)
	{
		try
		{
			IParameterValueGroup inputArgs = new ParameterValueGroup();
			inputArgs.Add(TestTokens.TestStateToken, (int)argument);
			IGroup outParams;
			return dataService.ExecuteOperation(TestConstants.OperationID, inputArgs, out outParams);
		}
		catch (Exception ex)
		{
			HandleException(ex);
			return -1;
		}
	}

	private void StartMonitor(string token)
	{
		IMonitor monitor = monitorManager.GetMonitor(token);
		lock (stateLock)
		{
			runningMonitors.Add(monitor);
		}

		monitor.Start(TestConstants.MonitorPollingRate, TestConstants.MonitorUpdateRate);
	}

	private void StopMonitors()
	{
		IMonitor[] monitors;
		lock (stateLock)
		{
			monitors = runningMonitors.ToArray();
			runningMonitors.Clear();
		}

		foreach (IMonitor monitor in monitors)
		{
			monitor.Stop();
		}
	}

	/// <summary>
	/// While the test runs: a raw data value goes to its log; a status other than one under way
	/// ends the test (the ECM completed or aborted it); a monitor's value is shown. A value that
	/// cannot be read leaves the test running and is reported. Values that come after the test
	/// ended are dropped.
	/// </summary>
	private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
	{
		int token = ToId(e.ParameterToken);
		if (Array.IndexOf(RawLogTokens, token) >= 0)
		{
			lock (stateLock)
			{
				if (IsRunning && !stopping && e.Value != null)
				{
					rawLogs[token].Add(Convert.ToString(e.Value, CultureInfo.InvariantCulture));
				}
			}

			return;
		}

		if (e.ParameterToken == TestTokens.TestStatus)
		{
			TestStatus status = ToTestStatus(e.Value);
			bool ended;
			lock (stateLock)
			{
				if (!IsRunning || stopping)
				{
					return;
				}

				if (status == TestStatus.Unknown)
				{
					ended = false;
				}
				else
				{
					TestStatus = status;
					ended = Array.IndexOf(ActiveStatuses, status) < 0;
					if (ended)
					{
						CurrentTestState = TestState.Stopped;
					}
				}
			}

			if (status == TestStatus.Unknown)
			{
				OnErrorOccurredInOperation(RunOperationEventError.ReadOperationFailed);
				return;
			}

			OnTestStatusUpdated();
			if (ended)
			{
				StopMonitors();
				OnTestStopped();
			}

			return;
		}

		string value;
		bool read = TryReadDisplayValue(e.ParameterToken, out value);
		lock (stateLock)
		{
			if (!IsRunning || stopping)
			{
				return;
			}
		}

		if (read)
		{
			MonitorUpdated?.Invoke(this, new MonitorUpdatedEventArgs(e.ParameterToken, value));
		}
		else
		{
			OnErrorOccurredInOperation(RunOperationEventError.ReadOperationFailed);
		}
	}

	private void OnTestStatusUpdated()
	{
		TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(TestStatus));
	}

	private void OnTestStopped()
	{
		TestStopped?.Invoke(this, EventArgs.Empty);
	}

	private void OnErrorOccurred(TestError error)
	{
		ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
	}

	private void OnErrorOccurredInOperation(RunOperationEventError error)
	{
		ErrorOccurredInOperation?.Invoke(this, new RunOperationEventArgs(error));
	}
}
