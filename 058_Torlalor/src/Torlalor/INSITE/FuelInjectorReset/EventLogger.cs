using System.Collections.Generic;

namespace Torlalor.INSITE.FuelInjectorReset
{
    public enum MessageType { Error, Information, Debug }

    public static class MessageConstant
    {
        /// <summary>
        /// The event source of the fuel injector reset.
        /// </summary>
        public const string EventSourceFir = "FuelInjectorReset";
    }

    /// <summary>
    /// Writes events by source to the suite's log file; a source is made once before its first
    /// event.
    /// </summary>
    public static class EventLogger
    {
        private static readonly HashSet<string> sources = new HashSet<string>();

        public static bool IsSourceExist(string source)
        {
            lock (sources)
            {
                return sources.Contains(source);
            }
        }

        public static void CreateNewEventSource(string source)
        {
            lock (sources)
            {
                sources.Add(source);
            }
        }

        public static void WriteEventLog(MessageType type, string source, string message)
        {
            Torlalor.INSITE.MessageLogger.LogFile.Write(type.ToString(), source + ": " + message);
        }
    }
}
