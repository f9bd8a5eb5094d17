using System;
using System.Collections.Generic;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.AftertreatmentSCDTest
{
    /// <summary>
    /// Carries an error logged through <see cref="Error"/>: its number (an EventIDs value) and text.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(int errorNumber, string description)
        {
            ErrorNumber = errorNumber;
            Description = description;
        }

        public int ErrorNumber { get; private set; }

        public string Description { get; private set; }
    }

    /// <summary>
    /// The log of the errors the test logs, one for the process: a handler added through any
    /// instance hears every error logged after it, through any instance.
    /// </summary>
    public class Error
    {
        public delegate void ErrorOccurredHandler(object sender, ErrorOccurredEventArgs e);

        private static readonly object sync = new object();
        private static readonly List<ErrorOccurredEventArgs> log = new List<ErrorOccurredEventArgs>();
        private static ErrorOccurredHandler errorOccurred;

        public event ErrorOccurredHandler ErrorOccurred
        {
            add { lock (sync) { errorOccurred += value; } }
            remove { lock (sync) { errorOccurred -= value; } }
        }

        /// <summary>
        /// Forgets the errors logged so far.
        /// </summary>
        public void ClearLog()
        {
            lock (sync)
            {
                log.Clear();
            }
        }

        /// <summary>
        /// Logs an error and tells the handlers.
        /// </summary>
        public void LogError(int errorNumber, string description)
        {
            ErrorOccurredEventArgs error = new ErrorOccurredEventArgs(errorNumber, description);
            ErrorOccurredHandler handlers;
            lock (sync)
            {
                log.Add(error);
                handlers = errorOccurred;
            }
            Logger.Log(MessageType.Error, string.Format("{0} ({1}): {2}", GetType().FullName, errorNumber, description));
            if (handlers != null)
            {
                handlers(this, error);
            }
        }
    }
}
