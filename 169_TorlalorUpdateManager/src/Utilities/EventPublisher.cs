using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Torlalor.UpdateManager.Utilities
{
    /// <summary>
    /// Keeps the subscribers of a set of events, one delegate per event key, and raises them.
    /// A remoting object, so that subscribers in other processes can be called back.
    /// </summary>
    /// <typeparam name="T">The key that names each event.</typeparam>
    public abstract class EventPublisher<T> : DisposableMarshalByRefObject
    {
        private readonly Dictionary<T, Delegate> subscribers = new Dictionary<T, Delegate>();

        protected void AddEventSubscriber(T eventName, Delegate subscriber)
        {
            lock (subscribers)
            {
                subscribers.TryGetValue(eventName, out Delegate current);
                subscribers[eventName] = Delegate.Combine(current, subscriber);
            }
        }

        protected void RemoveEventSubscriber(T eventName, Delegate subscriber)
        {
            lock (subscribers)
            {
                if (subscribers.TryGetValue(eventName, out Delegate current))
                {
                    subscribers[eventName] = Delegate.Remove(current, subscriber);
                }
            }
        }

        /// <summary>Calls every subscriber of the event with this object as sender.</summary>
        protected void FireEvent(T eventName, EventArgs args)
        {
            Delegate handlers;
            lock (subscribers)
            {
                subscribers.TryGetValue(eventName, out handlers);
            }
            if (handlers != null)
            {
                foreach (Delegate handler in handlers.GetInvocationList())
                {
                    try
                    {
                        handler.DynamicInvoke(this, args);
                    }
                    catch (TargetInvocationException ex) when (ex.InnerException != null)
                    {
                        ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                    }
                }
            }
        }
    }
}
