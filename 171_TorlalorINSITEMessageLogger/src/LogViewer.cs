namespace Torlalor.INSITE.MessageLogger
{
    /// <summary>
    /// Writes lines to the log file.
    /// </summary>
    public class LogViewer
    {
        public void Log(string message, LogLevel level)
        {
            LogFile.Write(level.ToString(), message);
        }
    }
}
