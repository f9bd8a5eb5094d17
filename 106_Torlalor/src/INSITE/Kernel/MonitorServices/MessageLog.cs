using System;

namespace Torlalor.INSITE.MessageLogger
{
    /// <summary>How much a message matters: Normal messages are always logged.</summary>
    public enum Level1Setting
    {
        Normal,
        Detailed
    }

    /// <summary>How much a message matters: Verbose messages tell of each step.</summary>
    public enum Level2Setting
    {
        Normal,
        Verbose
    }
}

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    using Torlalor.INSITE.MessageLogger;

    /// <summary>
    /// Writes the monitor services' entries to the shared message log, each with the kind of object
    /// it comes from.
    /// </summary>
    internal static class MessageLog
    {
        public static void WriteEntry(object source, string message, MessageType type, Enum level)
        {
            Torlalor.INSITE.MessageLogger.MessageLog.Instance.WriteMessage(source.GetType().Name + ": " + message, type);
        }
    }
}
