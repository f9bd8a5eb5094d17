/*
 * Holds parameter ids. Some name the engine details in the export file's header; two name the raw
 * data logs read when a test ends.
 */
namespace Torlalor.INSITE.HPCRRapidLeakTest;

internal static class TestTokens
{
	public const string TestStatus = "16833210";

	public const int TestStateToken = 16788037;

	public const int APTRationalityCheckLog = 16833212;

	/// <summary>
	/// Both are read with GetRawLogData and written side by side, one row per sample; the shorter
	/// list's missing cells are left empty.
	/// </summary>
	public const int HPCR_Fuel_Pump_Performance_Raw_Data1 = 16833207;

	public const int HPCR_Fuel_Pump_Performance_Raw_Data2 = 16833208;

	public const string TestEnable = "12345678";

	public const string EngineSerialNumber = "16785851";

	public const string ECMCode = "16777346";

	public const string EngineHours = "16777244";

	public const string EngineDistance = "16789270";

	public const string TestUserSelective = "0000000";

	public const string Monitor1 = "00000001";

	public const string Monitor2 = "00000002";

	public const string Monitor3 = "00000003";
}
