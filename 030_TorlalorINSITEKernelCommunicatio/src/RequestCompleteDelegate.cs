namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    /// <summary>
    /// Tells the caller of an asynchronous read that its request was processed, whether it
    /// succeeded, and the result (the value or values read, or the error).
    /// </summary>
    public delegate void RequestCompleteDelegate(int requestId, bool processingSuccessful, object result);
}
