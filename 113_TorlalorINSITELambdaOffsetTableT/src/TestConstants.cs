/*
 * Shared integer, double and string constants; several share a value, such as NameColumnIndex and
 * FirstColumnIndex both being 0, so an equal number alone doesn't tell which role a caller meant.
 */
namespace Torlalor.INSITE.LambdaOffsetTableTest
{
	internal static class TestConstants
	{
		internal const int MonitorUpdateRate = 0;

		internal const int MonitorPollingRate = 0;

		internal const int OperationSuccess = 0;

		internal const int InvalidApplicationState = 65533;

		internal const int OperationID = 0;

		internal const int NameColumnIndex = 0;

		internal const int ValueColumnIndex = 1;

		internal const int UnitsColumnIndex = 2;

		internal const int FirstColumnIndex = 0;

		internal const int SecondColumnIndex = 1;

		internal const int ThirdColumnIndex = 2;

		internal const int FirstRowIndex = 0;

		internal const int SecondRowIndex = 1;

		internal const int HundredValOfCAFMNLD = 100;

		internal const double AccuracyDifference = 0.001;

		/// <summary>
		/// DevMode equals EEmode ("1") and DefaultMode equals RamMode ("0"), so comparing a string
		/// against one of them also matches its twin.
		/// </summary>
		internal const string DevMode = "1";

		internal const string DefaultMode = "0";

		internal const string EEmode = "1";

		internal const string RamMode = "0";

		/// <summary>
		/// Engine speeds are kept as strings, so they must be parsed before any arithmetic.
		/// </summary>
		internal const string SimulatorZeroEngineSpeed = "0";

		internal const string SimulatorOrgEngineSpeed = "1500";
	}
}
