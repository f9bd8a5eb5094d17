using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    /// <summary>A section of a log file: the lines logged to it and not yet removed.</summary>
    internal class LogFileSection
    {
        private readonly List<string> data = new List<string>();
        private int written;

        public LogFileSection(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>The lines held; read it under a lock on the section.</summary>
        public List<string> Data
        {
            get { return data; }
        }

        public void Add(XElement element)
        {
            lock (this)
            {
                data.Add(element.ToString(SaveOptions.DisableFormatting));
            }
        }

        public List<string> Lines()
        {
            lock (this)
            {
                return new List<string>(data);
            }
        }

        /// <summary>Writes the lines held.</summary>
        public void WriteTo(TextWriter writer)
        {
            lock (this)
            {
                data.ForEach(writer.WriteLine);
                written = data.Count;
            }
        }

        /// <summary>Removes the lines written last (lines logged since stay).</summary>
        public void RemoveData()
        {
            lock (this)
            {
                data.RemoveRange(0, written);
                written = 0;
            }
        }
    }

    /// <summary>A parameter value as it is logged.</summary>
    internal interface IParameterValueLog
    {
        int ParameterId { get; }

        System.DateTime Timestamp { get; }

        int SourceAddress { get; }

        string Value { get; }
    }

    internal class ParameterValueLog : IParameterValueLog
    {
        public ParameterValueLog(int parameterId, System.DateTime timestamp, int sourceAddress, string value)
        {
            ParameterId = parameterId;
            Timestamp = timestamp;
            SourceAddress = sourceAddress;
            Value = value;
        }

        public int ParameterId { get; private set; }

        public System.DateTime Timestamp { get; private set; }

        public int SourceAddress { get; private set; }

        public string Value { get; private set; }
    }
}
