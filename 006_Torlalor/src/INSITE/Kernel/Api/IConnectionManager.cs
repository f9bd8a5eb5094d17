namespace Torlalor.INSITE.Kernel.Api
{
    /// <summary>
    /// The connection to the feature's ECM.
    /// </summary>
    public interface IConnectionManager
    {
        bool IsConnected { get; }

        /// <summary>
        /// Connects again when the connection is not connected; whether it is connected after.
        /// </summary>
        bool TryConnect();
    }
}
