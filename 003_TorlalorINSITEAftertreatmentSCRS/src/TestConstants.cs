using System;
using System.Text;
using ECMSERVICESAPILib;

namespace Torlalor.INSITE.AftertreatmentSCRSystemTest
{
    /// <summary>
    /// Test constants class for the SPT2 test.
    /// </summary>
    internal static class TestConstants
    {
        // Monitor constants
        public const int MonitorPollingRate = 0;
        public const int MonitorUpdateRate = 1000;
        /// <summary>
        /// The log parameter monitor refreshes at half the on-screen monitor interval: 500 against
        /// 1000.
        /// </summary>
        public const int LogParamMonitorUpdateRate = 500;

        /// <summary>
        /// Column indices 0, 1 and 2 assume a grid whose columns are name, value and units in that
        /// order.
        /// </summary>
        public const int MonitorGridRowIndex = 0;
        public const int NameColumnIndex = 0;
        public const int ValueColumnIndex = 1;
        public const int UnitsColumnIndex = 2;

        // Status constants
        public const int TestStatusGridRowIndex = 0;
        public const int TestStatusColumnNameIndex = 0;
        public const int TestStatusColumnIndex = 1;

        // Status codes from RunOperation
        public const int OperationSuccess = 0;
        public const int InvalidApplicationState = 0xfffd;
        public const int OperationID = 140;

        // SPT2 constants
        public const int TestEnable = 0x0100C102;
        /// <summary>
        /// Same ID as AFTSCRPerfTestStatusVer2 and AftertreatmentSCRSystemTestStatus. Changing one
        /// value leaves the others on the old parameter.
        /// </summary>
        public const int TestStatus = 0x0100C104;
        public const int TestStateParameter = 0x01002A45;

        // Operation constants
        public const int AFTPartFilterRegenDosingCommand = 0x01006D2D;

        public const int AFTSootFillMonitorStatus = 0x01006D3D;         // Aftertreatment Soot Fill Monitor Satus

        // Parameter ID's
        public const int CatalystInletTemperatureSensorVoltage = 0x01004C20;
        public const int DieselExhaustFluidLinePressure = 0x01007988;
        public const int AFTIntakeNOx = 0x0100A7A1;
        public const int SCRCatalystOutletTemperature = 0x01009DED;
        public const int SCRCatalystInletTemperature = 0x01009D78;
        public const int AFTOutletNOx = 0x0100A7CE;
        public const int CatalystInletTemperature = 0x010049B7;
        public const int AmbientAirPressure = 0x01003429;
        public const int AFTDPFExhaustVolumetricFlowrate = 0x0100B686;
        public const int AmbientAirTemperature = 0x0100184F;
        public const int EngineSpeed = 0x01001483;
        public const int SCRConversionEfficiency = 0x0100A9AD;
        public const int AFTDEFDoserPerfTestStatus = 0x0100C105;        // Diesel Exhaust Fluid Quality Monitor Test Status
        public const int AFTSCRDepositBurnStatus = 0x0100C106;          // Aftertreatment SCR Deposit Burn Status
        public const int AFTNOxSensorRationalityTestStatus = 0x0100C107;// Aftertreatment NOx Sensor Rationality Monitor Status
        public const int AFTSCRCatalystPerfStatusVer2 = 0x0100C160;     // Aftertreatment SCR Catalyst Version 2 Status
        public const int AFTSCRPerfTestStatusVer2 = 0x0100C104;

       /// <summary>
       /// Samples are 100 ms apart, so one second of log holds ten samples.
       /// </summary>
       public const int SampleRate =  100;//ms

       public const int TIS_Complete = 2; // successfully complete

