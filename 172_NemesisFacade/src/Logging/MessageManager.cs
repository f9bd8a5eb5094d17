using System.Reflection;
using Torlalor.INSITE.MessageLogger;

namespace NemesisCommunicationsFacade.Logging
{
    /// <summary>
    /// Writes trace messages to the suite's log, each with its category: the entry of a member, and
    /// the messages that follow it under the label memberEntry returned.
    /// </summary>
    public static class MessageManager
    {
        /// <summary>
        /// Logs that a member was entered (with the object it runs on) and returns the member's
        /// label (Type.Member).
        /// </summary>
        public static string memberEntry(MethodBase method, object instance, MessageType messageType, LogCategory category)
        {
            string label = method == null ? string.Empty
                : (method.DeclaringType == null ? method.Name : method.DeclaringType.Name + "." + method.Name);
            logMessage(instance == null ? label : label + ": " + instance, messageType, category);
            return label;
        }

        public static void logMessage(string message, MessageType messageType, LogCategory category)
        {
            MessageLog.Instance.WriteMessage(category + " " + message, messageType);
        }
    }
}
