using System.Runtime.InteropServices;

namespace CONMANCLIENTATTRIBUTESLib
{
    /// <summary>
    /// The kind of a connection as the connection manager's clients know it: a simulator
    /// connection is a virtual ECM.
    /// </summary>
    [ComVisible(true)]
    public enum ConnectionType
    {
        Physical,
        VirtualEcm,
        Image
    }

    /// <summary>
    /// A connection of the connection manager, by its kind.
    /// </summary>
    [ComVisible(true)]
    public interface IConnection
    {
        ConnectionType Type { get; }
    }
}