      //CSV Related constants
        public const string TargetPath = "Torlalor_Inc\\SPT2";
        public const string fileName = "SPT2";
        public const string SPT2folderPath = "Intelect\\SPT2";
        /// <summary>
        /// The extension is upper case. Windows file names are case-insensitive, so it also matches
        /// .csv files.
        /// </summary>
        public const string fileExtension = ".CSV";
        public const string CSVFilePrefix = "DT-SPT2";
        public const string hypen = "-";
        public const string backSlash = "\\";
        public const string Colon = ":";
        /// <summary>
        /// AddQuotesIfCSV compares its delimiter with the literal ",", so quoting only applies
        /// while this value stays a comma.
        /// </summary>
        public const string Comma = ",";
        /// <summary>
        /// Holds a single space, not an empty string.
        /// </summary>
        public const string BlnakRow = " ";
        public const string FaultValue = "1";

        public const int EngineSerialNumber = 0x010021BB;
        public const int ECMCode = 0x01000082;
        public const int EngineHours = 0x0100001C;
        public const int EngineDistance = 0x01002F16;
        public const int CalibrationSoftwarePhase = 0x010021BD;
        /// <summary>
        /// The IDs from 0x0100C104 to 0x0100C160 in this group repeat the test status IDs defined
        /// above.
        /// </summary>
        public const int AftertreatmentSCRSystemTestStatus = 0x0100C104;
        public const int AftertreatmentWarmUpandDEFDosingSystemTest = 0x0100C105;
        public const int AftertreatmentSCRDepositBurnTest = 0x0100C106;
        public const int AftertreatmentNOxSensorRationalityTest = 0x0100C107;
        public const int AftertreatmentSCRCatalystTest = 0x0100C160;
        public const int ECMFaults = 0x01002285;
        public const int Faultcode = 0x01002280;
        public const int Faultcounts = 0x01002281;
        public const int FaultActive = 0x0100227F;
        public const int ECMTimeKeyOnTime = 0x01000004;

        public const int AftertreatmentDieselExhaustFluidDosingUnitState = 0x0100B691;
        public const int AftertreatmentDieselExhaustFluidPressure = 0x01007988;
        public const int AftertreatmentDieselExhaustFluidQuality = 0x010098D3;
        public const int AftertreatmentDieselExhaustFluidTankLevel = 0x01009EE7;
        public const int AftertreatmentDieselExhaustFluidTankTemperature = 0x0100AF33;
        public const int AftertreatmentDieselOxidationCatalystIntakeTemperature = 0x0100BFA7;
        public const int AftertreatmentDieselOxidationCatalystOutletTemperature = 0x0100BFFA;
        /// <summary>
        /// Shares 0x01004C20 with CatalystInletTemperatureSensorVoltage, so both names refer to the
        /// same parameter.
        /// </summary>
        public const int AftertreatmentDieselParticulateFilterIntakeTemperature = 0x01004C20;
        public const int AftertreatmentDieselParticulateFilterOutletPressure = 0x0100B5F2;
        public const int AftertreatmentDieselParticulateFilterOutletTemperature = 0x01004B48;
        public const int AftertreatmentDieselParticulateFilterSootLoad = 0x01007D66;
        public const int AftertreatmentIntakeNOxCorrected = 0x0100A7A2;
        public const int AftertreatmentIntakeNOxReadingStable = 0x0100A7AF;
        public const int AftertreatmentOutletNOxCorrected = 0x0100A7CF;
        public const int AftertreatmentOutletNOxReadingStable = 0x0100A7D0;
        public const int AftertreatmentSCRIntakeTemperature = 0x01009D78;
        public const int AftertreatmentSCROutletTemperature = 0x01009DED;
        public const int AftertreatmentDieselExhaustFluidPump1DutyCycle = 0x0100BF28;
        public const int BarometricAirPressure = 0x01003429;
        public const int EngineCoolantTemperature = 0x0100118B;
        public const int EngineOperatingState = 0x01003693;
        public const int ExhaustVolumetricFlowrate = 0x0100B686;
        public const int FinalFueling = 0x0100237A;
        public const int FuelRailPressureCommanded = 0x010035DD;
        public const int FuelRailPressureMeasured = 0x0100159C;
        public const int IntakeAirThrottlePosition = 0x0100B71B;
        public const int IntakeAirThrottlePositionCommanded = 0x0100B71A;
        public const int IntakeManifoldAirTemperature = 0x0100195F;
        public const int IntakeManifoldPressure = 0x01001D43;
        public const int IntakeManifoldTemperatureSensor4Voltage = 0x01003E44;
        public const int Model = 0x0100C538;
        public const int NetEngineTorque = 0x01002377;
        public const int TurbochargerActuatorPositionCommandedPercentClosed = 0x01002FF4;
        public const int TurbochargerActuatorPositionMeasuredPercentClosed = 0x01002A3C;
        public const int TurbochargerCompressorIntakeAirTemperature = 0x01001AB8;
        public const int TurbochargerSpeed = 0x01001ABA;

