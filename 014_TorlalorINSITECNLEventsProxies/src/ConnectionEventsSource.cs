/*
 * Subscribes to one IConnection's status changes when built and passes them on.
 * ConnectionEstablished raises ConnectionEstablished. ConnectionTerminated raises
 * ConnectionTerminated and then calls ConnectionInterrupted on every advised sink. Losing the
 * datalink or the ECU only interrupts the sinks. ConnectionReestablished calls ConnectionRestored
 * on them, and any other status is ignored. Sinks live in a cookie-keyed dictionary under a lock
 * on that dictionary. Dispose detaches the handler, so later status changes of the connection
 * reach neither the events nor the sinks.
 */
namespace Torlalor.INSITE.CNL.Events.Proxies
{
    using System;
    using System.Collections.Generic;
    using CONMANEVENTSLib;
    using Torlalor.INSITE.Kernel.ECMServicesAPI;

    /// <summary>
    /// The connection manager's events of one kernel connection: turns the connection's status
    /// changes into ConnectionEstablished and ConnectionTerminated, and calls the advised
    /// IConnectionLostEvents sinks (a ConnectionLostEventsProxy, or an add-in model that is a sink
    /// itself): ConnectionInterrupted when the connection ends or loses its datalink or ECU,
    /// ConnectionRestored when it is established again.
    /// </summary>
    public class ConnectionEventsSource : IDisposable
    {
        private readonly IConnection connection;

        /// <summary>
        /// Advised sinks by cookie; Advise, Unadvise and the snapshot in CallSinks all lock this
        /// dictionary.
        /// </summary>
        private readonly Dictionary<int, IConnectionLostEvents> sinks = new Dictionary<int, IConnectionLostEvents>();

        /// <summary>
        /// The last cookie handed out; it only grows, so a cookie freed by Unadvise is not issued
        /// again.
        /// </summary>
        private int lastCookie;

        public ConnectionEventsSource(IConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }

            this.connection = connection;
            this.connection.ConnectionStatusChanged += this.OnConnectionStatusChanged;
        }

        public event ConnectionEstablishedHandler ConnectionEstablished;

        public event ConnectionTerminatedHandler ConnectionTerminated;

        /// <summary>
        /// Adds a sink; the cookie returned takes it off again (Unadvise).
        /// </summary>
        public int Advise(IConnectionLostEvents sink)
        {
            if (sink == null)
            {
                throw new ArgumentNullException("sink");
            }

            lock (this.sinks)
            {
                // Pre-increment means cookie 0 is never issued: the first Advise stores under 1
                // and returns 1, the next under 2, even if 1 was unadvised meanwhile.
                this.sinks[++this.lastCookie] = sink;
                return this.lastCookie;
            }
        }

        public void Unadvise(int cookie)
        {
            lock (this.sinks)
            {
                // An unknown or already removed cookie is simply not found; no exception.
                this.sinks.Remove(cookie);
            }
        }

        public void Dispose()
        {
            // Only detaches from the connection; advised sinks and event subscribers stay
            // referenced.
            this.connection.ConnectionStatusChanged -= this.OnConnectionStatusChanged;
        }

        private void OnConnectionStatusChanged(object sender, ConnectionStatusEventArgs e)
        {
            switch (e.Status)
            {
                case ConnectionStatus.ConnectionEstablished:
                    this.ConnectionEstablished?.Invoke(this, new ConnectionEstablishedEventArgs(e.ConnectionId));
                    break;
                case ConnectionStatus.ConnectionTerminated:
                    this.ConnectionTerminated?.Invoke(this, new ConnectionTerminatedEventArgs(e.ConnectionId));
                    // Subscribers to ConnectionTerminated hear of the end before the sinks are
                    // told of the interruption.
                    this.CallSinks(true);
                    break;
                case ConnectionStatus.ConnectionToDatalinkLost:
                case ConnectionStatus.ConnectionToECULost:
                    this.CallSinks(true);
                    break;
                case ConnectionStatus.ConnectionReestablished:
                    this.CallSinks(false);
                    break;
            }
        }

        private void CallSinks(bool interrupted)
        {
            List<IConnectionLostEvents> current;
            lock (this.sinks)
            {
                // A copy taken under the lock, so sinks are called without holding it and may
                // Advise or Unadvise from inside their callback without breaking the enumeration.
                current = new List<IConnectionLostEvents>(this.sinks.Values);
            }

            foreach (IConnectionLostEvents sink in current)
            {
                if (interrupted)
                {
                    // A sink that throws ends the loop, so sinks later in the copy are not called
                    // for this change.
                    sink.ConnectionInterrupted();
                }
                else
                {
                    sink.ConnectionRestored();
                }
            }
        }
    }
}
