namespace Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45
{
    /// <summary>
    /// Kinds of request handled by the request processor.
    /// </summary>
    internal enum RequestType
    {
        SingleRead,
        SingleWrite,
        WriteToRawMemory,
        EraseToRawMemory,
        MultipleRead,
        MultipleWrite,
        ArrayRead,
        ArrayWrite,
        ProcedureExecution
    }
}
