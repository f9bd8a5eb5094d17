namespace Torlalor.INSITE.AFTSystemOutNOxSensorTest
{
    /// <summary>
    /// constants for the Support test.
    /// </summary>
    internal static class TestConstants
    {
        /// <summary>
        /// The monitor update rate.
        /// </summary>
        public const int MonitorUpdateRate = 0;

        /// <summary>
        /// The monitor polling rate.
        /// </summary>
        public const int MonitorPollingRate = 0;

        /// <summary>
        /// The Operation Success value.
        /// </summary>
        public const int OperationSuccess = 0;

        /// <summary>
        /// The Invalid Application state.
        /// </summary>
        public const int InvalidApplicationState = 0xfffd;

        /// <summary>
        /// The Operation ID.
        /// </summary>
        public const int OperationID = 201;

        /// <summary>
        /// The name column index of the monitor.
        /// </summary>
        public const int NameColumnIndex = 0;

        /// <summary>
        /// The value column index of the monitor.
        /// </summary>
        public const int ValueColumnIndex = 1;

        /// <summary>
        /// The units column index of the monitor.
        /// </summary>
        public const int UnitsColumnIndex = 2;

        /// <summary>
        /// filePath
        /// </summary>
        public const string logFilePath = "Intelect\\INSITE\\Logs\\";

        /// <summary>
        /// targetpath
        /// </summary>
        public const string TargetPath = "Torlalor_Inc\\CIC\\Export";

        /// <summary>
        /// file extension of csv
        /// </summary>
        public const string FileExtension = ".csv";

        /// <summary>
        /// fileText
        /// </summary>
        public const string FileText = "ONSST";

        /// <summary>
        /// stidevHyphen
        /// </summary>
        public const string Hyphen = "-";

        /// <summary>
        /// openBracket
        /// </summary>
        public const string OpenBracket = "(";

        /// <summary>
        /// closeBracket
        /// </summary>
        public const string CloseBracket = ")";

        /// <summary>
        /// comma
        /// </summary>
        public const string Comma = ",";

        /// <summary>
        /// testdateSpace
        /// </summary>
        public const string space = " ";

        /// <summary>
        /// For Extension Data
        /// </summary>
        public const int ExtensionTIS1ID = 6785;

        /// <summary>
        /// Id For Extension TIS2ID
        /// </summary>
        public const int ExtensionTIS2ID = 6787;
    }
}
