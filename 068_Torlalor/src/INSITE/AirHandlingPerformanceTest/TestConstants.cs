/*
 * Holds the fixed codes, grid positions, log row order and CSV text pieces the air handling test
 * presenter reads. Grid row 0 holds the headers, so parameter rows and log element orders both
 * start at 1 and share one numbering.
 */
namespace Torlalor.INSITE.AirHandlingPerformanceTest
{
    //Name:TestConstants
    //@Purpose:To hold the constant values used by the test.
    internal static class TestConstants
    {
        public const int MonitorUpdateRate = 0;
        public const int OperationSuccess = 0;
        public const int InvalidApplicationState = 65533;
        public const int InvalidArguments = 1;
        public const int OperationID = 249;

        //Grid columns
        public const int NameColumnIndex = 0;
        /// <summary>
        /// GetResultColumnValue reads this column of each parameter row when the grid values are
        /// exported.
        /// </summary>
        public const int ValueColumnIndex = 1;
        public const int UnitsColumnIndex = 2;

        //Grid rows
        public const int RowOfEngineSpeed = 1;
        public const int RowOfExhaustGasPressure = 2;
        public const int RowOfVariableGeometryTurboActuatorPosition = 3;
        public const int RowOfEGRValvePositionMeasured_PercentOpen = 4;
        public const int RowOfIntakeAirThrottlePosition = 5;

        /// <summary>
        /// A monitored parameter's row is its index in the supported list plus this value: index 0
        /// lands on row 1, and an unlisted id gives -1 + 1 = 0, which the monitor handler skips.
        /// </summary>
        public const int LogElementIndexOrder1 = 1;
        public const int LogElementIndexOrder2 = 2;
        public const int LogElementIndexOrder3 = 3;
        public const int LogElementIndexOrder4 = 4;
        public const int LogElementIndexOrder5 = 5;
        /// <summary>
        /// On rows 6 to 17, a double-click shows the fault-not-active text instead of a parameter
        /// description.
        /// </summary>
        public const int LogElementIndexOrder6 = 6;
        public const int LogElementIndexOrder7 = 7;
        public const int LogElementIndexOrder8 = 8;
        public const int LogElementIndexOrder9 = 9;
        public const int LogElementIndexOrder10 = 10;
        public const int LogElementIndexOrder11 = 11;
        public const int LogElementIndexOrder12 = 12;
        public const int LogElementIndexOrder13 = 13;
        public const int LogElementIndexOrder14 = 14;
        public const int LogElementIndexOrder15 = 15;
        public const int LogElementIndexOrder16 = 16;
        public const int LogElementIndexOrder17 = 17;

        //CSV export
        public const string APTfolderPath = "Intelect\\APT";
        public const string CSVFormat = ".csv";
        public const string CSVFilePrefix = "APT";
        public const string hypen = "-";
        public const string backSlash = "\\";
        public const string Colon = ":";
        public const string Comma = ",";
        /// <summary>
        /// An ECM fault whose FaultActive text equals this value is exported as active; any other
        /// value is exported as inactive.
        /// </summary>
        public const string FaultActive = "1";
        public const string TargetPath = "Torlalor_Inc\\SOLVETRA\\Export\\";
        public const string space = " ";

        public static class Clsids
        {
            public const string ConManWorker = "{052113AD-8285-4E41-83FA-66B61C7458DF}";
        }
    }
}
