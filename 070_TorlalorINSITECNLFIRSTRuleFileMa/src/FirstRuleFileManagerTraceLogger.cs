using System;
using System.Collections.Generic;
using System.IO;

namespace Torlalor.INSITE.CNL.FIRSTRuleFileManager
{
    /// <summary>
    /// Writes the rule-file manager's trace logs, one file a category (System.log, Diagnostic.log)
    /// in LogFolder, one time-stamped line an entry. A log is opened when first written to and
    /// stays open until CloseLogger. Logging never throws: a log that cannot be written is skipped.
    /// </summary>
    public static class FirstRuleFileManagerTraceLogger
    {
        private static readonly Dictionary<LogCategory, StreamWriter> Writers = new Dictionary<LogCategory, StreamWriter>();

        /// <summary>
        /// Torlalor\Logs\FIRSTRuleFileManager under the common application data folder.
        /// </summary>
        public static string LogFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Torlalor", "Logs", "FIRSTRuleFileManager"); }
        }

        public static void TryLog(LogCategory category, string message)
        {
            Write(category, message);
        }

        public static void TryLog(LogCategory category, Exception exception)
        {
            Write(category, exception.GetType().Name + ": " + exception.Message);
        }

        /// <summary>
        /// Logs the exception under the diagnostic code.
        /// </summary>
        public static void TryLog(LogCategory category, string diagnosticCode, Exception exception)
        {
            Write(category, diagnosticCode + " " + exception.GetType().Name + ": " + exception.Message);
        }

        public static void CloseLogger(LogCategory category)
        {
            lock (Writers)
            {
                StreamWriter writer;
                if (Writers.TryGetValue(category, out writer))
                {
                    Writers.Remove(category);
                    writer.Dispose();
                }
            }
        }

        private static void Write(LogCategory category, string message)
        {
            lock (Writers)
            {
                try
                {
                    StreamWriter writer;
                    if (!Writers.TryGetValue(category, out writer))
                    {
                        Directory.CreateDirectory(LogFolder);
                        writer = new StreamWriter(Path.Combine(LogFolder, category + ".log"), true) { AutoFlush = true };
                        Writers[category] = writer;
                    }
                    writer.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} {1}", DateTime.Now, message);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
