namespace Torlalor.JALNOTEC.MessageLogger
{
    using Torlalor.INSITE.MessageLogger;

    /// <summary>
    /// Writes a message of a sender to the suite's log file (the INSITE message logger's).
    /// </summary>
    public static class EventLogger
    {
        public static void LogMessage(object sender, MessageType type, string message)
        {
            LogFile.Write(type.ToString(), (sender == null ? string.Empty : sender.GetType().Name + ": ") + message);
        }
    }
}
