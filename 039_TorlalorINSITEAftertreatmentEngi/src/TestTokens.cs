/*
 * Lists the token ids the test reads from the ECM, each a decimal number kept as a string, except
 * TestStateToken, which is an int. The names group them: test status and the two accuracy tokens,
 * the expected O2 table and its elements, intake NOx heater and sensor values, datalink values,
 * intake readings, and identity and usage values.
 */
namespace Torlalor.INSITE.AftertreatmentEngineOutNOxSensorTest
{
	internal static class TestTokens
	{
		/// <summary>
		/// A string id, separate from the int TestStateToken at the end.
		/// </summary>
		public const string TestStatusToken = "16827782";

		/// <summary>
		/// The two accuracy tokens match TestConstants rows 1 and 2 by name.
		/// </summary>
		public const string AftertreatmentEngineOutNOxAccuracyToken = "16827810";

		public const string AftertreatmentEngineOutNOxO2AccuracyToken = "16828061";

		public const string AmbientPressureElement = "16833953";
		
		public const string NOxSensorTestO2ExpectedAmbientPressure = "16833951";

		public const string O2ExpectedElement = "16833952";

		/// <summary>
		/// The expected O2 table token sits beside its ambient pressure and O2 expected element
		/// tokens.
		/// </summary>
		public const string NOxSensorTestO2ExpectedTable = "16833950";

		public const string AFT_Intake_NOx_Heater_AutoMode_Drop_Count = "16833996";

		public const string AFT_Intake_NOx_Heater_AutoMode_Reached = "16833997";

		public const string AFT_Intake_NOx_Heater_Power_Reached = "16833998";

		public const string AFT_Intake_NOx_Heater_Preheat_Percentage_Time = "16833999";

		public const string AFT_Intake_NOx_Heater_Preheat_Time = "16834000";

		public const string AFT_Intake_NOx_Sensor_DewPoint_Exceeded = "16834001";

		/// <summary>
		/// Negative and positive tolerance ids are declared in the opposite order to their values,
		/// so declaration order does not follow id order.
		/// </summary>
		public const string AFT_Intake_NOx_Sensor_O2_Negative_Tolerance = "16834003";

		public const string AFT_Intake_NOx_Sensor_O2_Positive_Tolerance = "16834002";

		public const string AFT_Intake_NOx_Unstable_Time = "16833948";
		
		public const string AFT_Intake_NOx_Unstable_Value = "16833946";

		public const string AFT_Intake_NSST_Dew_Point = "16833944";

		public const string AFT_Intake_NSST_NOx_Value = "16833943";

		public const string AFT_Intake_NSST_O2_Value = "16833945";

		public const string AFT_Intake_O2_Unstable_Time = "16833949";

		public const string AFT_Intake_O2_Unstable_Value = "16833947";

		public const string AFT_NOx_Sensor_Test_O2_Expected = "16834004";

		/// <summary>
		/// The datalink group is listed out of numeric order; look ids up by name.
		/// </summary>
		public const string AFT_Datalink_Intake_NOx_Sensor_Temperature_Status = "16834007";

		public const string AFT_Datalink_Intake_NOx_Value = "16834017";

		public const string AFT_Datalink_Intake_NOx_Heater_Control = "16834013";

		public const string AFT_Datalink_Intake_NOx_FMI = "16834012";

		public const string AFT_Datalink_Intake_NOx_Read_Stable = "16834016";

		public const string AFT_Datalink_Intake_NOx_Voltage = "16834018";

		public const string AFT_Datalink_Intake_O2_FMI = "16834019";

		public const string AFT_Datalink_Intake_O2_Read_Stable = "16834020";

		public const string AFT_Datalink_Intake_O2_Value = "16834021";

		public const string AFT_Datalink_Intake_NOx_Power_In_Range = "16834015";

		public const string AFT_Datalink_Intake_NOx_Heater_FMI = "16833991";

		/// <summary>
		/// Intake readings and their stable flags, in a lower id range than the groups above.
		/// </summary>
		public const string AFT_Intake_Dew_Point = "16820169";

		public const string AFT_Intake_NOx = "16820129";

		public const string AFT_Intake_NOx_Corrected = "16820130";

		public const string AFT_Intake_NOx_Reading_Stable = "16820143";

		public const string AFT_Intake_O2 = "16820170";

		public const string AFT_Intake_O2_Reading_Stable = "16820160";

		/// <summary>
		/// Shares its value with EngineSerialNumberToken, so both names read the same token.
		/// </summary>
		public const string System_Serial_Number = "16785851";

		public const string ECM_Code = "16777346";

		public const string Engine_Run_Time = "16777244";

		public const string TI_Vehicle_Trip_Engine_Distance = "16789270";

		public const string EngineSerialNumberToken = "16785851";

		/// <summary>
		/// The only int here; code that expects a string id must convert it.
		/// </summary>
		public const int TestStateToken = 16788037;
	}
}
