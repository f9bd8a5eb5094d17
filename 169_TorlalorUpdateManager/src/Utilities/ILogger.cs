/*
 * Declares a log that is opened (with or without a name), written and closed. Entries are text, a
 * format with arguments, or an exception, and each is tagged with its sender.
 */
using System;

namespace Torlalor.UpdateManager.Utilities
{
    /// <summary>The process-wide log that <see cref="Logger"/> writes.</summary>
    public interface ILogger
    {
        bool FlushEveryEntry { get; set; }

        void OpenLogger();

        void OpenLogger(string logName);

        void CloseLogger();

        void Log(object sender, string message);

        void Log(object sender, string format, params object[] arguments);

        void Log(object sender, Exception exception);

        /// <summary>
        /// Each TryLog overload mirrors a Log overload but returns a bool.
        /// </summary>
        bool TryLog(object sender, string message);

        bool TryLog(object sender, string format, params object[] arguments);

        bool TryLog(object sender, Exception exception);
    }
}
