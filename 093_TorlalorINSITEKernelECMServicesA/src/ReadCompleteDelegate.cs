namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Tells that a read of a monitored parameter or group completed, with its result.</summary>
    public delegate void ReadCompleteDelegate(int requestId, bool requestSuccessful, object result);
}
