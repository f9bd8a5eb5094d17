using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.MessageLogger;
using System;

namespace Torlalor.INSITE.EtherInjectionTest
{
    /// <summary>
    /// Constants for Ether Injection Test operations
    /// </summary>
    /// <remarks>
    /// Add constants here to be used for internal communication and calls to other components
    /// </remarks>
    internal static class TestConstants
    {
        // Dialogory settings
        //////////////////////////////////////////////////////////////////////////
        internal const int MonitorUpdateRate = 1000; // 1000 ms rate for repolling data (replacing 'auto-update' rate)

        internal const int MonitorPollingRate = 1000;

        ////////////////////////////////////////////////////////////////////////////
        //Operation status constants

        internal const int OperationSuccess = 0;             // When the event has completed successfully

        /// <summary>
        /// Value 65533; the other status codes are 0 and 1.
        /// </summary>
        internal const int InvalidApplicationState = 65533;   // Attempting to execute an event which is unavailable

        internal const int InvalidArgs = 1;                   // When a valid event cannot be completed because of erroneous arguments

        ////////////////////////////////////////////////////////////////////////////////
        //Operation Identity constants
        internal const int OperationID = 271;

        ////////////////////////////////////////////////////////////////////////////////
        //Strings for Data Logger
        internal const string EITfolderPath = "Intelect" + "\\" + "Logs";
        internal const string CSVFormat = ".csv";
        internal const string CSVFilePrefix = "EIT";
        internal const string backSlash = "\\";
        internal const string Colon = ":";
        internal const string Comma = ",";
        internal const string space = " ";
        internal const string hyphan = "-";
        internal const string quotation = "\"";
        /// <summary>
        /// Written as the first line of a CSV file, it tells spreadsheet readers that the field
        /// separator is a comma.
        /// </summary>
        internal const string CommonSep = "sep=,";

        // Constant for the path of application log folder
        internal const string TargetPath = "Torlalor_Inc" + "\\" + "Logs";

        // Client utilities
        internal abstract class Utilities
        {
            // Add client defined to check whether it is Core II or 5.6L.
            public const int CoreII_Dectect_Type = 135;

            /// <summary>
            /// Always returns an empty string; delimiter and dateTime are ignored.
            /// </summary>
            public static string ConvertTimeStampToString(DateTime dateTime, string delimiter)
            {
                return "";
            }

            public static string ReplaceNewLineWithSpace(string str)
            {
                // Null and empty input are returned unchanged. Only the "\r\n" pair is replaced; a
                // lone "\n" or "\r" stays in the string.
                if (null == str || (str.Length == 0))
                {
                    return str;
                }

                return str.Replace("\r\n", TestConstants.space); // Replace with space since Remove is not supported with 1.1
            }

            public static string AddQuotesIfCSV(string str, string delimiter)
            {
                if (null == str || (str.Length == 0))
                {
                    return str;
                }

                // The check ignores case, so a letter delimiter matches either case. Embedded
                // quotes are doubled when the value is quoted. A null delimiter throws.
                if (str.ToUpper().Contains(delimiter.ToUpper()))
                {
                    return TestConstants.quotation + str.Replace(TestConstants.quotation, TestConstants.quotation + TestConstants.quotation) + TestConstants.quotation;
                }

                return str;
            }

            /// <summary>
            /// Always returns an empty string.
            /// </summary>
            public static string ConvertTimeSpanToString(TimeSpan timeSpan)
            {
                return "";
            }
        }
    }

    /// <summary>
    /// Event tokens for connecting the Master Model
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// Token for Current Test Status.
        /// </summary>
        public const string TestStatus = "16832657";  //IPT Current Test Status(STT_TEST_STATUS)

        /// <summary>
        /// The tokens are stored as numeric strings, but TestStateToken is an int; compare each in
        /// its own type.
        /// </summary>
        public const string EngineSerialNumber = "16785851";  //Engine Serial Number(STD_ECM_SERIAL_NUMBER)

        public const string ECMCode = "16777346";             //ECM V-Code(STD_VEHICLE_CODE)

        public const string EngineHours = "16777244";       //Engine Hours(STD_ENGINE_HOURS)

        public const string EngineDistance = "16789270";      //Engine Distance(HPD_TRIP_DISTANCE)

        // Token for Test State - Events.
        public const int TestStateToken = 16788037;
    }
}
