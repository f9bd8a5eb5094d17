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
    }
}
