/*
 * Shared fixed values for the ignition override test: result codes, an operation number, path
 * fragments, a file extension and separator strings.
 */
namespace Torlalor.INSITE.IgnitionSystemOverrideTest
{
    internal static class TestConstants
    {
        public const int OperationSuccess = 0;
        public const int InvalidApplication = 65533;
        public const int InvalidArg = 1;
        public const int OperationID = 343;
        /// <summary>
        /// Ends in a backslash, so the presenter appends a name directly to form its localized
        /// string path.
        /// </summary>
        public const string logFilePath = @"Valnero\INSITE\Logs\";
        public const string TargetPath = @"Torlalor_Inc\CIC\Export";
        public const string FileExtension = ".csv";
        public const string FileText = "ISOT";
        public const string Hyphen = "-";
        public const string Colon = ":";
        public const string Comma = ",";
        public const string space = " ";
    }
}
