namespace Torlalor.INSITE.CNL.Events
{
    using System;

    /// <summary>
    /// Subscribes handlers to the events published through the shared event facility.
    /// </summary>
    public interface IEventSubscriber
    {
        void Subscribe(object eventId, EventHandler handler);

        void Subscribe<T>(object eventId, EventHandler<T> handler);

        void Unsubscribe(object eventId, Delegate handler);

        /// <summary>
        /// Removes every subscription made through this subscriber.
        /// </summary>
        void UnsubscribeAll();

        /// <summary>
        /// The shell's connection to the ECMs has been established (published as its event args).
        /// </summary>
        event Proxies.ConnectionEstablishedHandler ConnectionEstablished;

        /// <summary>
        /// The shell's connection to the ECMs has been terminated (published as its event args).
        /// </summary>
        event Proxies.ConnectionTerminatedHandler ConnectionTerminated;
    }
}