        public const string SourceAddressSeparator = "|"; //Signal for multiple sources of a parameter, may change in the future

        public const string RemovedParameter = "RemovedParameter";
        public const string Snapshot = "Snapshot";

        /// <summary>
        /// Start and end time structure.
        /// </summary>
        internal struct TimePeriod
        {
            /// <summary>
            /// The constructor throws FormatException if startTimeStamp does not match format
            /// exactly (a null provider means the current culture) or if duration is not a valid
            /// TimeSpan.
            /// </summary>
            public DateTime StartTime;
            public DateTime EndTime;

            /// <summary>
            /// Constructor for TimePeriod.
            /// </summary>
            /// <param name="startTimeStamp">The start time stamp.</param>
            /// <param name="duration">The test duration.</param>
            /// <param name="format">The format for time stamps.</param>
            public TimePeriod(string startTimeStamp, string duration, string format)
            {
                // Convert the start time string to a time object
                StartTime = DateTime.ParseExact(startTimeStamp, format, null);
                // Example: format "HH:mm:ss", start "10:00:00" and duration "00:45:30" give an
                // EndTime of 10:45:30.
                EndTime = StartTime.Add(TimeSpan.Parse(duration));
            }
        }

        /// <summary>
        /// Event information structure.
        /// </summary>
        internal struct EventInfo
        {
            /// <summary>
            /// Clear sets all three fields to empty strings. A default EventInfo holds nulls until
            /// Clear is called.
            /// </summary>
            public string Id;
            public string TimeStamp;
            public string Description;

            /// <summary>
            /// Clears the event information
            /// </summary>
            public void Clear()
            {
                Id = string.Empty;
                TimeStamp = string.Empty;
                Description = string.Empty;
            }
        }

        /// <summary>
        /// Utilities class to support various utility functions.
        /// </summary>
        internal abstract class Utilities
        {
            public const int CoreII_Dectect_Type = 0x87;

            /// <summary>
            /// Gets the display value.
            /// </summary>
            /// <param name="parameterDef">The parameter definition.</param>
            /// <param name="rawValue">The raw value.</param>
            /// <param name="detectType">The detection type.</param>
            /// <returns>The display value.</returns>
            public static string GetDisplayValue(
                IParameterDefinitionOld parameterDef,
                string rawValue,
                int detectType)
            {
                // Get the  Display Value
                var value = parameterDef.get_DisplayValue(rawValue, detectType, "English");
                // The language argument is always "English", so the returned text never follows
                // the UI culture. A null parameterDef throws NullReferenceException.
                return value;
            }

            /// <summary>
            /// Converts a timestamp to a string like HH:MM:SS:sss
            /// </summary>
            /// <param name="dateTime">The timestamp.</param>
            /// <param name="delimiter">The sub string delimiter.</param>
            /// <returns>The String equivalent of timestamp.</returns>
            public static string ConvertTimeStampToString(DateTime dateTime, string delimiter)
            {
                // With a ":" delimiter, 9:05:03.007 becomes "09:05:03:007". D2 and D3 pad with
                // zeros, and the date part is dropped.
                StringBuilder builder = new StringBuilder();

                builder.Append(dateTime.Hour.ToString("D2") + delimiter);
                builder.Append(dateTime.Minute.ToString("D2") + delimiter);
                builder.Append(dateTime.Second.ToString("D2") + delimiter);
                builder.Append(dateTime.Millisecond.ToString("D3"));

                return builder.ToString();
            }

