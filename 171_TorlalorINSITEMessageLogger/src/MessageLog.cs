namespace Torlalor.INSITE.MessageLogger
{
    /// <summary>
    /// The message log of the process: writes messages to the log file.
    /// </summary>
    public sealed class MessageLog
    {
        private static readonly MessageLog instance = new MessageLog();

        private MessageLog()
        {
        }

        public static MessageLog Instance
        {
            get { return instance; }
        }

        public void WriteMessage(string message)
        {
            WriteMessage(message, MessageType.Info);
        }

        public void WriteMessage(string message, MessageType type)
        {
            LogFile.Write(type.ToString(), message);
        }

        /// <summary>Logs an error with the place it came from.</summary>
        public static void AddError(string source, string message)
        {
            LogFile.Write(MessageType.Error.ToString(), source + ": " + message);
        }
    }
}
