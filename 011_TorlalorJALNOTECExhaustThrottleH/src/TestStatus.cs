/*
 * Test status codes, whose numeric values are fixed.
 */
namespace Torlalor.JALNOTEC.ExhaustThrottleHysteresisTest
{
	public enum TestStatus
	{
		SERVICE_HYST_INACTIVE,
		SERVICE_HYST_ACTIVE,
		SERVICE_HYST_TEST_PASSED,
		SERVICE_HYST_TEST_FAILED,
		SERVICE_HYST_ERROR,
		/// <summary>
		/// Value 5 has no member, so casting 5 yields an unnamed value.
		/// </summary>
		SERVICE_HYST_COOLANT_TEMP_PROHIBITED = 6,
		SERVICE_HYST_ENGINE_SPEED_PROHIBITED,
		SERVICE_HYST_BATTERY_VOLTAGE_PROHIBITED,
		SERVICE_HYST_EXT_J1939_PROHIBITED,
		Unknown = 255
	}
}
