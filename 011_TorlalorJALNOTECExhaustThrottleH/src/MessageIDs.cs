/*
 * Numeric message identifiers, one per title, header, prohibition, result or error text.
 */
namespace Torlalor.JALNOTEC.ExhaustThrottleHysteresisTest
{
	internal enum MessageIDs
	{
		Title = 51,
		Subtitle = 52,
		Instructions = 53,
		StatusHeader = 54,
		InstructionsHeader = 55,
		ShowButton = 56,
		ServiceHystError = 57,
		ServiceHystEngineSpeedProhibited = 58,
		ServiceHystBatteryVolateProhibited = 59,
		ServiceHystCoolantTempProhibited = 60,
		ServiceHystExtJ1939Prohibited = 61,
		ServiceHystTestFailed = 62,
		ServiceHystActive = 63,
		ServiceHystTestPassed = 64,
		WarningInvalidApplication = 65,
		TestStopped = 66,
		/// <summary>
		/// Falls outside the 51–66 run the other members use.
		/// </summary>
		ReadOperationFailed = 36
	}
}
