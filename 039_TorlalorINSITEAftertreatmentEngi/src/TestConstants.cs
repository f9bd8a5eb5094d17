/*
 * Gathers the test's numeric codes, grid column and row indices, and the pieces of the export path
 * and file name. The shown presenter methods write several of these values as literals (200,
 * "INSST", ".csv" and the export folder), so changing a constant here does not change them.
 */
namespace Torlalor.INSITE.AftertreatmentEngineOutNOxSensorTest
{
	internal static class TestConstants
	{
		public const int MonitorUpdateRate = 0;

		public const int MonitorPollingRate = 0;

		public const int OperationSuccess = 0;

		public const int InvalidApplicationState = 65533;

		/// <summary>
		/// Equals the value GetOperationId returns for every operation name.
		/// </summary>
		public const int OperationID = 200;

		/// <summary>
		/// Name, value and units sit in grid columns 0, 1 and 2.
		/// </summary>
		public const int NameColumnIndex = 0;

		public const int ValueColumnIndex = 1;

		public const int UnitsColumnIndex = 2;

		/// <summary>
		/// By name, rows 1 and 2 hold the two accuracy tokens of TestTokens.
		/// </summary>
		public const int RowOfAftertreatmentEngineOutNOxAccuracyToken = 1;

		public const int RowOfAftertreatmentEngineOutNOxO2AccuracyToken = 2;

		public const string logFilePath = "Intelect\\INSITE\\Logs\\";

		/// <summary>
		/// GetAppDataPath appends this same subfolder to the roaming application data folder.
		/// </summary>
		public const string TargetPath = "Torlalor_Inc\\CIC\\Export";

		public const string FileExtension = ".csv";

		public const string FileText = "INSST";

		public const string Hyphen = "-";

		public const string OpenBracket = "(";

		public const string CloseBracket = ")";

		public const string Comma = ",";

		public const int ExtensionTIS1ID = 6782;

		public const int ExtensionTIS2ID = 6783;

		public const string space = " ";
	}
}
