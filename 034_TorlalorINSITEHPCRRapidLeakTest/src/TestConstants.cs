/*
 * Holds shared constants: result codes, the CSV export file's name parts and separators, grid
 * column and row indexes, and cell positions in raw log rows.
 */
namespace Torlalor.INSITE.HPCRRapidLeakTest;

internal static class TestConstants
{
	public const int MonitorUpdateRate = 0;

	public const int MonitorPollingRate = 0;

	public const int OperationSuccess = 0;

	public const int InvalidApplicationState = 65533;

	public const int OperationID = 293;

	public const int InvalidArgs = 1;

	public const string HPCRfolderPath = "Valnero\\INSITE\\Logs";

	public const string CSVFormat = ".csv";

	public const string CSVFilePrefix = "HPCRRapidLeak";

	public const string backSlash = "\\";

	public const string Colon = ":";

	public const string Comma = ",";

	public const string space = " ";

	public const string hyphan = "-";

	public const string quotation = "\"";

	public const string CommonSep = "sep=,";

	/// <summary>
	/// Export folder, relative to the current directory; files in it are named
	/// HPCRRapidLeak-yyyyMMdd-HHmmss.csv.
	/// </summary>
	public const string TargetPath = "Torlalor_Inc\\CIC\\Export";

	public const int NameColumnIndex = 0;

	public const int ValueColumnIndex = 1;

	public const int UnitsColumnIndex = 2;

	/// <summary>
	/// Monitor rows start here; the monitor at list index 2 goes to row 3.
	/// </summary>
	public const int RoWOfMonitorParamater1 = 1;

	public const int RoWOfMonitorParamater2 = 2;

	/// <summary>
	/// Cells for raw data 1 and 2; cell 0 holds the sample number, so each row has three cells.
	/// </summary>
	public const int LogElementIndexOrder1 = 1;

	public const int LogElementIndexOrder2 = 2;
}
