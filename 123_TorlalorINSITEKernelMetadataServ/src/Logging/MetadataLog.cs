using System;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.MetadataServices.Logging
{
    /// <summary>
    /// Writes the metadata services' statements to the message log, each with the id of the place
    /// that wrote it.
    /// </summary>
    internal class MetadataLog
    {
        public void LogStatement(Guid id, MessageType type, string message)
        {
            Logger.Log(type, string.Format("{0} {1}", id, message));
        }

        public void LogException(Guid id, Exception exception)
        {
            Logger.Log(MessageType.Error, string.Format("{0} {1}", id, exception));
        }
    }
}
