/*
 * Gathers the fixed strings and numbers the analyzer shares: registry locations and value names
 * for print setup, grid column and row positions, log file and CSV naming pieces, folder and
 * database names, log file node names, and numeric IDs for localized strings. Everything is a
 * compile-time constant or enum member, so no state is held and no call order matters. Several
 * values repeat or nearly repeat one another, so an edit here should be checked against its twin.
 */
namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer {
    using System;
    using System.IO;

    internal static class TestConstants {

        #region Public Constants
        //Can used to store the OS print setup
        public const string PrintPageSetupRegPath = @"SOFTWARE\WOW6432Node\Torlalor\Valnero\INSITE\6.0\System\GUI\";

        /// <summary>
        /// Equals Registrypath with one page GUID appended; the two strings are written out
        /// separately, so editing the shared prefix in one leaves the other unchanged.
        /// </summary>
        public const string TestRegistryPath = @"SOFTWARE\WOW6432Node\Torlalor\Valnero\INSITE\6.0\System\Kernel\AIF\AddIns\{1C628621-473B-4EA4-9DC6-7ED92C57DD9E}\Pages\{4F62EF19-3C87-470b-948F-7B2692640672}";

        /// <summary>
        /// Names for the stored print settings; BottomMargin belongs to this set but is declared
        /// further down, after HeaderFooterTextFontSize.
        /// </summary>
        public const string PrintFontSize = "PrintFontSize";
        public const string PaperSize = "PaperSize";
        public const string PaperSource = "PaperSource";
        public const string Orientation = "Orientation";
        public const string LeftMargin = "LeftMargin";
        public const string RightMargin = "RightMargin";
        public const string TopMargin = "TopMargin";
        /// <summary>
        /// page number format constant for print
        /// </summary>
        public const int PrintPageNoFormat = 36;
        // Print Defaults
        public const int DefaultPrintFontSize = 8;
        /// <summary>
        /// Equal to DefaultPrintFontSize at 8 but separate, so changing one leaves the other at 8.
        /// </summary>
        public const int HeaderFooterTextFontSize = 8;
        public const string BottomMargin = "BottomMargin";

        public const string TabSpace = "\t";
        public const int MonitorUpdateRate = 500;
        public const int MonitorPollingRate = 0;
        public const int OperationSuccess = 0;
        public const int InvalidApplicationState = 65533;
        public const int OperationID = 4285;


        /// <summary>
        /// Zero-based column positions in a name, value, units layout, with the value between name
        /// and units.
        /// </summary>
        public const int NameColumnIndex = 0;
        public const int ValueColumnIndex = 1;
        public const int UnitsColumnIndex = 2;


        /// <summary>
        /// Row positions start at 1, so no parameter uses row 0; the six row names share their
        /// subjects with the six string parameter tokens in TestTokens, and the two lists need to
        /// stay in step when either changes.
        /// </summary>
        public const int RowOf_AFT_Injector_Status = 1;
        public const int RowOf_AFTDPF_OutletTemp = 2;
        public const int RowOf_AFTDPF_InletTemp = 3;
        public const int RowOf_AFTDoC_IntakeTemp = 4;
        public const int RowOf_EngOpSystem = 5;
        public const int RowOf_EngCoolantTemp = 6;

        // These are the strings used for key naming for the basic security guard call
        public const string BasicToolSecurity = "Basic";

        ///Test specific string constants
        public const string LogFileName = "AftertreatmentRegenAnalyzer ";
        /// <summary>
        /// Relative path with a trailing backslash, so a file name appends directly; LogFileName
        /// above ends in a space, so text appended to it is set off by that space.
        /// </summary>
        public const string LogFilepath = "Valnero\\INSITE\\Logs\\";

        public const string Hyphen = "-";

        /// <summary>
        /// Ends in a backslash, so appending a page GUID yields a key such as TestRegistryPath.
        /// </summary>
        public const string Registrypath = @"SOFTWARE\WOW6432Node\Torlalor\Valnero\INSITE" +
                                            @"\6.0\System\Kernel\AIF\AddIns\{1C628621-473B-4EA4-9DC6-7ED92C57DD9E}\Pages\";
        public const int SimulatorRowId = 1;

        //CSV Generation Related Constants
        public const string RemovedParameter = "RemovedParameter";
        /// <summary>
        /// RealTime and Snapshot are plain labels; RemovedParameter above has the same text as
        /// LogfileNodeNames.RemovedParameter.
        /// </summary>
        public const string RealTime = "RealTime";
        public const string Snapshot = "Snapshot";
        /// <summary>
        /// The source address separator
        /// </summary>
        public const string SourceAddressSeparator = "|";
        /// <summary>
        /// The default marker is the text 0, not the number, so it compares against strings.
        /// </summary>
        public const string DefaultEventMarker = "0";

        public const string EventIdDescriptionSeparator = ":";

        /// <summary>
        /// A first line of this form tells Excel to split fields on commas whatever the regional
        /// list separator is.
        /// </summary>
        public const string CommonSep = "sep=,";
        /// <summary>
        /// Includes the leading dot and is upper case, so it appends directly to a base name, for
        /// example ARA gives ARA.CSV.
        /// </summary>
        public const string CSVFormat = ".CSV";
        /// <summary>
        /// Gives Torlalor_Inc\ARA with no trailing separator, unlike FolderPath, which ends in one.
        /// </summary>
        public const string TargetPath = "Torlalor_Inc" + @"\ARA";

        /// <summary>
        /// Key names for parameter settings; Unit holds the plural text Units and ParameterName
        /// holds Parameter, so constant names and values differ.
        /// </summary>
        public const string ParameterID = "ParameterID";
        public const string Parameters = "Parameters";
        public const string ParameterName = "Parameter";
        public const string Parameter2Name = "Parameter2";
        public const string LowerSpec = "LowerSpec";
        public const string UpperSpec = "UpperSpec";
        public const string UpperLimit = "UpperLimit";
        public const string SamplesForComplete = "SamplesForComplete";
        public const string MaxTestTime = "MaxTestTime";
        public const string Unit = "Units";
        public const string TempUnit = "TempUnit";
        public const string StdDevSpec = "StdDevSpec";


        /// <summary>
        /// Relative path ending in a backslash, so DatabaseName appends directly, giving
        /// Torlalor\Aftertreatment_DPF_Regeneration_Analyzer\ARA.dat.
        /// </summary>
        public const string FolderPath = @"Torlalor\Aftertreatment_DPF_Regeneration_Analyzer\";
        public const string DatabaseName = "ARA.dat";
        #endregion

        #region Log File Node Names

        /// <summary>
        /// Public, but reachable only inside this assembly because TestConstants is internal.
        /// </summary>
        public static class LogfileNodeNames {
            #region Public Constants

            public const string Sample = "Sample";
            /// <summary>
            /// Casing differs across these names, addedParameter against RemovedParameter, so a
            /// case-sensitive comparison must use each exactly as written.
            /// </summary>
            public const string AddedParameter = "addedParameter";
            public const string RemovedParameter = "RemovedParameter";
            public const string ParameterId = "ParameterId";
            public const string ParameterValue = "ParameterValue";
            public const string Date = "date";
            public const string Time = "time";
            public const string TimeStamp = "TimeStamp";
            public const string SourceAddress = "SourceAddress";
            public const string OutOfLimits = "OutOfLimits";

            public const string CompanyName = "companyName";
            public const string ProductName = "productName";
            public const string ToolVersion = "toolVersion";
            public const string ToolLevel = "toolLevel";
            public const string CustomerName = "customerName";
            public const string VehicleUnitNumber = "vehicleUnitNumber";
            public const string EngineModel = "engineModel";
            public const string EngineSystemType = "engineSystemType";
            public const string EngineSerialNumber = "engineSerialNumber";
            public const string ECMPartNumber = "ecmPartNumber";
            public const string SamplingRate = "samplingRate";
            public const string Comments = "comments";
            public const string SourceFileName = "sourceFileName";
            public const string StartDate = "startDate";
            public const string StartTime = "startTime";
            public const string TotalLogTime = "totalLogTime";
            public const string Pause = "Pause";
            public const string Duration = "Duration";
            public const string Events = "Events";
            public const string Event = "Event";
            public const string EventId = "EventId";
            public const string EventTimestamp = "EventTimestamp";
            public const string EventDescription = "EventDescription";
            /// <summary>
            /// LogStartTime holds StartTime while StartTime holds startTime; the two differ only in
            /// case.
            /// </summary>
            public const string LogStartTime = "StartTime";
            public const string LogStopTime = "StopTime";
            public const string TimestampFormat = "TimestampFormat";
            public const string ECU = "ECU";
            public const string DetectType = "DetectType";
            public const string PauseTime = "PauseTime";
            public const string EcmCode = "ecmCode";
            public const string CalibrationSoftwarePhase = "calibrationSoftwarePhase";
            public const string CountofModules = "CountOfModules";
            public const string RTCEnable = "ECMRealTimeClockEnable";
            #endregion
        }

        #endregion

        /// <summary>
        /// Every member has an explicit value, so reordering members keeps their numbers; a new
        /// member without a value would take the previous value plus one, so one added after
        /// PrintTitle = 503 would be 504.
        /// </summary>
        internal enum StringResources {
            LogFileHeader = 100,
            SecondsPerSample = 169,
            Comments = 170,
            CustomerName = 171,
            Model = 172,
            SamplingRate = 173,
            SerialNumber = 174,
            SourceLogFilename = 175,
            StartDateTime = 176,
            TotalLogTime = 177,
            VehicleUnitNumber = 178,
            DateTime = 179,
            CustomerAndVehicleInfo = 180,
            EngineInfo = 181,
            DataLogInfo = 182,
            Identifier = 183,
            ECMPartNumber = 184,
            Date = 185,
            Time = 186,
            DestinationPath = 187,
            RealTime = 188,
            OutOfLimits = 189,
            Event = 190,
            EventMarker = 191,
            EcmInfo = 192,
            SystemType = 193,
            EcmCode = 194,
            CalibrationSoftwarePhase = 195,
            ECMrealtimeNotSet = 196,
            ECMrealtimeNotAvailable = 197,
            TestResults = 204,
            Message = 206,
            Parameter = 208,
            EngineSerialNumber = 502,
            PrintTitle = 503,
        }
    }
}
