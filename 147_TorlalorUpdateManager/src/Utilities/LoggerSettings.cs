using System;

namespace Torlalor.UpdateManager.Utilities
{
    /// <summary>The logger's settings, read from Logger.xml by XmlSerializer (root element LoggerSettings).</summary>
    [Serializable]
    public struct LoggerSettings
    {
        /// <summary>Append to an existing log instead of starting a new one.</summary>
        public bool Append;

        public bool LogToConsole;

        public bool LogToDebugger;

        /// <summary>Write the log file in the settings folder.</summary>
        public bool LogToFile;

        /// <summary>Put the start time in the log file's name.</summary>
        public bool TimeStampedFileName;
    }
}
