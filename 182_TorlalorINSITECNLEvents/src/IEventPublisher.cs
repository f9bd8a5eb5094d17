namespace Torlalor.INSITE.CNL.Events
{
    using System;

    /// <summary>
    /// Publishes events to the subscribers of their ids, through the event facility every add-in
    /// of the process shares.
    /// </summary>
    public interface IEventPublisher
    {
        /// <summary>
        /// Publishes an event id (an enumeration value) without data, or, for any other object, the
        /// object itself as the data of the event whose id is its type.
        /// </summary>
        void Publish(object eventIdOrData);

        /// <summary>
        /// Publishes data under an event id.
        /// </summary>
        void Publish(object eventData, object eventId);

        /// <summary>
        /// Publishes a message under a numeric event id.
        /// </summary>
        void PublishEvent(int eventId, string message);

        /// <summary>
        /// Publishes a condition (an error or a warning message) under a numeric event id.
        /// </summary>
        void FireConditionEvent(int eventId, string message);

        /// <summary>
        /// Subscribes a subscriber's handler to an event id.
        /// </summary>
        void Subscribe(object subscriber, object eventId, Delegate handler);

        /// <summary>
        /// Removes a subscriber's handlers of an event id.
        /// </summary>
        void Unsubscribe(object subscriber, object eventId);
    }
}
