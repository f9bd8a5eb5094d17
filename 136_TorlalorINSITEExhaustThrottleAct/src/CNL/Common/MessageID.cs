namespace Torlalor.CNL.Common
{
    /// <summary>
    /// The message files a message is looked up in.
    /// </summary>
    public enum MessageFiles
    {
        /// <summary>
        /// The application's own messages (the add-in's texts).
        /// </summary>
        APPLICATION
    }

    /// <summary>
    /// A message of a message file: its number and the argument its text takes.
    /// </summary>
    public class MessageID
    {
        public MessageID(int number, string argument, MessageFiles file)
        {
            Number = number;
            Argument = argument;
            File = file;
        }

        public int Number { get; }

        public string Argument { get; }

        public MessageFiles File { get; }
    }
}
