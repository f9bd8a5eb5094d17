using System;
using System.Linq;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45
{
    /// <summary>
    /// The communication layer's log: writes each message, with the service and category it comes
    /// from, to the shared message log. Messages without a type are errors; an exception among the
    /// arguments is written after the message.
    /// </summary>
    internal static class SbpLogger
    {
        public static void LogMessage(int messageId, MessageType type, string message, string service, string category)
        {
            Write(type, service, category, message);
        }

        public static void LogMessage(MessageType type, string format, string service, string category, params object[] args)
        {
            Write(type, service, category, Format(format, args));
        }

        public static void LogMessage(string format, string service, string category, params object[] args)
        {
            Write(MessageType.Error, service, category, Format(format, args));
        }

        private static string Format(string format, object[] args)
        {
            string message = args.Length == 0 ? format : string.Format(format, args);
            Exception exception = args.OfType<Exception>().FirstOrDefault();
            return exception == null ? message : message + " " + exception.Message;
        }

        private static void Write(MessageType type, string service, string category, string message)
        {
            Logger.Log(type, string.Format("{0}/{1}: {2}", service, category, message));
        }
    }
}
