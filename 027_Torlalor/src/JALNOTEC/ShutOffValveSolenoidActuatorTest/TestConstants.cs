namespace Torlalor.JALNOTEC.ShutOffValveSolenoidActuatorTest
{
    /// <summary>
    /// Shared numeric and string constants for the test view and the exported files.
    /// </summary>
    internal static class TestConstants
    {
        // Monitor update rate(in milliseconds)
        public const int MonitorUpdateRate = 1000;

        // Monitor polling rate(in milliseconds)
        public const int MonitorPollingRate = 0;

        // Operation is successful
        public const int OperationSuccess = 0;

        // Invalid parameter is passed
        public const int InvalidArgs = 1;

        // App is not in valid state.
        public const int InvalidApplicationState = 0xFFFD;

        // Operation Id for Actuator Test
        public const int OperationID = 215;

        //Position of "Parameter Name" column.
        public const int NameColumnIndex = 0;

        //Position of "Parameter Value" column.
        public const int ValueColumnIndex = 1;

        //Position of "Units" column.
        public const int UnitsColumnIndex = 2;

        //Position of "Test status" row.
        public const int RoWOfMonitorParamater1 = 1;

        //Position of "Overall test status" row.
        public const int RoWOfMonitorParamater2 = 2;

        //Position of "Shunt detected when enabled" row.
        public const int RoWOfMonitorParamater3 = 3;
        /// <summary>
        /// Rows 4 to 6 sit under the three named status rows in the monitor grid.
        /// </summary>
        public const int RoWOfMonitorParamater4 = 4;
        public const int RoWOfMonitorParamater5 = 5;
        public const int RoWOfMonitorParamater6 = 6;

        //Position of Test Mode Enum
        public const int ModesTypeEnumID = 1106;

        //Space
        public const string Space = " ";

        //Comma
        public const string Comma = ",";

        //Colon
        public const string Colon = ":";

        //hypen
        public const string hypen = "-";

        //backSlash
        public const string backSlash = @"\";

        //CSVFileExtension
        public const string CSVFormat = ".csv";

        //CSVFilePrefix
        public const string CSVFilePrefix = "SOVSAT";

        //TargetPath
        public const string TargetPath = @"Torlalor_Inc\CIC\Export";

        //RegJALNOTECInstallPath
        public const string RegJALNOTECInstallPath = "Software\\Torlalor\\Intelect\\Jalnotec\\6.0\\System\\Kernel\\CS\\Paths";

        // RegistryKey
        public const string RegistryKey = "Libraries";

        //Output file 
        public const string OutputFileFolderPath = "Logs";      

    }
}
