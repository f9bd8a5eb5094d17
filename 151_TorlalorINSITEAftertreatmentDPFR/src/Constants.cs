using System;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    /// <summary>
    /// Used to store the Test Constants.
    /// </summary>
    internal static class TestConstants
    {
        #region Print settings reg keys and values

        /// <summary>
        /// Ead.Cnl Print Settings registry path.
        /// </summary>
        public const string PrintPageSetupRegPath = @"SOFTWARE\Torlalor\Intelect\INSITE\6.0\System\GUI\";

        /// <summary>
        /// Test Plugin registry path
        /// </summary>
        public const string TestRegistryPath = @"SOFTWARE\Torlalor\Intelect\INSITE\6.0\System\Kernel\AIF\AddIns\{1C628621-473B-4EA4-9DC6-7ED92C57DD9E}\Pages\{4F62EF19-3C87-470b-948F-7B2692640672}";

        /// <summary>
        /// Print font size registry key
        /// </summary>
        public const string PrintFontSize = "PrintFontSize";

        /// <summary>
        /// Paper size registry key
        /// </summary>
        public const string PaperSize = "PaperSize";

        /// <summary>
        /// Paper source registry key
        /// </summary>
        public const string PaperSource = "PaperSource";

        /// <summary>
        /// Orientation registry key
        /// </summary>
        public const string Orientation = "Orientation";

        /// <summary>
        /// LeftMargin registry key
        /// </summary>
        public const string LeftMargin = "LeftMargin";

        /// <summary>
        /// RightMargin registry key
        /// </summary>
        public const string RightMargin = "RightMargin";

        /// <summary>
        /// TopMargin registry key
        /// </summary>
        public const string TopMargin = "TopMargin";

        /// <summary>
        /// BottomMargin registry key
        /// </summary>
        public const string BottomMargin = "BottomMargin";

        /// <summary>
        /// Val for the print page format for row numbers
        /// </summary>
        public const int PrintPageNoFormat = 36;

        /// <summary>
        /// Default print font size
        /// </summary>
        /// 
        public const int DefaultPrintFontSize = 8;

        /// <summary>
        /// Default header and footer font size
        /// </summary>
        /// 
        public const int HeaderFooterTextFontSize = 8;

        /// <summary>
        /// Tab space
        /// </summary>
        public const string TabSpace = "\t";
        #endregion

        #region Polling & Monitor reg Values

        /// <summary>
        /// Monitor update rate
        /// </summary>
        public const int MonitorUpdateRate = 500;

        /// <summary>
        /// Monitor polling rate
        /// </summary>
        public const int MonitorPollingRate = 0;

        #endregion

        #region Test Constant Values

        /// <summary>
        /// Operation complete - success
        /// </summary>
        public const int OperationSuccess = 0;

        /// <summary>
        /// Invalid application state
        /// </summary>
        public const int InvalidApplicationState = 0xFFFD;

        /// <summary>
        /// Operation Id
        /// </summary>
        public const int OperationID = 4285;

        /// <summary>
        /// Name column index
        /// </summary>
        public const int NameColumnIndex = 0;

        /// <summary>
        /// Value col index
        /// </summary>
        public const int ValueColumnIndex = 1;

        /// <summary>
        /// Unit col index
        /// </summary>
        public const int UnitsColumnIndex = 2;

        /// <summary>
        /// Row index of AFT Injector Status
        /// </summary>
        public const int RowOf_AFT_Injector_Status = 1;

        /// <summary>
        /// Row index of Filter Outlet Temperature
        /// </summary>
        public const int RowOf_AFTDPF_OutletTemp = 2;

        /// <summary>
        /// Row index of Filter Inlet Temperature
        /// </summary>
        public const int RowOf_AFTDPF_InletTemp = 3;

        /// <summary>
        /// Row index of Catalyst Inlet Temperature
        /// </summary>
        public const int RowOf_AFTDoC_IntakeTemp = 4;

        /// <summary>
        /// Row index of Engine Operating Sate
        /// </summary>
        public const int RowOf_EngOpSystem = 5;

        /// <summary>
        /// Row index of Coolant Temperature
        /// </summary>
        public const int RowOf_EngCoolantTemp = 6;

        /// <summary>
        /// Basic tool security access
        /// </summary>
        public const string BasicToolSecurity = "Basic";

        #endregion

        #region Settings Constant

        /// <summary>
        /// Log File Name
        /// </summary>
        public const string LogFileName = "AftertreatmentRegenAnalyzer " ;

        /// <summary>
        /// Log file path
        /// </summary>
        public const string LogFilepath = @"Intelect\INSITE\Logs\";

        /// <summary>
        /// Hyphen
        /// </summary>
        public const string Hyphen = "-";

        #endregion

        #region Parameter status view Constant

        /// <summary>
        /// Registry path of the test page.
        /// </summary>
        public const string Registrypath = @"SOFTWARE\Torlalor\Intelect\INSITE\6.0\System\Kernel\AIF\AddIns\{1C628621-473B-4EA4-9DC6-7ED92C57DD9E}\Pages\";

        /// <summary>
        /// Row id for Simulator
        /// </summary>
        public const int SimulatorRowId = 1;

        /// <summary>
        /// Removed parameter.
        /// </summary>
        public const string RemovedParameter = "RemovedParameter";


        #endregion

        /// <summary>
        /// RealTime test
        /// </summary>
        public const string RealTime = "RealTime";

        /// <summary>
        /// SnapShot test
        /// </summary>
        public const string Snapshot = "Snapshot";

        
        /// <summary>
        /// Source address separator
        /// </summary>
        public const string SourceAddressSeparator = "|";

        /// <summary>
        /// Default event marker
        /// </summary>
        public const string DefaultEventMarker = "0";

        /// <summary>
        /// Event Id description separator
        /// </summary>
        public const string EventIdDescriptionSeparator = ":";
        /// <summary>
        /// When this is the first line of a CSV file, spreadsheet programs read it as declaring the
        /// comma as the separator.
        /// </summary>
        public const string CommonSep = "sep=,";

        #region Export Result Constant

        /// <summary>
        /// Format of the export file.
        /// </summary>
        public const string CSVFormat = ".CSV";

        /// <summary>
        /// Target path
        /// </summary>
        public const string TargetPath = @"Torlalor_Inc\ARA";
        /// <summary>
        /// ParameterID column index
        /// </summary>
        public const string ParameterID = "ParameterID";

        /// <summary>
        /// Parameters column index
        /// </summary>
        public const string Parameters = "Parameters";

        /// <summary>
        /// Parameter Name
        /// </summary>
        public const string ParameterName = "Parameter";

        /// <summary>
        /// Parameter 2 Name
        /// </summary>
        public const string Parameter2Name = "Parameter2";

        /// <summary>
        /// LowerSpec column index
        /// </summary>
        public const string LowerSpec = "LowerSpec";

        /// <summary>
        /// UpperSpec column index
        /// </summary>
        public const string UpperSpec = "UpperSpec";
        /// <summary>
        /// UpperLimit
        /// </summary>
        public const string UpperLimit = "UpperLimit";
        /// <summary>
        /// SamplesForComplete column index
        /// </summary>
        public const string SamplesForComplete = "SamplesForComplete";

        /// <summary>
        /// MaxTestTime column index
        /// </summary>
        public const string MaxTestTime = "MaxTestTime";

        /// <summary>
        /// Unit column index
        /// </summary>
        public const string Unit = "Units";

        /// <summary>
        /// Temperature unit
        /// </summary>
        public const string TempUnit = "TempUnit";

        /// <summary>
        /// Standard Deviation spec column index
        /// </summary>
        public const string StdDevSpec = "StdDevSpec";

        /// <summary>
        /// The Folder Path
        /// </summary>
        public const string FolderPath = "Torlalor\\Aftertreatment_DPF_Regeneration_Analyzer\\";

        /// <summary>
        /// The Registry Database Name
        /// </summary>
        public const string DatabaseName = "ARA.dat";
        #endregion

        /// <summary>
        /// Element names for the xml log file generated by data logger
        /// </summary>
        public static class LogfileNodeNames
        {
            /// <summary>
            /// Sample
            /// </summary>
            public const string Sample = "Sample";

            /// <summary>
            /// AddedParameter
            /// </summary>
            public const string AddedParameter = "addedParameter";

            /// <summary>
            /// Removed Parameter
            /// </summary>
            public const string RemovedParameter = "RemovedParameter";

            /// <summary>
            /// ParameterId
            /// </summary>
            public const string ParameterId = "ParameterId";

            /// <summary>
            /// ParameterValue
            /// </summary>
            public const string ParameterValue = "ParameterValue";

            /// <summary>
            /// Date
            /// </summary>
            public const string Date = "date";

            /// <summary>
            /// Time
            /// </summary>
            public const string Time = "time";

            /// <summary>
            /// TimeStamp
            /// </summary>
            public const string TimeStamp = "TimeStamp";

            /// <summary>
            /// SourceAddress
            /// </summary>
            public const string SourceAddress = "SourceAddress";

            /// <summary>
            /// Out Of Limits
            /// </summary>
            public const string OutOfLimits = "OutOfLimits";

            /// <summary>
            /// CompanyName
            /// </summary>
            public const string CompanyName = "companyName";

            /// <summary>
            /// ProductName
            /// </summary>
            public const string ProductName = "productName";

            /// <summary>
            /// ToolVersion
            /// </summary>
            public const string ToolVersion = "toolVersion";

            /// <summary>
            /// ToolLevel
            /// </summary>
            public const string ToolLevel = "toolLevel";

            /// <summary>
            /// CustomerName
            /// </summary>
            public const string CustomerName = "customerName";

            /// <summary>
            /// VehicleUnitNumber
            /// </summary>
            public const string VehicleUnitNumber = "vehicleUnitNumber";

            /// <summary>
            /// EngineModel
            /// </summary>
            public const string EngineModel = "engineModel";

            /// <summary>
            /// EngineSystemType
            /// </summary>
            public const string EngineSystemType = "engineSystemType";

            /// <summary>
            /// EngineSerialNumber
            /// </summary>
            public const string EngineSerialNumber = "engineSerialNumber";

            /// <summary>
            /// ECMPartNumber
            /// </summary>
            public const string ECMPartNumber = "ecmPartNumber";

            /// <summary>
            /// SamplingRate
            /// </summary>
            public const string SamplingRate = "samplingRate";

            /// <summary>
            /// Comments
            /// </summary>
            public const string Comments = "comments";

            /// <summary>
            /// SourceFileName
            /// </summary>
            public const string SourceFileName = "sourceFileName";

            /// <summary>
            /// LogStartDate
            /// </summary>
            public const string StartDate = "startDate";

            /// <summary>
            /// LogStartTime
            /// </summary>
            public const string StartTime = "startTime";

            /// <summary>
            /// TotalLogTime
            /// </summary>
            public const string TotalLogTime = "totalLogTime";

            /// <summary>
            /// Pause
            /// </summary>
            public const string Pause = "Pause";

            /// <summary>
            /// Duration
            /// </summary>
            public const string Duration = "Duration";

            /// <summary>
            /// Events
            /// </summary>
            public const string Events = "Events";

            /// <summary>
            /// Event
            /// </summary>
            public const string Event = "Event";

            /// <summary>
            /// EventId
            /// </summary>
            public const string EventId = "EventId";

            /// <summary>
            /// EventTimestamp
            /// </summary>
            public const string EventTimestamp = "EventTimestamp";

            /// <summary>
            /// EventDescription
            /// </summary>
            public const string EventDescription = "EventDescription";

            /// <summary>
            /// This holds "StartTime", which differs from StartTime above ("startTime") only in its
            /// first letter. XML element names are case sensitive, so the two are not
            /// interchangeable.
            /// </summary>
            public const string LogStartTime = "StartTime";

            public const string LogStopTime = "StopTime"; 

            /// <summary>
            /// Element name for the format string that is later passed to ParseExact when building
            /// a TimePeriod.
            /// </summary>
            public const string TimestampFormat="TimestampFormat";

            /// <summary>
            /// XML element name; the value is used as it stands.
            /// </summary>
            public const string ECU = "ECU";

            /// <summary>
            /// DetectType
            /// </summary>
            public const string DetectType = "DetectType";

            /// <summary>
            /// PauseTime
            /// </summary>
            public const string PauseTime = "PauseTime";
            /// <summary>
            /// Ecm code
            /// </summary>
            public const string EcmCode = "ecmCode";
            /// <summary>
            /// Ecm calibration software phase
            /// </summary>
            public const string CalibrationSoftwarePhase = "calibrationSoftwarePhase";

            /// <summary>
            /// The constant is named "Countof" but its value is "CountOfModules"; the XML file must
            /// use the value.
            /// </summary>
            public const string CountofModules = "CountOfModules";
            
            /// <summary>
            /// RTC enable token node 
            /// </summary>
            public const string RTCEnable = "ECMRealTimeClockEnable";
        }

        /// <summary>
        /// Used to store the string resources.
        /// </summary>
        internal enum StringResources
        {
            /// <summary>
            /// File header.
            /// </summary>
            LogFileHeader = 100,

            /// <summary>
            /// Seconds/Sample.
            /// </summary>
            SecondsPerSample = 169,

            /// <summary>
            /// Comments
            /// </summary>
            Comments,

            /// <summary>
            /// Customer name.
            /// </summary>
            CustomerName,

            /// <summary>
            /// ECM model.
            /// </summary>
            Model,

            /// <summary>
            /// Sampling Rate.
            /// </summary>
            SamplingRate,

            /// <summary>
            /// ECM Serial Number.
            /// </summary>
            SerialNumber,

            /// <summary>
            /// Source Log file name.
            /// </summary>
            SourceLogFilename,

            /// <summary>
            /// Start date and time.
            /// </summary>
            StartDateTime,

            /// <summary>
            /// Total Log Time.
            /// </summary>
            TotalLogTime,

            /// <summary>
            /// Vehicle Unit number.
            /// </summary>
            VehicleUnitNumber,

            /// <summary>
            /// Date&Time
            /// </summary>
            DateTime,

            /// <summary>
            /// Customer&VehicleInfo
            /// </summary>
            CustomerAndVehicleInfo,


            /// <summary>
            /// EngineInfo
            /// </summary>
            EngineInfo,

            /// <summary>
            /// DataLogInfo
            /// </summary>
            DataLogInfo,

            /// <summary>
            /// Identifier
            /// </summary>
            Identifier,
            
            /// <summary>
            /// ECMPartNumber
            /// </summary>
            ECMPartNumber,

            /// <summary>
            /// Date
            /// </summary>
            Date,

            /// <summary>
            /// Time
            /// </summary>
            Time,

            /// <summary>
            /// Destination Path
            /// </summary>
            DestinationPath,

            /// <summary>
            /// Realtime
            /// </summary>
            RealTime,

            /// <summary>
            /// OutOfLimits
            /// </summary>
            OutOfLimits,

            /// <summary>
            /// Event
            /// </summary>
            Event,

            /// <summary>
            /// EventMarker
            /// </summary>
            EventMarker,
            /// <summary>
            /// Ecm Info
            /// </summary>
            EcmInfo,
            /// <summary>
            /// System Type
            /// </summary>
            SystemType,
            /// <summary>
            /// ECM Code
            /// </summary>
            EcmCode,
            /// <summary>
            /// Calibration Software Phase
            /// </summary>
            CalibrationSoftwarePhase,
            /// <summary>
            /// RTC_Not_Available
            /// </summary>
            ECMrealtimeNotSet,
            /// <summary>
            /// RTC_Channel_die
            /// </summary>
            ECMrealtimeNotAvailable,
            /// <summary>
            /// Test results
            /// </summary>
            TestResults = 204,
            /// <summary>
            /// Message
            /// </summary>
            Message = 206,
            /// <summary>
            /// Parameter
            /// </summary>
            Parameter = 208,
            /// <summary>
            /// Engine Serial Number
            /// </summary>
            EngineSerialNumber = 502,
            /// <summary>
            /// Print Title
            /// </summary>
            PrintTitle = 503,            
        }

    }

    /// <summary>
    /// Used to store the test token values.
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// TestStatus
        /// </summary>
        public const string TestStatus = "16805168";

        /// <summary>
        /// testEnable
        /// </summary>
        public const string TestEnable="16805166";

        /// <summary>
        /// TestUserSelective
        /// </summary>
        public const string TestUserSelective = "16805170";
        /// <summary>
        /// Test State token
        /// </summary>
        public const int TestStateToken = 16788037;

        /// <summary>
        /// Aftertreatment history token 
        /// </summary>
        public const int AFTHistoryLogToken = 16803259;

        /// <summary>
        /// Aftertreatment diesel Oxidation catalyst 
        /// </summary>
        public const int AFTDOCDHistoryLogToken = 16825949;

        /// <summary>
        /// ECM Run time token
        /// </summary>
        public const int ECMRunTime = 16777220;

        /// <summary>
        /// Start DOC inlet temperature token
        /// </summary>
        public const int StartDocInletTemp = 16804571;

        /// <summary>
        /// Mac DPF outlet temperature during regeneration 
        /// </summary>
        public const int MaxDPFOutTempDuring = 16804569;
        /// <summary>
        /// ECm Real Time reference
        /// </summary>
        public const int ECMRealTime = 16786075;

        /// <summary>
        /// Start Soot Fill monitor token
        /// </summary>
        public const int StartSootFillMonitor = 16805163;

        /// <summary>
        /// End Soot Fill monitor token
        /// </summary>
        public const int EndSootFillMonitor = 16805164;
        /// <summary>
        /// Max DOC outlet temperature during regeneration
        /// </summary>
        public const int MaxDocOutTempDuring = 16804567;

        /// <summary>
        /// MAX DPF delta pressure during regeneration
        /// </summary>
        public const int MaxDPFDeltaDuring = 16804568;

        /// <summary>
        /// DOC Outlet Temperature calculated value
        /// </summary>
        public const int AFTDOCDCalculationValue = 16825958;

        /// <summary>
        /// Exhaust Gas Regulation - EGR valve position
        /// </summary>
        public const int EGR_Valve_Position = 16790207;

        /// <summary>
        /// Catalyst Inlet Temperature
        /// </summary>
        public const int Catalyst_Inlet_Temperature = 16796087;

        /// <summary>
        /// Catalyst Outlet Temperature
        /// </summary>
        public const int Catalyst_Outlet_Temperature = 16796704;

        /// <summary>
        /// Catalyst Soot Filter Outlet Temperature
        /// </summary>
        public const int Catalyst_Soot_Filter_Outlet_Temperature = 16796488;

        /// <summary>
        /// EGR Valve Pressure Difference
        /// </summary>
        public const int EGR_Valve_Pressure = 16790244;

        /// <summary>
        /// EGR Cooler Outlet Temperature
        /// </summary>
        public const int EGR_Orifice_Temperature = 16790341;

        /// <summary>
        /// Exhaust Gas Pressure layer 2
        /// </summary>
        public const int Exhaust_Pressure2 = 16811448;

        /// <summary>
        /// Intake Manifold 1 Pressure
        /// </summary>
        public const int Boost_Pressure = 16784707;

        /// <summary>
        /// VGT Actuator Position
        /// </summary>
        public const int VGT_Actuator_Position = 16788028;

        /// <summary>
        /// Turbocharger Speed
        /// </summary>
        public const int Turbocharger_Speed = 16784058;

        /// <summary>
        /// Instaneous Percent Load
        /// </summary>
        public const int Instantaneous_Percent_Load = 16791186;

        /// <summary>
        /// Crankcase Pressure
        /// </summary>
        public const int Crankcase_Pressure = 16789519;

        /// <summary>
        /// Coolant Temperature
        /// </summary>
        public const int Coolant_Temperature = 16781707;

        /// <summary>
        /// Outlet Pressure Sensor Aftertreatment 1 (DPF1)
        /// </summary>
        public const int AFT_DPF_Outlet_Pressure_Sensor = 16823794;

        /// <summary>
        /// Engine Speed
        /// </summary>
        public const int Engine_Speed = 16782467;

        /// <summary>
        /// Cooling Fan Speed
        /// </summary>
        public const int Fan_Clutch_PWM_Duty_Cycle = 16781822;

        /// <summary>
        /// Engine Electrical Potential
        /// </summary>
        public const int Battery_Voltage = 16788754;

        /// <summary>
        /// Catalyst_Soot_Filter_Delta_Pressure
        /// </summary>
        public const int Catalyst_Soot_Filter_Delta_Pressure_ver2 = 16824019;

        /// <summary>
        /// Aftertreatment Injector Status
        /// </summary>
        public const string Aftertreatment_Injector_Status = "16805165";

        /// <summary>
        /// Engine Operating State
        /// </summary>
        public const string Engine_Operating_State = "16791187";

        /// <summary>
        /// AFT DPF Outlet Temperature
        /// </summary>
        public const string AFT_DPF_Outlet_Temperature = "16796488";

        /// <summary>
        /// AFT DPF Intake Temperature
        /// </summary>
        public const string AFT_DPF_Intake_Temperature = "16796704";

        /// <summary>
        /// AFT DOC Intake Temperature
        /// </summary>
        public const string AFT_DOC_Intake_Temperature = "16796087";

        /// <summary>
        /// Engine Coolant Temperature
        /// </summary>
        public const string Engine_Coolant_Temperature = "16781707";

        /// <summary>
        /// System serial number.
        /// </summary>
        public const string SystemSerialNumber = "16785851";

        /// <summary>
        /// ECM serial number.
        /// </summary>
        public const string ECMSerialNumber= "16782208";

        /// <summary>
        /// ECM part number 
        /// </summary>
        public const string ECMPartNumber = "4003";

        /// <summary>
        /// ECM Code
        /// </summary>
        public const string ECMCode = "16777346";

        /// <summary>
        /// ECM calibration software phase
        /// </summary>
        public const string CalibrationSoftwarePhase = "16785853";

        /// <summary>
        /// RTC Enable token 
        /// </summary>
        public const int RTC_Enable=16792743;

        /// <summary>
        /// Engine vocational system token ID
        /// </summary>
        public const int VehicleUnitCoreITokenId = 0x3F1;

        /// <summary>
        /// Engine vocational system token ID
        /// </summary>
        public const int VehicleUnitNoVer1TokenId = 16785846;

        /// <summary>
        /// Engine vocational system token ID for CORE II
        /// </summary>
        /// 

        public const int VehicleUnitNoVer2TokenId = 16824449;

        /// <summary>
        /// Customer name token id
        /// </summary>
        public const int CustomerNameVer2TokenId = 0x3f4;

        /// <summary>
        /// Customer name token id for core ii
        /// </summary>
        public const int CustomerNameVer1CoreIITokenId = 16785834;
        /// <summary>
        /// Customer name token id for core ii
        /// </summary>        
        public const int CustomerNameVer2CoreIITokenId = 16824445;

        /// <summary>
        /// ECM Model token 
        /// </summary>
        public const string Engine_Model = "16785850";

        /// <summary>
        /// Product Id 
        /// </summary>
        public const int Product_ID = 16777348;


    }
}
