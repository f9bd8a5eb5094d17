/*
 * Exposes the element and attribute names that the XML log file writer uses, so code reading a log
 * can find nodes without repeating the text. Each field copies one name from XmlLogfile, except
 * SourceFileName.
 */
namespace Torlalor.INSITE.Kernel.MonitorServicesPreGTIS45.LogFiles
{
	internal abstract class XmlLogNodeNames
	{
		/// <summary>
		/// Static readonly rather than const, so each value is read from XmlLogfile when this type
		/// is first initialized.
		/// </summary>
		public static readonly string LogFile = XmlLogfile.LOGFILE_ELEMENT;
		public static readonly string Session = XmlLogfile.MONITOR_SESSION_NODE;
		public static readonly string Header = XmlLogfile.HEADER_ELEMENT;
		public static readonly string Samples = XmlLogfile.SAMPLES_ELEMENT;
		public static readonly string Sample = XmlLogfile.SAMPLE_ELEMENT;
		public static readonly string ParameterId = XmlLogfile.PARAMETERID_ATTRIBUTE;
		public static readonly string ParameterValue = XmlLogfile.PARAMETERVALUE_ATTRIBUTE;
		public static readonly string Timestamp = XmlLogfile.TIMESTAMP_ATTRIBUTE;
		public static readonly string SourceAddress = XmlLogfile.SOURCEADDRESS_ATTRIBUTE;
		public static readonly string Events = XmlLogfile.EVENTS_ELEMENT;
		public static readonly string Event = XmlLogfile.EVENT_ELEMENT;
		public static readonly string EventId = XmlLogfile.EVENTID_ATTRIBUTE;
		public static readonly string EventTimestamp = XmlLogfile.EVENTTIMESTAMP_ATTRIBUTE;
		public static readonly string EventDescription = XmlLogfile.EVENTDESCRIPTION_ATTRIBUTE;
		public static readonly string StartTime = XmlLogfile.STARTTIME_NODE;
		public static readonly string StopTime = XmlLogfile.STOPTIME_NODE;
		/// <summary>
		/// Names the element AddECUInformation writes, holding the detect type and one ECU id per
		/// bus address.
		/// </summary>
		public static readonly string ECU = XmlLogfile.EXTERNALECUINFO_NODE;
		public static readonly string DetectType = XmlLogfile.DETECTTYPE_NODE;
		public static readonly string TimestampFormat = XmlLogfile.TIMESTAMPFORMAT_ATTRIBUTE;
		public static readonly string Pause = XmlLogfile.PAUSE_ELEMENT;
		public static readonly string PauseTime = XmlLogfile.PAUSETIME_ATTRIBUTE;
		public static readonly string Duration = XmlLogfile.DURATION_ATTRIBUTE;
		public static readonly string RemovedParameter = XmlLogfile.REMOVEDPARAMETER_ELEMENT;
		/// <summary>
		/// AddHeaderInfo writes header items under this name inside the samples, not under Header.
		/// </summary>
		public static readonly string Comments = XmlLogfile.COMMENTS_NODE;
		/// <summary>
		/// A literal, not drawn from XmlLogfile.
		/// </summary>
		public const string SourceFileName = "sourceFileName";
	}
}
