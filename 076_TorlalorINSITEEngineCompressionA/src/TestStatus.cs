/*
 * Lists the test statuses; those without a value count up from Inactive 0 to CoolantTemperatureLow
 * 27.
 */
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Errors.ExceptionHandling;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures.Engine;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMTESTAPILib;

namespace Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest
{
	public enum TestStatus
	{
		Inactive,
		Active,
		Initialize,
		/// <summary>
		/// KeyCycleRequired is 3 here but 21 in MessageIDs, so a cast between the two enums changes
		/// the member.
		/// </summary>
		KeyCycleRequired,
		ActiveFault,
		AmbientTempToolow,
		TestTimedOut,
		CrankSpeedTooHigh,
		CrankSpeedTooLow,
		EnginePositionSensor,
		ClutchOrServiceBrakDepressed,
		StarterMotorProhibited,
		BeginCranking,
		BatteryVoltageLow,
		StarterCooldownPeriodActive,
		EngineProtectionActive,
		StopCranking,
		PTOEngaged,
		ParkingBrakeNotEngaged,
		TransmissionInGear,
		EngineBrakeProhibited,
		TestPassed,
		TestFailed,
		IntakeAirThrottleValvePositionNotMet,
		VGTActuatorPositionNotMet,
		EGRValvePositionNotMet,
		UnexpectedCrankingEvent,
		CoolantTemperatureLow,
		DatalinkConnectionLost = 44,
		/// <summary>
		/// CCTestAborted, CCTestPassed and CCTestFailed reuse 2, 21 and 22, the values of
		/// Initialize, TestPassed and TestFailed, so each pair compares equal and a switch cannot
		/// list both.
		/// </summary>
		CCTestAborted = 2,
		CCTestPassed = 21,
		CCTestFailed = 22,
		Unknown = 255,
		/// <summary>
		/// The page's own states, which the presenter sets: no status the ECM reports.
		/// </summary>
		Disabled = 256,
		Idle = 257
	}
}
