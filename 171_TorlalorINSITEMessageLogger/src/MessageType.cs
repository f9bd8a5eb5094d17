namespace Torlalor.INSITE.MessageLogger
{
    /// <summary>
    /// Kind of a logged message.
    /// </summary>
    public enum MessageType
    {
        Info,
        Diagnostic,
        Error,
        ERR,
        WRN,
        Severe,
        Critical,
        MON_GENERAL,
        L4
    }
}
