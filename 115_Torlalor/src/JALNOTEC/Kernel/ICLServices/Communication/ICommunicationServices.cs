namespace Torlalor.JALNOTEC.Kernel.ICLServices.Communication
{
    /// <summary>
    /// Entry point to the pre-GTIS4.5 communication layer.
    /// </summary>
    public interface ICommunicationServices
    {
        IConnector Connector { get; }
    }
}
