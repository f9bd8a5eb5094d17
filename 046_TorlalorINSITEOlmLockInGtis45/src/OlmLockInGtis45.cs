using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.OlmLockInGtis45;

public static class OlmLockInGtis45Tokens
{
	/// <summary>
	/// Token values are passed as strings, while OlmLockInStartStop and runLambdaOpenLoopModeOpId
	/// are ints; keep each in the type its callers expect.
	/// </summary>
	public const string EngineOperatingMode = "16806499";

	public const string EngineSpeed = "16782467";

	public const string OlmLockInOperationEnable = "16804887";

	public const int runLambdaOpenLoopModeOpId = 64;

	public const int OlmLockInStartStop = 16788037;
}
public static class OlmLockInGtis45Constants
{
	/// <summary>
	/// Intervals are in milliseconds, so an UpdateRate of 1000 is one update per second.
	/// </summary>
	public const int PollingRate = 0;

	public const int UpdateRate = 1000;

	/// <summary>
	/// Value written to enable the lock-in operation.
	/// </summary>
	public const int OlmLockInEnabled = 1;

	public const int OperatingModeGapWidth = 6;

	public const int StatusBoxGap = 8;
}
public class ErrorOccurredEventArgs : EventArgs
{
	private OlmLockInGtis45LogicError _errorCode;

	public OlmLockInGtis45LogicError ErrorCode
	{
		get
		{
			return _errorCode;
		}
		set
		{
			_errorCode = value;
		}
	}

	public ErrorOccurredEventArgs(OlmLockInGtis45LogicError errorCode)
	{
		ErrorCode = errorCode;
	}
}
public class OperatingModeUpdatedEventArgs : EventArgs
{
	private OlmLockInGtis45OperatingMode _operatingMode;

	public OlmLockInGtis45OperatingMode OperatingMode
	{
		get
		{
			return _operatingMode;
		}
		set
		{
			_operatingMode = value;
		}
	}

	public OperatingModeUpdatedEventArgs(OlmLockInGtis45OperatingMode operatingMode)
	{
		OperatingMode = operatingMode;
	}
}
/// <summary>
/// Registered for COM under this ProgId and Guid; changing either breaks existing COM clients that
/// create the class by them.
/// </summary>
[ProgId("Torlalor.INSITE.OlmLockInGtis45Logic.1")]
[ComVisible(true)]
[Guid("F0EDD820-EF22-4cee-A368-B177F8B2DBB3")]
[ClassInterface(ClassInterfaceType.None)]
public class OlmLockInGtis45Logic : ECMTestHelper, IOlmLockInGtis45Logic
{
	protected object _lockObject;

	protected IMonitorManager _monitorManager;

	protected EventHandler<OperatingModeUpdatedEventArgs> _operatingModeUpdated;

	protected EventHandler<ErrorOccurredEventArgs> _errorOccurred;

	protected EventHandler _testStopped;

	/// <summary>
	/// Subscribe and unsubscribe combine into the backing delegate without taking _lockObject, so
	/// changes from several threads can lose handlers.
	/// </summary>
	public event EventHandler<OperatingModeUpdatedEventArgs> OperatingModeUpdated
	{
		add
		{
			_operatingModeUpdated = (EventHandler<OperatingModeUpdatedEventArgs>)Delegate.Combine(_operatingModeUpdated, value);
		}
		remove
		{
			_operatingModeUpdated = (EventHandler<OperatingModeUpdatedEventArgs>)Delegate.Remove(_operatingModeUpdated, value);
		}
	}

	public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred
	{
		add
		{
			_errorOccurred = (EventHandler<ErrorOccurredEventArgs>)Delegate.Combine(_errorOccurred, value);
		}
		remove
		{
			_errorOccurred = (EventHandler<ErrorOccurredEventArgs>)Delegate.Remove(_errorOccurred, value);
		}
	}

	public event EventHandler TestStopped
	{
		add
		{
			_testStopped = (EventHandler)Delegate.Combine(_testStopped, value);
		}
		remove
		{
			_testStopped = (EventHandler)Delegate.Remove(_testStopped, value);
		}
	}

	private IECUDataService _dataService;

	private IMonitor _operatingModeMonitor;

	/// <summary>
	/// A window of the thread that loaded the logic (the page's): the operating mode is handed to
	/// that thread through it.
	/// </summary>
	private Control _invoker;

	private bool _running;

	public OlmLockInGtis45Logic()
	{
		_lockObject = new object();
	}

