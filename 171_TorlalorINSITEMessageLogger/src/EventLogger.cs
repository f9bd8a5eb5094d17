namespace Torlalor.INSITE.MessageLogger
{
    /// <summary>
    /// Writes an event of a kind to the log file.
    /// </summary>
    public static class EventLogger
    {
        public static void WriteToLogEvent(MessageType type, string message)
        {
            LogFile.Write(type.ToString(), message);
        }
    }
}
