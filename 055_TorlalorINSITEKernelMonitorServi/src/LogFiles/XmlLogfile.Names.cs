using System.Diagnostics;

namespace Torlalor.INSITE.Kernel.MonitorServicesPreGTIS45.LogFiles
{
	/// <summary>
	/// The names of the log file's elements and attributes, the file's name and the timer of its
	/// periodic flush and disk-space check.
	/// </summary>
	internal partial class XmlLogfile
	{
		public const string LOGFILE_ELEMENT = "LogFile";
		public const string MONITOR_SESSION_NODE = "Session";
		public const string HEADER_ELEMENT = "Header";
		public const string SAMPLES_ELEMENT = "Samples";
		public const string SAMPLE_ELEMENT = "Sample";
		public const string PARAMETERID_ATTRIBUTE = "ParameterId";
		public const string PARAMETERVALUE_ATTRIBUTE = "ParameterValue";
		public const string TIMESTAMP_ATTRIBUTE = "Timestamp";
		public const string SOURCEADDRESS_ATTRIBUTE = "SourceAddress";
		public const string EVENTS_ELEMENT = "Events";
		public const string EVENT_ELEMENT = "Event";
		public const string EVENTID_ATTRIBUTE = "EventId";
		public const string EVENTTIMESTAMP_ATTRIBUTE = "EventTimestamp";
		public const string EVENTDESCRIPTION_ATTRIBUTE = "EventDescription";
		public const string STARTTIME_NODE = "StartTime";
		public const string STOPTIME_NODE = "StopTime";
		public const string EXTERNALECUINFO_NODE = "ECU";
		public const string DETECTTYPE_NODE = "DetectType";
		public const string TIMESTAMPFORMAT_ATTRIBUTE = "TimestampFormat";
		public const string PAUSE_ELEMENT = "Pause";
		public const string PAUSETIME_ATTRIBUTE = "PauseTime";
		public const string DURATION_ATTRIBUTE = "Duration";
		public const string REMOVEDPARAMETER_ELEMENT = "RemovedParameter";
		public const string COMMENTS_NODE = "Comments";
		public const string NAME_ATTRIBUTE = "name";
		public const string DETECT_TYPE_AUTO = "Auto";
		public const string DETECT_TYPE_MANUAL = "Manual";
		public const string ECUID_ELEMENT = "ECUId";
		public const string ECUBUSADDRESS_ATTRIBUTE = "BusAddress";

		/// <summary>The name of the log file, without folder and extension.</summary>
		private string SOURCEFILE_NAME;

		/// <summary>Time since the last flush (or disk-space check).</summary>
		private readonly Stopwatch timerStopwatch = Stopwatch.StartNew();

		/// <summary>The file the log is written to.</summary>
		private string SaveFilename
		{
			get { return filename; }
		}
	}
}