	/// <summary>
	/// Takes the kernel's data service and monitor manager and follows the engine operating mode
	/// while the page is open.
	/// </summary>
	protected override void Init(string regKeyPath)
	{
		try
		{
			base.Init(regKeyPath);
			_invoker = new Control();
			_invoker.CreateControl();
			_dataService = (IECUDataService)GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
			_monitorManager = (IMonitorManager)GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
			_monitorManager.DataChanged += OnMonitorDataChanged;
			_operatingModeMonitor = _monitorManager.GetMonitor(OlmLockInGtis45Tokens.EngineOperatingMode);
			_operatingModeMonitor.Start(OlmLockInGtis45Constants.PollingRate, OlmLockInGtis45Constants.UpdateRate);
		}
		catch (Exception ex)
		{
			HandleException(ex);
		}
	}

	/// <summary>
	/// A lock-in still running is stopped before the page goes.
	/// </summary>
	protected override void UnLoad()
	{
		if (_running)
		{
			StopTest();
		}
		if (_operatingModeMonitor != null)
		{
			_operatingModeMonitor.Stop();
		}
		if (_monitorManager != null)
		{
			_monitorManager.DataChanged -= OnMonitorDataChanged;
		}
		if (_invoker != null)
		{
			_invoker.Dispose();
		}
		base.UnLoad();
	}

	/// <summary>
	/// True when the ECM's metadata has the lock-in's enable and the engine operating mode.
	/// </summary>
	public bool IsTestSupported()
	{
		// Fault: this reported support for every controller; the ECM's metadata is asked now.
		try
		{
			int ecuType = ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
			IParameterDefinitions definitions = ECMServices.MetadataServices.ParameterDefinitions;
			return definitions.IsParameterSupported(ecuType, ToId(OlmLockInGtis45Tokens.OlmLockInOperationEnable)) && definitions.IsParameterSupported(ecuType, ToId(OlmLockInGtis45Tokens.EngineOperatingMode));
		}
		catch (Exception ex)
		{
			HandleException(ex);
			return false;
		}
	}

	/// <summary>
	/// Runs runLambdaOpenLoopMode with the enable set: the engine is locked in open loop mode. An
	/// ECM without the lock-in, or one that refuses it, is reported.
	/// </summary>
	public void StartTest()
	{
		if (!IsTestSupported())
		{
			OnErrorOccurred(OlmLockInGtis45LogicError.TestNotSupported);
			return;
		}
		if (!RunOperation(OlmLockInGtis45Constants.OlmLockInEnabled))
		{
			OnErrorOccurred(OlmLockInGtis45LogicError.StartTestFailed);
			return;
		}
		lock (_lockObject)
		{
			_running = true;
		}
	}

	/// <summary>
	/// Runs runLambdaOpenLoopMode with the enable cleared; a stop the ECM refuses is reported and
	/// leaves the lock-in running.
	/// </summary>
	public void StopTest()
	{
		if (!RunOperation(0))
		{
			OnErrorOccurred(OlmLockInGtis45LogicError.StopTestFailed);
			return;
		}
		lock (_lockObject)
		{
			_running = false;
		}
		_testStopped?.Invoke(this, EventArgs.Empty);
	}

	private static int ToId(string token)
	{
		return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Runs the lock-in operation with the enable's value; true when the ECM accepted it.
	/// </summary>
	private bool RunOperation(int enable)
	{
		try
		{
			IParameterValueGroup inputArgs = new ParameterValueGroup();
			inputArgs.Add(ToId(OlmLockInGtis45Tokens.OlmLockInOperationEnable), enable);
			IGroup outParams;
			return _dataService.ExecuteOperation(OlmLockInGtis45Tokens.runLambdaOpenLoopModeOpId, inputArgs, out outParams) == 0;
		}
		catch (Exception ex)
		{
			HandleException(ex);
			return false;
		}
	}

	/// <summary>
	/// The operating mode the ECM reports, handed to the page's thread.
	/// </summary>
	private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
	{
		if (e.ParameterToken != OlmLockInGtis45Tokens.EngineOperatingMode)
		{
			return;
		}
		var mode = (OlmLockInGtis45OperatingMode)Convert.ToInt32(Convert.ToDouble(Convert.ToString(e.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
		Control target = _invoker;
		if (target != null && target.IsHandleCreated && !target.IsDisposed)
		{
			target.BeginInvoke((MethodInvoker)delegate { _operatingModeUpdated?.Invoke(this, new OperatingModeUpdatedEventArgs(mode)); });
		}
	}

	private void OnErrorOccurred(OlmLockInGtis45LogicError error)
	{
		_errorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
	}
}
