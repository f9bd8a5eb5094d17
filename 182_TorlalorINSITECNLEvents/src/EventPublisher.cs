/*
 * Keeps one static list of subscriptions that every instance reads and changes under a lock on
 * that list. Add records each entry with the instance that made it, so that removal by handler or
 * UnsubscribeAll touches only that instance's entries. Publish copies the entries whose id equals
 * the event id, then hands each one to Deliver. Deliver picks the call by the handler's shape.
 */
namespace Torlalor.INSITE.CNL.Events
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.ExceptionServices;

    /// <summary>
    /// The event facility of the process: every publisher and subscriber works on one list of
    /// subscriptions, so an event published through any instance reaches the handlers subscribed
    /// through any other. Handlers run on the publishing thread, in the order they subscribed.
    /// </summary>
    public class EventPublisher : IEventPublisher, IEventSubscriber
    {
        /// <summary>
        /// One subscription; Subscriber is null for entries added without a subscriber object.
        /// </summary>
        private sealed class Subscription
        {
            public EventPublisher Owner;
            public object Subscriber;
            public object EventId;
            public Delegate Handler;
        }

        private static readonly List<Subscription> subscriptions = new List<Subscription>();

        public void Publish(object eventIdOrData)
        {
            if (eventIdOrData == null)
            {
                throw new ArgumentNullException("eventIdOrData");
            }

            // An enum value is the id with no data; any other object is the data, keyed by its
            // exact runtime type. So publishing a ConnectionEstablishedEventArgs reaches the
            // ConnectionEstablished handlers, but an object of a derived type would not.
            if (eventIdOrData is Enum)
            {
                Publish(EventArgs.Empty, eventIdOrData);
            }
            else
            {
                Publish(eventIdOrData, eventIdOrData.GetType());
            }
        }

        public void Publish(object eventData, object eventId)
        {
            if (eventId == null)
            {
                throw new ArgumentNullException("eventId");
            }

            // The matches are copied under the lock and called outside it, so a handler can
            // subscribe or unsubscribe without changing the list being walked. A handler that
            // throws stops delivery to the handlers after it.
            List<Subscription> receivers = new List<Subscription>();
            lock (subscriptions)
            {
                // Ids match by boxed Equals, so both the type and the value must agree. A
                // subscription to an enum value whose number is 3 does not receive PublishEvent(3,
                // ...), because the int 3 is not equal to the enum value.
                receivers.AddRange(subscriptions.FindAll(s => s.EventId.Equals(eventId)));
            }

            foreach (Subscription subscription in receivers)
            {
                Deliver(subscription.Handler, eventData);
            }
        }

        public void PublishEvent(int eventId, string message)
        {
            Publish(message, eventId);
        }

        public void FireConditionEvent(int eventId, string message)
        {
            Publish(message, eventId);
        }

        public void Subscribe(object subscriber, object eventId, Delegate handler)
        {
            Add(subscriber, eventId, handler);
        }

        public void Unsubscribe(object subscriber, object eventId)
        {
            lock (subscriptions)
            {
                // Works across all instances. A null subscriber removes the entries added through
                // the two-argument Subscribe or the events.
                subscriptions.RemoveAll(s => Equals(s.Subscriber, subscriber) && s.EventId.Equals(eventId));
            }
        }

        public void Subscribe(object eventId, EventHandler handler)
        {
            Add(null, eventId, handler);
        }

        public void Subscribe<T>(object eventId, EventHandler<T> handler)
        {
            Add(null, eventId, handler);
        }

        public void Unsubscribe(object eventId, Delegate handler)
        {
            lock (subscriptions)
            {
                // Removes only the entries added through this instance whose delegate equals the
                // one given (same target and method).
                subscriptions.RemoveAll(s => s.Owner == this && s.EventId.Equals(eventId) && s.Handler.Equals(handler));
            }
        }

        public void UnsubscribeAll()
        {
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => s.Owner == this);
            }
        }

        public event Proxies.ConnectionEstablishedHandler ConnectionEstablished
        {
            add { Add(null, typeof(Proxies.ConnectionEstablishedEventArgs), value); }
            // Removal goes through Unsubscribe, so it removes only what this instance added.
            remove { Unsubscribe(typeof(Proxies.ConnectionEstablishedEventArgs), value); }
        }

        public event Proxies.ConnectionTerminatedHandler ConnectionTerminated
        {
            add { Add(null, typeof(Proxies.ConnectionTerminatedEventArgs), value); }
            remove { Unsubscribe(typeof(Proxies.ConnectionTerminatedEventArgs), value); }
        }

        private void Add(object subscriber, object eventId, Delegate handler)
        {
            if (eventId == null)
            {
                throw new ArgumentNullException("eventId");
            }

            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }

            lock (subscriptions)
            {
                subscriptions.Add(new Subscription { Owner = this, Subscriber = subscriber, EventId = eventId, Handler = handler });
            }
        }

        /// <summary>
        /// Calls a handler (sender, data) with the publisher as sender. A handler whose data
        /// parameter does not take the published data is not a handler of this event and is passed
        /// over; a plain EventHandler gets EventArgs.Empty for data that is no EventArgs.
        /// </summary>
        private void Deliver(Delegate handler, object eventData)
        {
            EventHandler plain = handler as EventHandler;
            if (plain != null)
            {
                plain(this, eventData as EventArgs ?? EventArgs.Empty);
                return;
            }

            // Any delegate other than a plain EventHandler must take exactly (sender, data).
            ParameterInfo[] parameters = handler.Method.GetParameters();
            if (parameters.Length != 2)
            {
                return;
            }

            Type dataType = parameters[1].ParameterType;
            // Null data reaches only handlers whose data parameter is not a value type.
            if (eventData == null ? dataType.IsValueType : !dataType.IsInstanceOfType(eventData))
            {
                return;
            }

            try
            {
                handler.DynamicInvoke(this, eventData);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the handler's own exception with its stack trace, instead of the
                // reflection wrapper.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
