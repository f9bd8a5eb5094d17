namespace Torlalor.INSITE.VGT2ElectronicActuatorInstallAndCalibration
{
    /// <summary>
    /// This class holds the constant values used by the test.
    /// </summary>
    internal static class TestConstants
    {
        // Provides the monitor update rate value as 1000 milli seconds
        public const int MonitorUpdateRate = 1000;
        // Provides the monitor polling rate value as '0'.
        public const int MonitorPollingRate = 0;
        // no error for opening closing operation
        public const int OperationSuccess = 0;
        // application in improper state
        public const int InvalidApplicationState = 65533;
        // operation ID for the Testing Application
        public const int OperationID = 285;
        //column position for Name Column 
        public const int NameColumnIndex = 0;
        //column position for value Column 
        public const int ValueColumnIndex = 1;
        // Indicates RowId 1 of IAC Procedure.
        public const int RoWOfProcedure = 1;
        // Test not Selected.
        public const int NoTestSelected = -1;
        /// <summary>
        /// Selection indexes. Together with NoTestSelected (-1) they cover no choice, install and
        /// calibrate.
        /// </summary>
        public const int InstallSelected = 0;
        public const int CalibrateSelected = 1;
        public const string Comma = ",";
        public const string space = " ";
        // Constant for Log File Path
        public const string logFilePath = @"Intelect\INSITE\Logs\";
        /// <summary>
        /// These end the text log name built in StopTest, for example
        /// "&lt;serial&gt;-&lt;timestamp&gt;-VGT2IAC.csv".
        /// </summary>
        public const string FileText = "VGT2IAC";
        public const string Hyphen = "-";
        public const string TargetPath = @"Torlalor_Inc\CIC\Export";
        /// <summary>
        /// The text log carries a .csv extension.
        /// </summary>
        public const string FileExtension = ".csv";
    }
}
