namespace Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45
{
    /// <summary>
    /// Tells the caller of an asynchronous request that it was processed, whether it succeeded,
    /// and its result (the value or values read).
    /// </summary>
    public delegate void RequestCompleteDelegate(int requestId, bool processingSuccessful, object result);
}
