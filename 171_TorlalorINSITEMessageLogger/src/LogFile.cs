using System;
using System.IO;

namespace Torlalor.INSITE.MessageLogger
{
    /// <summary>
    /// The one log file every logger of the suite writes to: Torlalor\Logs\Torlalor.log under the
    /// common application data folder, one time-stamped line a message.
    /// </summary>
    internal static class LogFile
    {
        private static readonly object syncObj = new object();

        internal static string FilePath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Torlalor", "Logs", "Torlalor.log");
            }
        }

        internal static void Write(string kind, string message)
        {
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, kind, message);
            lock (syncObj)
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                    File.AppendAllText(FilePath, line + Environment.NewLine);
                }
                catch (IOException)
                {
                    // A log that cannot be written must not stop the program.
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
