using System.IO;
using Torlalor.INSITE.Kernel;
using Torlalor.INSITE.MessageLogger;

namespace EcmConfiguration
{
    /// <summary>
    /// Writes the data object model's messages to the suite's one log file.
    /// </summary>
    internal class DataLogger
    {
        private string systemFilesPath;

        /// <summary>The folder the log is written to.</summary>
        public string GetSystemFilesPath(IKernel kernel)
        {
            this.systemFilesPath = Path.GetDirectoryName(LogFile.FilePath);
            return this.systemFilesPath;
        }

        public void Log(string message, MessageType type)
        {
            MessageLog.Instance.WriteMessage(message, type);
        }
    }
}
