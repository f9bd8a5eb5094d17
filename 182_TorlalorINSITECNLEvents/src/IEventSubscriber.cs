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
    }
}
