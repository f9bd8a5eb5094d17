using System;
using System.Globalization;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.AdefSystemLeakTest
{
    /// <summary>
    /// How an error the logic reports bears on the test: active while the test runs or starts.
    /// </summary>
    public enum AdefSystemLeakTestErrorSeverity
    {
        active
    }

    /// <summary>
    /// An error the logic reports to its page through ErrorOccurred: its severity, the message
    /// for the user, a description of the cause and the exception behind it.
    /// </summary>
    public class AdefSystemLeakTestError
    {
        public AdefSystemLeakTestError(AdefSystemLeakTestErrorSeverity severity, string message, string description, Exception exception)
        {
            Severity = severity;
            Message = message;
            Description = description;
            Exception = exception;
        }

        public AdefSystemLeakTestErrorSeverity Severity { get; private set; }

        public string Message { get; private set; }

        public string Description { get; private set; }

        public Exception Exception { get; private set; }

        /// <summary>
        /// The message, then the description, as an error display shows them.
        /// </summary>
        public override string ToString()
        {
            return string.IsNullOrEmpty(Description) ? Message : Message + Environment.NewLine + Description;
        }
    }

    /// <summary>
    /// Describes an exception for an error report.
    /// </summary>
    public static class ErrorGenerator
    {
        public static string GenerateExceptionError(Exception exception)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}: {1}", exception.GetType().Name, exception.Message);
        }
    }

    /// <summary>
    /// The add-in's error log: each entry goes to the product's log file as an error.
    /// </summary>
    public sealed class ErrorLogManager
    {
        private static readonly ErrorLogManager instance = new ErrorLogManager();

        private ErrorLogManager()
        {
        }

        public static ErrorLogManager Instance
        {
            get { return instance; }
        }

        public void Create(string message)
        {
            Logger.Log(MessageType.Error, message);
        }
    }
}
