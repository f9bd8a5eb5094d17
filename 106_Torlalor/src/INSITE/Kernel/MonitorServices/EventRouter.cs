using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    /// <summary>The events the monitor services route to their parts.</summary>
    internal enum MonitorServiceEvents : uint
    {
        ConnectionStatusChanged = 1
    }

    /// <summary>Hands the monitor services' events to the handlers added for them.</summary>
    internal class EventRouter
    {
        public static readonly EventRouter Instance = new EventRouter();

        private readonly Dictionary<uint, EventHandler> m_handlers = new Dictionary<uint, EventHandler>();

        /// <summary>Adds the handler of a subscriber (named for the log) for an event.</summary>
        public void AddEventHandler(string subscriber, uint eventId, EventHandler handler)
        {
            lock (m_handlers)
            {
                EventHandler handlers;
                m_handlers.TryGetValue(eventId, out handlers);
                m_handlers[eventId] = handlers + handler;
            }
        }

        public void RaiseEvent(uint eventId, object sender, EventArgs e)
        {
            EventHandler handlers;
            lock (m_handlers)
            {
                m_handlers.TryGetValue(eventId, out handlers);
            }
            if (handlers != null)
            {
                handlers(sender, e);
            }
        }
    }
}
