/*
 * Gives each text the test page shows a fixed number, from titles and headers through status,
 * warning and sub-test result messages.
 */
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest
{
	internal enum MessageIDs
	{
		Title = 1,
		Subtitle,
		Instructions,
		StatusHeader,
		MonitorsHeader,
		InstructionsHeader,
		ShowButton,
		Active,
		Inactive,
		/// <summary>
		/// A member without a value takes the previous one plus one, so KeyCycleRequired is 21,
		/// ActiveFault 11, and AmbientTempToolow through BeginCranking run 22 to 29; across the
		/// enum no two members share a number.
		/// </summary>
		KeyCycleRequired = 21,
		ActiveFault = 11,
		AmbientTempToolow = 22,
		TestTimedOut,
		CrankSpeedTooHigh,
		CrankSpeedTooLow,
		EnginePositionSensor,
		ClutchOrServiceBrakDepressed,
		StarterMotorProhibited,
		BeginCranking,
		BatteryVoltageLow = 10,
		StarterCooldownPeriodActive = 30,
		EngineProtectionActive = 12,
		StopCranking = 31,
		PTOEngaged = 14,
		ParkingBrakeNotEngaged = 15,
		TransmissionInGear = 16,
		EngineBrakeProhibited = 17,
		TestPassed = 18,
		TestFailed = 19,
		IntakeAirThrottleValvePositionNotMet = 32,
		VGTActuatorPositionNotMet,
		EGRValvePositionNotMet,
		UnexpectedCrankingEvent,
		CoolantTemperatureLow = 13,
		DatalinkConnectionLost = 20,
		WarningInvalidApplication = 36,
		CCInactive = 38,
		CCActive = 37,
		CCTestAborted = 39,
		CCTestPassed = 40,
		CCTestFail = 41,
		ELInactive = 43,
		ELActive = 42,
		ELTestAborted = 44,
		ELTestPassed = 45,
		ELTestFail = 46,
		ILInactive = 48,
		ILActive = 47,
		ILTestAborted = 49,
		ILTestPassed = 50,
		ILTestFail = 51,
		ERInactive = 52,
		ERActive = 56,
		ERTestAborted = 53,
		ERTestPassed = 54,
		ERTestFail = 55,
		ResultsColumnHeader = 57,
		CylinderText = 58,
		TimeRemainingText = 59,
		AbortButtonText = 60,
		CSVFileName = 63,
		/// <summary>
		/// Numbers 61, 62 and 64 to 73 are left out; counting on from 74 ends with StopText at 82.
		/// </summary>
		CylinderColumnHeader = 74,
		ParameterColumnHeader,
		ValueColumnHeader,
		UnitColumnHeader,
		TISOPERATIONINITIATED,
		ReadOperationFailed,
		PrecautionMsg,
		BeginText,
		StopText
	}
}