            /// <summary>
            /// Replaces the New line character with spaces so that there wont be new lines in the CSV file.
            /// </summary>
            /// <param name="str">The Sttring in which the new line caracters should be replaced.</param>
            /// <returns>The string which has the new line characters replaced with spaces.</returns>
            public static string ReplaceNewLineWithSpace(string str)
            {
                // Process All New Line Characters for LF,CR (or any combination
                return str.Replace("\x0D", " ").Replace("\x0A", " ");
            }

            /// <summary>
            /// Adds the quotes if contains comma for the CSV format.
            /// </summary>
            /// <param name="str">The string.</param>
            /// <param name="delimiter">The delimiter.</param>
            /// <returns>The string with or without the qoutes </returns>
            public static string AddQuotesIfCSV(string str, string delimiter)
            {
                // If the String Contains the Separator character ",", make wrap it with an extra pair of quotation mark..".
                if ((delimiter == ",") && str.Contains(","))
                {
                    // Embedded quotes are doubled before wrapping, so a,"b" becomes "a,""b""".
                    // Strings without a comma are returned unchanged, even when they contain
                    // quotes. str is only dereferenced when the delimiter is ",".
                    str = str.Replace("\"", "\"\"");
                    str = "\"" + str + "\"";
                }

                return str;
            }

            /// <summary>
            /// Converts a timestamp to a string like HH:MM:SS:sss
            /// </summary>
            /// <param name="timeSpan">The time span.</param>
            /// <returns>The string representation of the time span structure.</returns>
            public static string ConvertTimeSpanToString(TimeSpan timeSpan)
            {
                // Only the Hours component is used, so whole days are dropped: 1 day 2 h 3 min
                // becomes "02:03:00:000". The delimiter comes from
                // TimestampFormatter.TimeDelimiter, not from a parameter.
                StringBuilder builder = new StringBuilder();

                builder.Append(timeSpan.Hours.ToString("D2") + TimestampFormatter.TimeDelimiter);
                builder.Append(timeSpan.Minutes.ToString("D2") + TimestampFormatter.TimeDelimiter);
                builder.Append(timeSpan.Seconds.ToString("D2") + TimestampFormatter.TimeDelimiter);
                builder.Append(timeSpan.Milliseconds.ToString("D3"));

                return builder.ToString();
            }
        }

        /// <summary>
        /// Logfile node names
        /// </summary>
        public static class LogfileNodeNames
        {
            /// <summary>
            /// Keep the mixed casing exactly as written. A case change gives a different node name.
            /// </summary>
            public const string Sample = "Sample";
            public const string ParameterId = "ParameterId";
            public const string ParameterValue = "ParameterValue";
            public const string Date = "date";
            public const string Time = "time";
            public const string TimeStamp = "TimeStamp";
            public const string SourceAddress = "SourceAddress";
            public const string OutOfLimits = "OutOfLimits";
            public const string SamplingRate = "samplingRate";
            public const string SourceFileName = "sourceFileName";
            public const string StartDate = "startDate";
            public const string StartTime = "startTime";
            public const string TotalLogTime = "totalLogTime";
            public const string Pause = "Pause";
            public const string Duration = "Duration";
            public const string Events = "Events";
            public const string Event = "Event";
            public const string EventId = "EventId";
            /// <summary>
            /// "StartTime" differs from StartTime's "startTime" only in case, so the two must not
            /// be swapped.
            /// </summary>
            public const string LogStartTime = "StartTime";
            public const string LogStopTime = "StopTime";
            public const string TimestampFormat = "TimestampFormat";
            public const string ECU = "ECU";
            public const string DetectType = "DetectType";
            public const string PauseTime = "PauseTime";
            public const string CountofModules = "CountOfModules";
        }
    }
}
