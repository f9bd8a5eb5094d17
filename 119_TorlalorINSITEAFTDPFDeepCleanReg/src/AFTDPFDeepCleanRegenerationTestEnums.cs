/*
 * Enumerations for the deep-clean regeneration test: error codes, test states, reported status
 * values, support results, operation errors and start/stop arguments, plus internal keys for
 * display strings.
 */
namespace Torlalor.INSITE.AFTDPFDeepCleanRegenerationTest
{
	public enum AFTDPFDeepCleanRegenerationTestError
	{
		None = 0,
		StopOperationFailed = 15047
	}

	public enum AFTDPFDeepCleanRegenerationTestState
	{
		Initialize,
		Precondition,
		Running,
		Stopped,
		OperationFailed
	}

	public enum AFTDPFDeepCleanRegenerationTestStatus
	{
		Inactive,
		Active,
		TISComplete,
		ECMFaults,
		EngineOperModeNotPermitted,
		ClutchOrServiceBreak,
		ParkingBrake,
		Throttle,
		TransmissionInGear,
		PTO,
		OEMSensor,
		VehicleSpeed,
		RetarderRequest,
		AirHandling,
		Governor,
		EngineProtection,
		EngineWarmup,
		/// <summary>
		/// Earlier members count from 0, so EngineWarmup is 16; the explicit 17 places
		/// InvalidApplicationState right after it.
		/// </summary>
		Unknown = 255,
		InvalidApplicationState = 17
	}

	internal enum AFTDPFDeepCleanRegenerationTestString
	{
		/// <summary>
		/// Starting at 1 makes Subtitle 2, Instructions 3 and so on; this order differs from the
		/// status enum.
		/// </summary>
		Title = 1,
		Subtitle,
		Instructions,
		ShowButton,
		StatusHeader,
		InstructionsHeader,
		Warning,
		Active,
		Inactive,
		ECMFaults,
		ClutchOrServiceBrake,
		ParkingBrake,
		Throttle,
		TransmissionInGear,
		OEMSensor,
		VehicleSpeed,
		AirHandling,
		EngineOperModeNotSupported,
		EngineProtection,
		PTO,
		EngineWarmup,
		RetarderRequest,
		Governor,
		PopUpTitle,
		TISComplete,
		Caution,
		InvalidApplicationState,
		FailedToRead
	}

	public enum AFTDPFDeepCleanRegenerationTestSupport
	{
		NotSupported,
		Supported
	}

	public enum RunOperationEventError
	{
		StartOperationFailed = 27,
		ReadOperationFailed
	}

	internal enum OperationInputArgument
	{
		Start,
		Stop
	}
}
