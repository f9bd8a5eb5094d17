using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.DataServices
{
    /// <summary>Writes a caught exception's message to the log, with where it was caught.</summary>
    internal static class ExceptionLogger
    {
        public static void LogException(string source, string message)
        {
            Logger.Log(MessageType.Error, source + ": " + message);
        }
    }
}
