namespace Torlalor.JALNOTEC.CNL.Common
{
    /// <summary>
    /// The ids of the events the JALNOTEC add-ins publish and subscribe to through the common event
    /// publisher.
    /// </summary>
    public enum EventIDs
    {
        None = 0,
        MsgLogMessageLoggerAvailable,
        UserInput,
        OperationCanceledUserShutdown
    }
}
