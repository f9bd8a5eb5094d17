using System;
using System.Diagnostics;
using System.IO;

namespace NemesisCore
{
    /// <summary>
    /// The simulator's trace log. Every entry goes to Trace; once the debug trace log is enabled
    /// it is also written to NemesisPCLTrace.log in the temporary folder.
    /// </summary>
    public static class NemesisPCLTraceMessage
    {
        private static readonly object syncObj = new object();
        private static TextWriterTraceListener logListener;

        public static void EnableDebugTraceLog()
        {
            lock (syncObj)
            {
                if (logListener == null)
                {
                    logListener = new TextWriterTraceListener(Path.Combine(Path.GetTempPath(), "NemesisPCLTrace.log"), "NemesisPCLTrace");
                    Trace.Listeners.Add(logListener);
                    Trace.AutoFlush = true;
                }
            }
        }

        public static void UpdateLog(string sender, string message)
        {
            Trace.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture) + " " + message, sender);
        }
    }
}
