namespace Torlalor.INSITE.MessageLogger
{
    /// <summary>
    /// Level of a line written through LogViewer.
    /// </summary>
    public enum LogLevel
    {
        ERROR
    }
}
