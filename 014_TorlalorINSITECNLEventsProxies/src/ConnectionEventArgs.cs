namespace Torlalor.INSITE.CNL.Events.Proxies
{
    using System;

    /// <summary>
    /// Handles the connection manager's ConnectionEstablished event.
    /// </summary>
    public delegate void ConnectionEstablishedHandler(object sender, ConnectionEstablishedEventArgs e);

    /// <summary>
    /// Handles the connection manager's ConnectionTerminated event.
    /// </summary>
    public delegate void ConnectionTerminatedHandler(object sender, ConnectionTerminatedEventArgs e);

    /// <summary>
    /// A connection to the ECMs has been established.
    /// </summary>
    public sealed class ConnectionEstablishedEventArgs : EventArgs
    {
        public ConnectionEstablishedEventArgs(int connectionId)
        {
            this.ConnectionId = connectionId;
        }

        public int ConnectionId { get; private set; }
    }

    /// <summary>
    /// A connection to the ECMs has been terminated.
    /// </summary>
    public sealed class ConnectionTerminatedEventArgs : EventArgs
    {
        public ConnectionTerminatedEventArgs(int connectionId)
        {
            this.ConnectionId = connectionId;
        }

        public int ConnectionId { get; private set; }
    }
}
