using System;

namespace Torlalor.INSITE.AftertreatmentDPFRestrictionTest
{
    /// <summary>
    /// Container for all Aftertreatment DPF Restriction Test Constant values.
    /// </summary>
    internal static class AftertreatmentDPFRestrictionTestConstants
    {
        /// <summary>The polling constant monitor value to be provided to filter</summary>
        public const int MonitorPollingRate = 0;

        /// <summary>The update constant monitor value to be provided to filter.</summary>
        public const int MonitorUpdateRate = 1000;

        /// <summary>Stand in value for enabled, in the context of the fidelity monitor value.</summary>
        public const int TestIsEnabled = 1;

        /// <summary>Name Column Index</summary>
        public const int NameColumnIndex = 0;

        /// <summary>Value Column Index</summary>
        public const int ValueColumnIndex = 1;

        /// <summary>Units Column Index</summary>
        public const int UnitsColumnIndex = 2;

        /// <summary>Sample monitor row number</summary>
        public const int SampleMonitorRowNumber = 6;

        /// <summary>Engine speed token row number</summary>
        public const int EngineSpeedTokenRowNumber = 1;

        /// <summary>AFT DPF exhaust volumetric flow rate token row number</summary>
        public const int AFTDPFExhaustVolumetricFlowrateTokenRowNumber = 2;

        /// <summary>Catalyst soot ver1 sensor token row number</summary>
        public const int CatalystSootFilterDeltaPressureRowNumber = 3;

        /// <summary>Catalyst soot ver2 sensor token row number</summary>
        public const int CatalystSootFilterDeltaPressureVer2RowNumber = 4;

        /// <summary>Catalyst soot sensor voltage token row number</summary>
        public const int CatalystSootFilterDeltaPressureSensorVoltageRowNumber = 5;

        #region CoreApiErrors

        /// <summary>all good.</summary>
        public const int OperationSuccess = 0;

        /// <summary>expected 0 args, but got 1 or more.</summary>
        public const int InvalidArgs = 1;

        /// <summary>couldn't talk to the device or not in the right state.</summary>
        public const int InvalidApplicationState = 0xFFFD;

        #endregion

        #region Operation IDs

        /// <summary>OperationID for DPF Restriction.</summary>
        public const int OperationID = 118;
        #endregion

        #region Registry Paths

        /// <summary>The user registry path containing the data files location path.</summary>
        public const string UserRegPath = "SOFTWARE\\Torlalor\\Intelect\\INSITE\\6.0\\System\\Kernel\\CS\\Paths";
        /// <summary>The registry path SFFile.</summary>
        public const string RegkeyPath = "Libraries";
        #endregion

        #region Data files folder path

        /// <summary>The default path to the restriction data files.</summary>
        public const string DefaultPath = @"C:\Intelect\INSITE\";
        /// <summary>The folder path where the DPF Restriction data files are stored.</summary>
        public const string DPFRT_FolderName = @"DPFRT";

        #endregion

        #region Strings used in DPF Restriction csv file

        /// <summary>
        /// The verbatim literal holds one backslash character, the Windows path separator, despite
        /// the name.
        /// </summary>
        public const string DoubleSlash = @"\";
        /// <summary>
        /// Field delimiter for the CSV rows; it has to stay the same character declared in
        /// CommonSep or the columns will not split as declared.
        /// </summary>
        public const string Comma = ",";
        public const string Dash = "-";
        /// <summary>
        /// A lone line feed, not the carriage return and line feed pair that Environment.NewLine
        /// gives on Windows.
        /// </summary>
        public const string NewLine = "\n";
        /// <summary>
        /// Always yields 15 characters: eight date digits, a dash and six time digits. HH is the
        /// 24-hour clock, so morning and afternoon runs at the same clock time give different
        /// stamps. There are no colons or slashes, so the result can go into a Windows file name,
        /// and stamps of equal length sort in time order as plain text.
        /// </summary>
        public const string DateTimeFormat = "yyyyMMdd-HHmmss";
        public const string Space = " ";
        public const string OpenRoundBracket = "(";
        public const string CloseRoundBracket = ")";
        /// <summary>
        /// A CSV field that holds a comma, quote or line break has to be wrapped in these to stay
        /// one column. A quote inside such a field is written twice.
        /// </summary>
        public const string DoubleQuotes = "\"";
        /// <summary>
        /// Written as a first line, this tells spreadsheet programs to split on commas whatever the
        /// system list separator is. A plain CSV reader sees it as an ordinary first row.
        /// </summary>
        public const string CommonSep = @"sep=,";

        #endregion
    }
}
