using System;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;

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

	public OlmLockInGtis45Logic()
	{
	}

	protected override void Init(string regKeyPath)
	{
	}

	protected override void UnLoad()
	{
	}

	/// <summary>
	/// Reports support for every controller, whatever it is.
	/// </summary>
	public bool IsTestSupported()
	{
		return true;
	}

	public void StartTest()
	{
	}

	public void StopTest()
	{
	}
}
