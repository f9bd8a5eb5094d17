/*
 * Holds a kernel message's source, text and message type, fixed at construction, and prints as its
 * text alone.
 */
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.Utilities
{
    /// <summary>A message of the kernel, named with its source and kind.</summary>
    public class LocalizableString
    {
        public LocalizableString(string source, string text, MessageType type)
        {
            Source = source;
            Text = text;
            Type = type;
        }

        public string Source { get; private set; }

        public string Text { get; private set; }

        public MessageType Type { get; private set; }

        /// <summary>
        /// Source and type are left out, so two messages with the same text print alike.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }
    }
}
