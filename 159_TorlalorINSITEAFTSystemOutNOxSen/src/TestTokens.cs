/*
 * Names numeric parameter identifiers as constants. All but one are strings, and TestStateToken is
 * an int. The class is internal, so only this assembly can reference the constants. Each name maps
 * to one identifier, but two names share a value.
 */
namespace Torlalor.INSITE.AFTSystemOutNOxSensorTest
{
	internal static class TestTokens
	{
		/// <summary>
		/// Separate from TestStateToken, which has a different value and a different type.
		/// </summary>
		public const string TestStatus = "16828156";

		public const string AFT_SONOx_Accuracy = "16828164";

		public const string AFT_SONOx_O2_Accuracy = "16828167";

		/// <summary>
		/// The identifiers from here through the negative O2 tolerance run consecutively, from
		/// 16834042 to 16834055.
		/// </summary>
		public const string AFT_Outlet_NSST_NOx_Value = "16834042";

		public const string AFT_Outlet_NSST_O2_Value = "16834043";

		public const string AFT_Outlet_NSST_Dew_Point = "16834044";

		public const string AFT_Outlet_NOx_Unstable_Value = "16834045";

		public const string AFT_Outlet_O2_Unstable_Value = "16834046";

		public const string AFT_Outlet_NOx_Unstable_Time = "16834047";

		public const string AFT_Outlet_O2_Unstable_Time = "16834048";

		public const string AFT_Outlet_NOx_Heater_AutoMode_Drop_Count = "16834049";

		public const string AFT_Outlet_NOx_Heater_AutoMode_Reached = "16834050";

		public const string AFT_Outlet_NOx_Heater_Preheat_Percentage_Time = "16834051";

		public const string AFT_Outlet_NOx_Heater_Preheat_Time = "16834052";

		public const string AFT_Outlet_NOx_Heater_Power_Reached = "16834053";

		public const string AFT_Outlet_NOx_Sensor_O2_Positive_Tolerace = "16834054";

		public const string AFT_Outlet_NOx_Sensor_O2_Negative_Tolerance = "16834055";

		/// <summary>
		/// Single expected O2 token, distinct from the table token that follows.
		/// </summary>
		public const string AFT_NOx_Sensor_Test_O2_Expected = "16834004";

		public const string AFT_NOx_Sensor_Test_O2_Expected_Table = "16833950";

		/// <summary>
		/// The element tokens sit two above their table and axis tokens: 16833950 pairs with
		/// 16833952, and 16833951 pairs with 16833953.
		/// </summary>
		public const string O2ExpectedElement = "16833952";

		public const string AFT_NOx_Sensor_Test_O2_Expected_Ambient_Press_Axis = "16833951";

		public const string AmbientPressureElement = "16833953";

		public const string AFT_Outlet_O2 = "16825614";

		/// <summary>
		/// The datalink identifiers from here through the power in range token run consecutively,
		/// from 16834032 to 16834041.
		/// </summary>
		public const string AFT_Datalink_Outlet_NOx_Sensor_Temperature_Status = "16834032";

		public const string AFT_Datalink_Outlet_NOx_Heater_Control = "16834033";

		public const string AFT_Datalink_Outlet_NOx_Heater_FMI = "16834034";

		public const string AFT_Datalink_Outlet_NOx_Value = "16834035";

		public const string AFT_Datalink_Outlet_NOx_FMI = "16834036";

		public const string AFT_Datalink_Outlet_NOx_Read_Stable = "16834037";

		public const string AFT_Datalink_Outlet_NOx_Voltage = "16834038";

		public const string AFT_Datalink_Outlet_O2_FMI = "16834039";

		public const string AFT_Datalink_Outlet_O2_Read_Stable = "16834040";

		public const string AFT_Datalink_Outlet_NOx_Power_In_Range = "16834041";

		/// <summary>
		/// Listed first, but its value 16820177 comes after the three outlet NOx tokens, 16820174
		/// to 16820176.
		/// </summary>
		public const string AFT_Outlet_Dew_Point = "16820177";

		public const string AFT_Outlet_NOx = "16820174";

		public const string AFT_Outlet_NOx_Corrected = "16820175";

		public const string AFT_Outlet_NOx_Reading_Stable = "16820176";

		/// <summary>
		/// This is an int rather than a string, so comparing it with the string tokens requires a
		/// conversion.
		/// </summary>
		public const int TestStateToken = 16788037;

		public const string System_Serial_Number = "16785851";

		public const string ECM_Code = "16777346";

		public const string Engine_Run_Time = "16777244";

		public const string TI_Vehicle_Trip_Engine_Distance = "16789270";

		/// <summary>
		/// Holds the same value as System_Serial_Number, so both names stand for one identifier.
		/// </summary>
		public const string EngineSerialNumberToken = "16785851";
	}
}
