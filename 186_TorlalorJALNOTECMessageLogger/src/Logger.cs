namespace Torlalor.JALNOTEC.MessageLogger
{
    using Torlalor.INSITE.MessageLogger;

    /// <summary>
    /// Writes messages to the suite's log file (the INSITE message logger's).
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// Logs that the given object starts logging.
        /// </summary>
        public static void Create(object owner)
        {
            LogFile.Write(MessageType.Information.ToString(), "Logger created for " + (owner == null ? "(none)" : owner.GetType().FullName));
        }

        public static void Info(string message)
        {
            LogMessage(message, MessageType.Information);
        }

        public static void LogMessage(string message, MessageType type)
        {
            LogFile.Write(type.ToString(), message);
        }
    }
}
