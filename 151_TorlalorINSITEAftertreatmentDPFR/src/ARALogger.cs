using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using ECMSERVICESAPILib;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
	/// <summary>
	/// Collects the parsed header, criteria, events and monitoring periods of one log. Each
	/// instance is meant for a single Parse call, because the header dictionary rejects keys it has
	/// already seen.
	/// </summary>
	public class ARALogger
	{
		// This variable is used in ECMServicesAPIEventsHandler.DataUpdate(...).
		// Some signals' maximum values are overloaded in a way that real time values
		// do not fall within its acceptable range.  In these instances, the max value must
		// be defined as defined as the following and handled accordingly where used.
		public const string ECM_Real_Time_Max_Value = "4294967295";

		/// <summary>
		/// Keys are a mix of fixed English labels and localized labels. Dictionary.Add throws
		/// ArgumentException on a repeated key, so each header element may only be processed once
		/// per instance.
		/// </summary>
		private Dictionary<string, string> parsedHeaderData;
		private Dictionary<string, List<KeyValuePair<string, string>>> parsedTestData;
		private List<string> parsedEvents;
        /// <summary>
        /// This must be set before Parse runs. Most parse steps call GetLocalizedStringForId on it,
        /// and a null provider throws NullReferenceException.
        /// </summary>
        private ILocalizedStringProvider stringProvider;
        public ILocalizedStringProvider StringProvider
        {
            get { return stringProvider; }
            set { stringProvider = value; }
        }

		private int numberOfPreStartMonitoringSamples;
		private string delimiter;
		public string Delimiter
        {
			set { delimiter = value; }
			get { return delimiter; }
		}
		private string parsedFileName;
		private SampleData parsedSampleData;
		private string parsedTestToRun;
		private string parsedSource;
		/// <summary>
		/// Only the first entry is ever updated by parseStartMonitoring. The total test duration is
		/// the sum of the Duration of every entry here.
		/// </summary>
		private List<TimePeriod> parsedActiveTimes;
		private Dictionary<string, Dictionary<string, SampleData>> summaryResults;
		private Dictionary<string, Dictionary<string, string>> parameterValues;
		private List<string> parameterLabels;
        private IParameterDefinitionsOld parameterDefinitions;
        public IParameterDefinitionsOld ParameterDefinitions
        {
            get { return parameterDefinitions; }
            set { parameterDefinitions = value; }
        }

        private IUnitDefinitionsOld unitDefinitions;
        public IUnitDefinitionsOld UnitDefinitions
        {
            get { return unitDefinitions; }
            set { unitDefinitions = value; }
        }

        private Dictionary<int, int> parsedCriteria;
		/// <summary>
		/// This list is ordered and allows duplicate keys. Criteria keep the order in which they
		/// are added, and a key that appears twice is stored twice.
		/// </summary>
		private List<KeyValuePair<string, string>> unParsedCriteria;
		private TestModel testModel;
		private Dictionary<string, string> tachRpmDataPidLabels;
		private IECMServicesOld adapter;
		private Dictionary<string, string> parsedPassFailData; // Test Step #, First Failed Threshold from Summary Results
        private TimeSpan actualTestDurationParsed;
        private TimeSpan expectedTestDurationParsed;
        private DateTime referenceStreamTimestampParsed;

		/// <summary>
		/// Analyzer log parser that translates an log file to engineering units.
		/// </summary>
		/// <param name="Kernel"></param>
		/// <param name="Testmodel"></param>
		public ARALogger(object Kernel, TestModel Testmodel)
		{
			testModel = Testmodel;
			// The direct cast throws InvalidCastException if Kernel is not an ECMServicesAdapter,
			// so construction fails before any parsing starts.
			adapter = (ECMServicesAdapter.ECMServicesAdapter)Kernel;
			parsedHeaderData = new Dictionary<string, string>();
			parsedEvents = new List<string>();
			parsedActiveTimes = new List<TimePeriod>();
			unParsedCriteria = new List<KeyValuePair<string, string>>();
		}

		/// <summary>
		/// Parses comments that were saved in the panel's comment line.
		/// </summary>
		/// <param name="o">The comment as a string.</param>
		private void parsePanelSoftwareCommentLine(string o)
		{
			// The panel comment line should look like this:
			// Panel Software Version: 	02.01.02.00

			if (o.StartsWith("Panel Software Version"))
			{
				parsedHeaderData.Add("Panel Software Version", o.Split(':')[1].Trim(new char[] { ' ', '\t' }));
			}
			else if (o.StartsWith("Panel Build Type"))
			{
				// The same build type value is stored under two labels, so either label finds it.
				parsedHeaderData.Add(
				 	"Panel Software Build Type", // label
				 	o.Split(':')[1].Trim(new char[] { ' ', '\t' })); // value
				parsedHeaderData.Add(
				 	"Panel Build Type", // label
				 	o.Split(':')[1].Trim(new char[] { ' ', '\t' })); // value
			}
			return; // not found
		}

        /// <summary>
        /// Parses comments that were saved in the header's comment line.
        /// </summary>
        /// <param name="xmlNodeReader">The comment as a string.</param>
        private void ARADiagnosticDoc(XmlTextReader xmlNodeReader)
		{
			parsedHeaderData.Add(
				this.stringProvider.GetLocalizedStringForId("181934195") /* "INSITE Version" */,
				xmlNodeReader.GetAttribute("InsiteVersion"));
			parsedHeaderData.Add(
				this.stringProvider.GetLocalizedStringForId("285924684") /* "INSITE Version Build Date" */,
				xmlNodeReader.GetAttribute("InsiteVersionBuildDate"));
			parsedHeaderData.Add(
				this.stringProvider.GetLocalizedStringForId("435278797") /* "Diagnostic Version" */,
				xmlNodeReader.GetAttribute("DiagnosticVersion"));
			return;
		}

		/// <summary>
		/// Parses comments that were saved in the header's comment line.
		/// </summary>
		/// <param name="xmlNodeReader">The comment as a string.</param>
		private void parseSystemHeaderComment(XmlTextReader xmlNodeReader)
		{
			// The header comment should be a summary of what the test actually did.
			// <HeaderComment Line="0" Comment="Headerline!!!" />
			parsedHeaderData.Add("Header Comment", xmlNodeReader.GetAttribute("Comment"));
			return;
		}

		/// <summary>
		/// Parses comments that were saved in the header's comment line.
		/// </summary>
		/// <param name="xmlNodeReader">The comment as a string.</param>
		private void parseDeviceInformation(XmlTextReader xmlNodeReader)
		{
			// <Device Model="CM876" ModelInternal="" SerialNumber="5038698" PartNumber="4062847" PartRevision="000" CalMajorVersion="4 " CalMinorVersion="4 " CalPatchVersion="3 " SoftMajorVersion=" 9 " SoftMinorVersion="9 " SoftPatchVersion="6 " />

			// Divice Model Part Number and Software Part Number
			string deviceModelPartNumber = xmlNodeReader.GetAttribute("PartNumber");
			parsedHeaderData.Add("ECM Model Part Number", deviceModelPartNumber);
			string deviceModelNumber = xmlNodeReader.GetAttribute("Model");
			parsedHeaderData.Add(
				this.stringProvider.GetLocalizedStringForId("1635423789") /* "ECM Calibration Part Number" */,
				deviceModelNumber);

			// Calibration Major, Minor, and Patch Numbers
			string deviceCalibrationMajor = xmlNodeReader.GetAttribute("CalMajorVersion");
			string deviceCalibrationMinor = xmlNodeReader.GetAttribute("CalMinorVersion");
			string deviceCalibrationPatch = xmlNodeReader.GetAttribute("CalPatchVersion");
			// Each part is trimmed before joining. For example, "4 ", "4 " and "3 " become
			// "4.4.3". A missing attribute comes back as null, and Trim then throws.
			string deviceCalibrationVersion = deviceCalibrationMajor.Trim() + "." +
				deviceCalibrationMinor.Trim() + "." + deviceCalibrationPatch.Trim();

			// was AppVersion
			parsedHeaderData.Add(
				this.stringProvider.GetLocalizedStringForId("F5F317CD9A8865AB8B89B232D0E5381B2637E7F142E0BF655994FBA85D52D107") /* "ECM Calibration Version" */,
				deviceCalibrationVersion);

			// Software Major, Minor, and Patch Numbers
			string deviceSoftMajor = xmlNodeReader.GetAttribute("SoftMajorVersion");
			string deviceSoftMinor = xmlNodeReader.GetAttribute("SoftMinorVersion");
			string deviceSoftPatch = xmlNodeReader.GetAttribute("SoftPatchVersion");
			// This joins the parts the same way as the calibration version. For example, " 9 ", "9
			// " and "6 " become "9.9.6".
			string deviceSoftwareVersion = deviceSoftMajor.Trim() + "." + deviceSoftMinor.Trim() + "."
				+ deviceSoftPatch.Trim();

			// was BootVersion
			parsedHeaderData.Add(
				this.stringProvider.GetLocalizedStringForId("921072D6EF45C1B5D6754E2D54E2ACF09B6EB4F4C7F53F28C3AF8D33AC0E9EEC") /* "ECM Software Version" */,
				deviceSoftwareVersion);

			return;
		}

		/// <summary>
		/// Parses the log comments that were saved in the header.
		/// </summary>
		/// <param name="xmlNodeReader">The comment as a string.</param>
		private void parseSystemHeaderCommentLines(XmlTextReader xmlNodeReader)
		{
			// Skip blank Header2 headers
			string header2Comment = xmlNodeReader.GetAttribute("Text");
			// Whitespace-only text is skipped so that no empty Header2 entry is created. A missing
			// Text attribute throws here instead.
			if (header2Comment.Trim().Length > 0)
			{
				parsedHeaderData.Add("Header2", xmlNodeReader.GetAttribute("Text"));
			}
			return;
		}

		/// <summary>
		/// Parses the log time element.
		/// </summary>
		/// <param name="xmlNodeReader">The time as a string.</param>
		private void parseSystemHeaderTime(XmlTextReader xmlNodeReader)
		{
            // The stream reference time is stored before the display time. parseStartMonitoring
            // measures elapsed time from this value, so this element must be parsed first.
            referenceStreamTimestampParsed = DateTime.ParseExact(
                xmlNodeReader.GetAttribute("StreamRefTime"),
                "MM/dd/yyyy hh:mm:ss tt",
                CultureInfo.InvariantCulture);

            // The pattern uses a 12-hour clock with an AM/PM marker in the invariant culture. Text
            // like "02:05:09 PM" parses, while a 24-hour "14:05:09" throws FormatException.
            DateTime time = DateTime.ParseExact(xmlNodeReader.GetAttribute("datetime"),
				"MM/dd/yyyy hh:mm:ss tt", CultureInfo.InvariantCulture);
			parsedHeaderData.Add(
				this.stringProvider.GetLocalizedStringForId("3203142075") /* "Test Date, Time" */,
				time.ToString("yyyy/MM/dd  hh:mm:ss tt"));
			parsedHeaderData.Add(
				this.stringProvider.GetLocalizedStringForId("2481740709") /* "Time, Milliseconds" */,
				xmlNodeReader.GetAttribute("milliseconds"));
			return;
		}

		/// <summary>
		/// Parses the elapsed time element.
		/// </summary>
		/// <param name="xmlNodeReader">The time as a string.</param>
		private void parseSystemHeaderElapsedTime(XmlTextReader xmlNodeReader)
		{
            // The value is in milliseconds. For example, 3723000 gives 01:02:03.
            TimeSpan timestamp = TimeSpan.FromMilliseconds(Convert.ToDouble(xmlNodeReader.GetAttribute("value")));

            // This value is only provisional. parseTimePeriods runs at the end of Parse and
            // overwrites it with the sum of the monitoring periods.
            actualTestDurationParsed = timestamp;

            Int32 hh = timestamp.Hours;
            Int32 mm = timestamp.Minutes;
            Int32 ss = timestamp.Seconds;

            parsedHeaderData.Add("Event Time, HH:MM:SS",
				hh.ToString("00") + ":" + mm.ToString("00") + ":" + ss.ToString("00"));
			return;
		}

		/// <summary>
		/// Parses the pid's historically in case they are needed for calculations.
		/// </summary>
		/// <param name="xmlNodeReader">The time as a string.</param>
		private void parseSystemHeaderSignalsMonitored(XmlTextReader xmlNodeReader)
		{
			// Load a dictionary of historically monitored signal labels.
			tachRpmDataPidLabels = (
				TextParserUtilities.GetContentSpace(
					xmlNodeReader.GetAttribute("TachRpm"))).PidLabels;
			return;
		}

		/// <summary>
		/// Parses the log start entries.
		/// </summary>
		/// <param name="xmlNodeReader">The entry as a string.</param>
		private void parseStartEntry(XmlTextReader xmlNodeReader)
		{
			// <StartEntry Line="142" text="TestStep 'Starting Prestart Condition'!!!" />
			parsedEvents.Add(xmlNodeReader.GetAttribute("text"));
			return;
		}

		/// <summary>
		/// Parses the log Stop entries.
		/// </summary>
		/// <param name="xmlNodeReader">The entry as a string.</param>
		private void parseStopEntry(XmlTextReader xmlNodeReader)
		{
			// <StopEntry Line="142" text="TestStep 'Starting Prestart Condition'!!!" />
			parsedEvents.Add(xmlNodeReader.GetAttribute("text"));
			return;
		}

		/// <summary>
		/// Parses the pid labels.
		/// </summary>
		/// <param name="xmlNodeReader">The labels.</param>
		private void parsePidsAllRead(XmlTextReader xmlNodeReader)
		{
			return;
		}

		/// <summary>
		/// Parses the explicit Start Monitoring event marker.
		/// </summary>
		/// <param name="xmlNodeReader">The xml.</param>
		private void parseStartMonitoring(XmlTextReader xmlNodeReader)
		{
			DateTime referenceTime = this.GetEventTime(referenceStreamTimestampParsed);

            DateTime eventTime = GetEventTime(DateTime.ParseExact(
				xmlNodeReader.GetAttribute("TimestampUTC"),
				"o", // ISO8601
				CultureInfo.InvariantCulture,
				DateTimeStyles.RoundtripKind));

			// The elapsed time is measured from the stream reference time that
			// parseSystemHeaderTime stored.
			TimeSpan elapsedTime = (eventTime - this.referenceStreamTimestampParsed);

			// The first marker opens the single monitoring period. Every later marker moves the
			// end of that same period, so a log with several markers still yields one period.
			if (this.parsedActiveTimes.Count == 0)
			{
				// Add time period.
				this.parsedActiveTimes.Add(new TimePeriod(
					HeaderInfo.MonitorStartLabel,
					elapsedTime));
			}
			else
			{
				// Update expected test run long.
				this.parsedActiveTimes[0].EndTime = elapsedTime;
			}
			return;
		}

		/// <summary>
		/// Parses the include error conditions.
		/// </summary>
		/// <param name="xmlNodeReader">The xml.</param>
		private void parseIncludeErrorConditions(XmlTextReader xmlNodeReader)
		{
			// GetAttribute returns null when the attribute is absent, so this branch runs only
			// when the element carries IncludeErrorConditions.
			if (xmlNodeReader.GetAttribute("IncludeErrorConditions") != null)
			{
				this.unParsedCriteria.Add(
					new KeyValuePair<string, string>("IncludeErrorConditions",
						xmlNodeReader.GetAttribute("IncludeErrorConditions").ToUpper(CultureInfo.InvariantCulture)));
				this.unParsedCriteria.Add(
					new KeyValuePair<string, string>("LogAllDataParametersRead",
						xmlNodeReader.GetAttribute("LogAllDataParametersRead").ToUpper(CultureInfo.InvariantCulture)));
			}
			else
			{
				this.testModel.IncludeErrorConditions =
					(xmlNodeReader.GetAttribute("IncludeErrorConditions") == "True" ? true : false);
				this.testModel.LogAllDataParametersRead =
					(xmlNodeReader.GetAttribute("LogAllDataParametersRead") == "True" ? true : false);
			}
		}

		/// <summary>
		/// Parses the include error conditions.
		/// </summary>
		/// <param name="xmlNodeReader">The xml.</param>
		private void parseIncludeErrorConditions20(XmlTextReader xmlNodeReader)
		{
			// Both attributes are required here. If either is missing, ToUpper on null throws.
			this.unParsedCriteria.Add(
				new KeyValuePair<string, string>("ObdMonitoringError",
					xmlNodeReader.GetAttribute("ObdMonitoringError").ToUpper(CultureInfo.InvariantCulture)));
			this.unParsedCriteria.Add(
				new KeyValuePair<string, string>("LogAllDataParametersRead",
					xmlNodeReader.GetAttribute("LogAllDataParametersRead").ToUpper(CultureInfo.InvariantCulture)));
		}

		/// <summary>
		/// Parses the Summary Results Information criteria for proper Threshold evaluations.
		/// </summary>
		/// <param name="xmlNodeReader">The xml.</param>
		private void parseCriteria(XmlTextReader xmlNodeReader)
		{
			// human readable criteria

			string sHrCriteria = xmlNodeReader.GetAttribute("SummaryResultsAvailable");
			// Older logs carry the result in TestResult instead. The fallback is taken for both a
			// missing and an empty attribute.
			if (string.IsNullOrEmpty(sHrCriteria))
			{
				// Get v1.4.* criteria
				sHrCriteria = xmlNodeReader.GetAttribute("TestResult");
			}
			this.unParsedCriteria.Add(
				new KeyValuePair<string, string>(
				this.stringProvider.GetLocalizedStringForId("2342914334") /* "Final Test Result" */,
				sHrCriteria));

			string sErrorCylinders = xmlNodeReader.GetAttribute("ErrorCylinders");
			if (string.IsNullOrEmpty(sErrorCylinders))
			{
				// Get v1.4.* criteria
				sErrorCylinders = xmlNodeReader.GetAttribute("MissingCylinders");
			}
			// If neither attribute has a value, six zero entries are used so the criterion is
			// always present.
			if (string.IsNullOrEmpty(sErrorCylinders))
			{
				sErrorCylinders = "0, 0, 0, 0, 0, 0";
			}
			this.unParsedCriteria.Add(
				new KeyValuePair<string, string>(
				this.stringProvider.GetLocalizedStringForId("1179142094") /* "Error Cylinders" */,
				sErrorCylinders));

			// The remaining attributes are added as read, so a missing one is stored with a null
			// value. The order of these calls sets the order of the criteria.
			this.unParsedCriteria.Add(
				new KeyValuePair<string, string>(
				this.stringProvider.GetLocalizedStringForId("3540292402") /* "Engine RPM Missing" */,
				xmlNodeReader.GetAttribute("TachRpmFail")));
			this.unParsedCriteria.Add(
				new KeyValuePair<string, string>(
				this.stringProvider.GetLocalizedStringForId("2949722901") /* "Cam RPM Missing" */,
				xmlNodeReader.GetAttribute("CamRpmFail")));
			this.unParsedCriteria.Add(
				new KeyValuePair<string, string>(
				this.stringProvider.GetLocalizedStringForId("3836042368") /* "Cylinders Missing" */,
				xmlNodeReader.GetAttribute("CylinderFail")));
			this.unParsedCriteria.Add(
				new KeyValuePair<string, string>(
				this.stringProvider.GetLocalizedStringForId("1904110103") /* "Harware Cylinder Missing Count Error" */,
				xmlNodeReader.GetAttribute("HardwareCrankShaftCylinderMissingCountError")));
			this.unParsedCriteria.Add(
				new KeyValuePair<string, string>(
				this.stringProvider.GetLocalizedStringForId("3320180746") /* "Is EIL OBD ECM" */,
				xmlNodeReader.GetAttribute("IsEILOBDECM")));
			this.unParsedCriteria.Add(
				new KeyValuePair<string, string>(
				this.stringProvider.GetLocalizedStringForId("3172260984") /* "SB Timing Active" */,
				xmlNodeReader.GetAttribute("SBTimingActive")));
			this.unParsedCriteria.Add(
				new KeyValuePair<string, string>(
				this.stringProvider.GetLocalizedStringForId("4119940168") /* "Four Cylinder Halt Error Counter" */,
				xmlNodeReader.GetAttribute("FourCylinderHaltErrorCounter")));
			this.unParsedCriteria.Add(
				new KeyValuePair<string, string>(
				this.stringProvider.GetLocalizedStringForId("2888999108") /* "OBD Monitoring Error" */,
				xmlNodeReader.GetAttribute("OBDMonitoringError")));
			this.unParsedCriteria.Add(
				new KeyValuePair<string, string>(
				this.stringProvider.GetLocalizedStringForId("3319116274") /* "Cylinder Valve Halted While Valve Open" */,
				xmlNodeReader.GetAttribute("CylinderValveHaltedWhileValveOpen")));
			this.unParsedCriteria.Add(
				new KeyValuePair<string, string>(
				this.stringProvider.GetLocalizedStringForId("1641533032") /* "Error Data Monitoring Error" */,
				xmlNodeReader.GetAttribute("ErrorDataMonitoringError")));
			this.unParsedCriteria.Add(
				new KeyValuePair<string, string>(
				this.stringProvider.GetLocalizedStringForId("1210562273") /* "Data Monitoring Error" */,
				xmlNodeReader.GetAttribute("DataMonitoringError")));
			return;
		}

		/// <summary>
		/// Parses test time periods.
		/// </summary>
		private void parseTimePeriods()
		{
			// The total is rebuilt from the periods and is zero when no StartMonitor element was
			// seen. Any value set earlier by parseSystemHeaderElapsedTime is replaced.
			this.actualTestDurationParsed = TimeSpan.Zero;
			if (this.parsedActiveTimes != null)
			{
                foreach (TimePeriod p in this.parsedActiveTimes)
				{
					this.actualTestDurationParsed += p.Duration;
				}
			}

			return;
		}

		/// <summary>
		/// Parses the log to a string representation.
		/// </summary>
		/// <param name="logFileName">The log's file name to be parsed.</param>
		public void Parse(string logFileName)
		{
			this.parsedFileName = logFileName;
			// All steps below receive this same enumerator, so the order of the calls follows the
			// order of sections in the log.
			IEnumerator<string> l = TextParserUtilities.GetTextLines(logFileName);
			try
			{
			TextParserUtilities.IfNextXmlLineThenProcessWithMethod(
				this,
				l,
				"^[\t ]*<DocumentLog",
				new TextParserUtilities.ProcessElementMethod(ARADiagnosticDoc));
			TextParserUtilities.IfNextLogLineThenProcessWithMethod(
				this,
				l,
				"MagicKey",
				new TextParserUtilities.ProcessLineMethod(skipAnyLineThatDoesntBeginWithXmlDiagnosticHeader));
			TextParserUtilities.IfNextXmlLineThenProcessWithMethod(
				this,
				l,
				"^[\t ]*<DiagnosticHeader",
				new TextParserUtilities.ProcessElementMethod(parseSystemHeaderComment));
			TextParserUtilities.IfNextXmlLineThenProcessWithMethod(
				this,
				l,
				"^[\t ]*<HeaderLine",
				new TextParserUtilities.ProcessElementMethod(parseSystemHeaderCommentLines));
			TextParserUtilities.IfNextLineThenProcessWithMethod(
				this,
				l,
				"^[\t ]*<HeaderPanel",
				new TextParserUtilities.ProcessLineMethod(parsePanelSoftwareCommentLine));
			// The same pattern is passed twice in a row, with a different handler each time. This
			// lets the time and the elapsed-time handlers both run for HeaderPanelTime lines.
			TextParserUtilities.IfNextXmlLineThenProcessWithMethod(
				this,
				l,
				"^[\t ]*<HeaderPanelTime",
				new TextParserUtilities.ProcessElementMethod(parseSystemHeaderTime));
			TextParserUtilities.IfNextXmlLineThenProcessWithMethod(
				this,
				l,
				"^[\t ]*<HeaderPanelTime",
				new TextParserUtilities.ProcessElementMethod(parseSystemHeaderElapsedTime));
			TextParserUtilities.IfNextXmlLineThenProcessWithMethod(
				this,
				l,
				"^[\t ]*<SignalsMonitored",
				new TextParserUtilities.ProcessElementMethod(parseSystemHeaderSignalsMonitored));
			TextParserUtilities.IfNextXmlLineThenProcessWithMethod(
				this,
				l,
				"^[\t ]*<Device",
				new TextParserUtilities.ProcessElementMethod(parseDeviceInformation));
			// The end-of-log comment pattern appears twice, both before the criteria step and at
			// the end. parseIncludeErrorConditions20 can therefore run twice, appending its two
			// criteria again each time.
			TextParserUtilities.IfNextXmlLineThenProcessWithMethod(
				this,
				l,
				"^[\t ]*<!--ARA 2.0 Log End-->",
				new TextParserUtilities.ProcessElementMethod(parseIncludeErrorConditions20));
			TextParserUtilities.IfNextXmlLineThenProcessWithMethod(
				this,
				l,
				"^[\t ]*<Criteria",
				new TextParserUtilities.ProcessElementMethod(parseCriteria));
			TextParserUtilities.IfNextXmlLineThenProcessWithMethod(
				this,
				l,
				"No trip data received.  Diagnostic is switching to Mock data mode.",
				new TextParserUtilities.ProcessElementMethod(parseNoTripDataReceived));
			TextParserUtilities.IfNextXmlLineThenProcessWithMethod(
				this,
				l,
				"^[\t ]*<StartMonitor",
				new TextParserUtilities.ProcessElementMethod(parseStartMonitoring));
			TextParserUtilities.IfNextXmlLineThenProcessWithMethod(
				this,
				l,
				"^[\t ]*<StopEntry",
				new TextParserUtilities.ProcessElementMethod(parseStopEntry));
			TextParserUtilities.IfNextXmlLineThenProcessWithMethod(
				this,
				l,
				"^[\t ]*<StartEntry",
				new TextParserUtilities.ProcessElementMethod(parseStartEntry));
			TextParserUtilities.IfNextXmlLineThenProcessWithMethod(
				this,
				l,
				"^[\t ]*<!--ARA 2.0 Log End-->",
				new TextParserUtilities.ProcessElementMethod(parseIncludeErrorConditions20));
			TextParserUtilities.IfNextLineThenProcessWithMethod(
				this,
				l,
				Environment.NewLine,
				new TextParserUtilities.ProcessLineMethod(skipAnyLineThatDoesNotBeginWithXml));
			}
			finally
			{

			// The line enumerator is disposed before the totals are computed. parseTimePeriods
			// only reads fields and does not use the enumerator.
			l.Dispose();
			}
			// This must run last, so that every StartMonitor marker has already updated the
			// monitoring periods.
			parseTimePeriods();
		}

		/// <summary>
		/// Writes to a file.
		/// </summary>
		/// <param name="destinationFileName">Destination for the write.</param>
		public void WriteToFile(string destinationFileName)
		{
		}

		/// <summary>
		/// Parse no trip data log.
		/// </summary>
		/// <param name="xmlNodeReader">Data.</param>
		private void parseNoTripDataReceived(XmlTextReader xmlNodeReader)
		{
			// The localized text for "False" is stored as the value, so the report shows it in the
			// user's language. Like every header Add, a second occurrence throws.
			this.parsedHeaderData.Add(
				this.stringProvider.GetLocalizedStringForId("2182066708") /* "Trip Data Received" */,
				this.stringProvider.GetLocalizedStringForId("3508161429") /* "False" */);
		}

		/// <summary>
		/// Skips lines in the log that are not xml.
		/// </summary>
		/// <param name="o">TE as string.</param>
		private void skipAnyLineThatDoesNotBeginWithXml(string o)
		{
			// skip intermediate text lines preceeded by space
		}

		/// <summary>
		/// Skips lines in the log that are not xml.
		/// </summary>
		/// <param name="o">TE as string.</param>
		private void skipAnyLineThatDoesntBeginWithXmlDiagnosticHeader(string o)
		{
			// skip intermediate text lines which aren't xml
		}

		/// <summary>
		/// Parses data to be written to log as XML.
		/// </summary>
		/// <param name="sourceFileName">Log file to be parsed.</param>
		/// <returns>XML dump.</returns>
		public string FormatRawXML(string sourceFileName)
		{
            return null;
        }

		/// <summary>
		/// Writes header data log output.
		/// </summary>
		/// <param name="o">Data.</param>
		/// <returns>Log output.</returns>
		private string GetHeaderData(string o)
		{
            return null;
		}

		/// <summary>
		/// Parse summary results for log output.
		/// </summary>
		/// <param name="o">Data.</param>
		/// <param name="s">Data.</param>
		/// <returns>Log output.</returns>
		private string GetSummaryData(Dictionary<string, string> o, Dictionary<string, SampleData> s)
		{
            return null;
		}

		/// <summary>
		/// Gets parameter data.
		/// </summary>
		/// <param name="o">Data.</param>
		/// <param name="s">Data.</param>
		/// <returns>Log written string.</returns>
		private string GetParameterData(Dictionary<string, string> o, Dictionary<string, SampleData> s)
		{
            return null;
		}

		/// <summary>
		/// Gets labels used in log output.
		/// </summary>
		/// <param name="o">Data.</param>
		/// <param name="s">Data.</param>
		/// <returns>Log label.</returns>
		private string GetLabelValue(string o, string s)
		{
            return null;
        }

		/// <summary>
		/// Gets file values.
		/// </summary>
		/// <param name="o">Data.</param>
		/// <param name="s">Data.</param>
		/// <returns>True if successful.</returns>
		private string GetLabelValue(string o, bool s)
		{
            return null;
        }

		/// <summary>
		/// Parses log data to be logged.
		/// </summary>
		/// <param name="o">Data.</param>
		/// <returns>Log written string.</returns>
		private string GetParameterLabel(string o)
		{
            return null;
        }

		/// <summary>
		/// Gets test event times.
		/// </summary>
		/// <param name="o">Data.</param>
		/// <returns>Log written string time.</returns>
		private DateTime GetEventTime(DateTime o)
		{
            return DateTime.Now;
        }

		/// <summary>
		/// Gets time parsed from log.
		/// </summary>
		private void GetParsedSummaryInformation()
		{
        }
	}
}
