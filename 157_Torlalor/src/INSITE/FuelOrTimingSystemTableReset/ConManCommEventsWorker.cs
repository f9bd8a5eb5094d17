using System.Collections.Generic;
using CONMANEVENTSLib;
using Torlalor.INSITE.CNL.Events.Proxies;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.FuelOrTimingSystemTableReset
{
    /// <summary>
    /// The ConMan worker's communication events of a feature's connection: a registered
    /// connection-lost sink is called when the connection (or its ECU) is lost and when it is
    /// restored, through the connection's events (014's ConnectionEventsSource).
    /// </summary>
    public class ConManCommEventsWorker
    {
        private readonly ECMPropertyPageHelper helper;
        private readonly Dictionary<IConnectionLostEvents, int> cookies = new Dictionary<IConnectionLostEvents, int>();
        private ConnectionEventsSource events;

        public ConManCommEventsWorker(ECMPropertyPageHelper helper)
        {
            this.helper = helper;
        }

        /// <summary>
        /// Calls the sink when the helper's connection is lost or restored.
        /// </summary>
        public void RegisterInterruptNotify(IConnectionLostEvents sink)
        {
            if (events == null)
            {
                events = new ConnectionEventsSource(helper.ECMServices.Connections.Get(helper.ConnectionId));
            }
            cookies[sink] = events.Advise(sink);
        }

        /// <summary>
        /// Calls the sink no more; the connection's events are let go with the last sink.
        /// </summary>
        public void UnRegisterInterruptNotify(IConnectionLostEvents sink)
        {
            int cookie;
            if (events == null || !cookies.TryGetValue(sink, out cookie))
            {
                return;
            }
            events.Unadvise(cookie);
            cookies.Remove(sink);
            if (cookies.Count == 0)
            {
                events.Dispose();
                events = null;
            }
        }
    }
}
