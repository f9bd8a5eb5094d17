namespace Torlalor.INSITE.MessageLogger
{
    /// <summary>
    /// Writes a message of a kind to the log file.
    /// </summary>
    public static class Logger
    {
        public static void Log(MessageType type, string message)
        {
            LogFile.Write(type.ToString(), message);
        }
    }
}
