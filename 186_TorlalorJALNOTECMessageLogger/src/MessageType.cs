namespace Torlalor.JALNOTEC.MessageLogger
{
    /// <summary>
    /// Kind of a message the JALNOTEC parts log.
    /// </summary>
    public enum MessageType
    {
        Debug,
        Information,
        Warning,
        Error
    }
}
