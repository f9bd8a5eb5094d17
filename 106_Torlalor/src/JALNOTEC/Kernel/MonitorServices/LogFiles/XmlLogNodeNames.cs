/*
 * Holds the names used for the parts of a log (session, header, samples, events, pauses and
 * comments) as static strings that any code can read. A static constructor sets each read-only
 * field to text equal to its own field name, for example ECU to "ECU".
 */
namespace Torlalor.INSITE.Kernel.MonitorServices.LogFiles
{
    /// <summary>
    /// Being abstract, the class is never instantiated, so every name is read through the type, for
    /// example XmlLogNodeNames.Sample.
    /// </summary>
    internal abstract class XmlLogNodeNames
    {
        public static readonly string LogFile;
        public static readonly string Session;
        public static readonly string Header;
        public static readonly string Samples;
        public static readonly string Sample;
        public static readonly string ParameterId;
        public static readonly string ParameterValue;
        public static readonly string Timestamp;
        public static readonly string SourceAddress;

        public static readonly string Events;
        public static readonly string Event;
        public static readonly string EventId;
        public static readonly string EventTimestamp;
        public static readonly string EventDescription;

        public static readonly string StartTime;
        public static readonly string StopTime;
        public static readonly string ECU;
        public static readonly string DetectType;
        public static readonly string TimestampFormat;

        public static readonly string Pause;
        public static readonly string PauseTime;
        public static readonly string Duration;
        public static readonly string RemovedParameter;
        public static readonly string Comments;

        /// <summary>
        /// Unlike the fields above, this is a constant, so its text is copied into calling code
        /// when that code is compiled. Its value starts with a lowercase letter, so it does not
        /// match its field name.
        /// </summary>
        public const string SourceFileName = "sourceFileName";

        /// <summary>
        /// Runs once, before the first read of any field above. Reading the constant SourceFileName
        /// does not trigger it.
        /// </summary>
        static XmlLogNodeNames()
        {
            LogFile = "LogFile";
            Session = "Session";
            Header = "Header";
            Samples = "Samples";
            Sample = "Sample";
            ParameterId = "ParameterId";
            ParameterValue = "ParameterValue";
            Timestamp = "Timestamp";
            SourceAddress = "SourceAddress";

            Events = "Events";
            Event = "Event";
            EventId = "EventId";
            EventTimestamp = "EventTimestamp";
            EventDescription = "EventDescription";

            StartTime = "StartTime";
            StopTime = "StopTime";
            ECU = "ECU";
            DetectType = "DetectType";
            TimestampFormat = "TimestampFormat";

            Pause = "Pause";
            PauseTime = "PauseTime";
            Duration = "Duration";
            RemovedParameter = "RemovedParameter";
            Comments = "Comments";
        }
    }
}
