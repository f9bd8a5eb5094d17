/*
 * Keeps a monitoring log in memory as XML and writes it out as one document. Each Add or Log call
 * builds an element and stores it, serialized without formatting, in the header, samples or events
 * section. Pause and removed-parameter notices go into samples, so they sit among the values in
 * the order they were logged. Save writes to the constructor's file name through SaveTo, which
 * parses every stored line again into a LogFile element with one child per section. A failed write
 * raises LowDiskSpace before the exception is passed on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Torlalor.INSITE.Kernel.MonitorServices.LogFiles
{
    /// <summary>
    /// A log kept in memory in three sections (header, samples, events) of XML elements, one a
    /// line, named as XmlLogNodeNames gives them. The logger appends the sections to its log file;
    /// Save and SaveTo write them as one document.
    /// </summary>
    internal class XmlLogfile : Logfile
    {
        private readonly string filename;
        private readonly LogFileSection header = new LogFileSection(XmlLogNodeNames.Header);
        private readonly LogFileSection samples = new LogFileSection(XmlLogNodeNames.Samples);
        private readonly LogFileSection events = new LogFileSection(XmlLogNodeNames.Events);

        public override event EventHandler LowDiskSpace;

        /// <param name="filename">The file Save writes to.</param>
        public XmlLogfile(string filename)
        {
            this.filename = filename;
        }

        public override IList<LogFileSection> Sections
        {
            // A new array is built on each call, in header, samples, events order, which is the
            // order the sections take in the saved document.
            get { return new[] { header, samples, events }; }
        }

        public override void LogData(IParameterValueLog data)
        {
            var sample = new XElement(XmlLogNodeNames.Sample,
                new XAttribute(XmlLogNodeNames.ParameterId, data.ParameterId),
                new XAttribute(XmlLogNodeNames.Timestamp, Timestamp(data.Timestamp)),
                new XAttribute(XmlLogNodeNames.SourceAddress, data.SourceAddress));
            // A null value leaves out the value attribute rather than writing an empty one, so a
            // missing value and an empty string stay distinct.
            if (data.Value != null)
            {
                sample.Add(new XAttribute(XmlLogNodeNames.ParameterValue, data.Value));
            }
            samples.Add(sample);
        }

        public override void AddHeaderInfo(string itemName, string itemValue)
        {
            header.Add(new XElement(XmlLogNodeNames.Comments, new XAttribute("name", itemName), itemValue));
        }

        public override void AddECUInformation(IDictionary<int, int> ecuInfo)
        {
            foreach (KeyValuePair<int, int> ecu in ecuInfo)
            {
                // Each pair becomes an ECU element whose attribute is the dictionary value,
                // written as the source address, and whose text is the key.
                header.Add(new XElement(XmlLogNodeNames.ECU, new XAttribute(XmlLogNodeNames.SourceAddress, ecu.Value), ecu.Key));
            }
        }

        public override void AddSample(int ecuId, int parameterId, object value, DateTime timestamp, int sourceAddress)
        {
            // Values become invariant-culture text, so 1.5 is written as "1.5" whatever the
            // machine's culture. A null stays null, and LogData then leaves out the attribute.
            LogData(new ParameterValueLog(parameterId, timestamp, sourceAddress, value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture)));
        }

        public override void AddLoggingResumedNotification(DateTime lastPausedTime, TimeSpan pauseDuration)
        {
            // Duration uses TimeSpan's own text; five seconds is written as 00:00:05.
            samples.Add(new XElement(XmlLogNodeNames.Pause,
                new XAttribute(XmlLogNodeNames.PauseTime, Timestamp(lastPausedTime)),
                new XAttribute(XmlLogNodeNames.Duration, pauseDuration)));
        }

        public override void AddEvent(int eventId, DateTime timestamp, string description)
        {
            // A null description is written as an empty attribute, since XAttribute does not
            // accept a null value.
            events.Add(new XElement(XmlLogNodeNames.Event,
                new XAttribute(XmlLogNodeNames.EventId, eventId),
                new XAttribute(XmlLogNodeNames.EventTimestamp, Timestamp(timestamp)),
                new XAttribute(XmlLogNodeNames.EventDescription, description ?? string.Empty)));
        }

        public override void AddParameterRemovedNotification(DateTime timestamp, int parameterId, int sourceAddress)
        {
            samples.Add(new XElement(XmlLogNodeNames.RemovedParameter,
                new XAttribute(XmlLogNodeNames.ParameterId, parameterId),
                new XAttribute(XmlLogNodeNames.SourceAddress, sourceAddress),
                new XAttribute(XmlLogNodeNames.Timestamp, Timestamp(timestamp))));
        }

        public override void AddStageInfo(Dictionary<string, Dictionary<string, string>> stageInfoDic)
        {
            foreach (KeyValuePair<string, Dictionary<string, string>> stage in stageInfoDic)
            {
                foreach (KeyValuePair<string, string> item in stage.Value)
                {
                    // Stage entries become header comments named stage.item. For example, stage
                    // Warmup with item Rpm gives the name Warmup.Rpm.
                    AddHeaderInfo(stage.Key + "." + item.Key, item.Value);
                }
            }
        }

        public override void AddPassFailInfo(Dictionary<string, string> passFailInfo)
        {
            foreach (KeyValuePair<string, string> item in passFailInfo)
            {
                AddHeaderInfo(item.Key, item.Value);
            }
        }

        public override void AddLoggerStartTime(string loggerStartTime)
        {
            header.Add(new XElement(XmlLogNodeNames.StartTime, loggerStartTime));
        }

        public override void Save()
        {
            SaveTo(filename);
        }

        /// <summary>Writes all sections as one document (LogFile, then each section's element).</summary>
        public override void SaveTo(string outputFileName)
        {
            // Lines() copies each section under its lock, so logging can go on while the copy is
            // parsed. Saving does not remove any lines from the sections.
            var document = new XElement(XmlLogNodeNames.LogFile,
                Sections.Select(section => new XElement(section.Name, section.Lines().Select(line => XElement.Parse(line)))));
            try
            {
                document.Save(outputFileName);
            }
            catch (IOException)
            {
                // The handler is copied to a local before the null check, so a subscriber leaving
                // in between cannot cause a call on null. The original exception is then rethrown.
                EventHandler handler = LowDiskSpace;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
                throw;
            }
        }

        private static string Timestamp(DateTime time)
        {
            // Timestamps carry no time zone and use millisecond precision on a 24-hour clock; a
            // time of day of 14:05:07.25 is written as 14:05:07.250 after the date part.
            return time.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture);
        }
    }
}
