namespace Torlalor.UpdateManager
{
    /// <summary>Keys of log messages in LogMessages.resx.</summary>
    public static class LoggingConstants
    {
        public const string JSONWRITER_ERROR = "JSONWRITER_ERROR";
    }
}
