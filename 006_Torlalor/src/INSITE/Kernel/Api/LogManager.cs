using System.Globalization;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.Api
{
    /// <summary>
    /// The kernel's message logger: writes a message, given by its number in the kernel's message
    /// table, to the log. The table is not here, so a message is written as its number ("#1312").
    /// </summary>
    public class LogManager
    {
        public void AddMessage(object source, MessageType type, int messageId)
        {
            Logger.Log(type, (source == null ? string.Empty : source.GetType().Name + ": ") + "#" + messageId.ToString(CultureInfo.InvariantCulture));
        }
    }
}
