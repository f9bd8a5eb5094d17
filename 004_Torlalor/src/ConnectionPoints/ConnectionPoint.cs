/*
 * Keeps a COM connection point's sinks in a dictionary keyed by integer cookies: Advise adds a
 * sink under a new cookie, Unadvise removes it, and Sinks hands out a copy of the current sinks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;

namespace ConnectionPoints
{
    internal class ConnectionPoint<TSink> : IConnectionPoint
    {
        private int m_cookie;

        protected IConnectionPointContainer m_container;

        protected Dictionary<int, TSink> m_sinks;

        public ConnectionPoint(IConnectionPointContainer container)
        {
            m_container = container;
            m_sinks = new Dictionary<int, TSink>();
        }

        public List<TSink> Sinks
        {
            get
            {
                // The copy lets callers iterate while sinks are advised or unadvised.
                return new List<TSink>(m_sinks.Values);
            }
        }

        public void Advise(object sink, out int cookie)
        {
            // Pre-increment makes the first cookie 1; a sink that isn't a TSink makes the cast
            // throw.
            cookie = ++m_cookie;
            m_sinks[cookie] = (TSink)sink;
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            ppEnum = null;
        }

        public void GetConnectionInterface(out Guid iid)
        {
            iid = typeof(TSink).GUID;
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            ppCPC = m_container;
        }

        public void Unadvise(int cookie)
        {
            // An unknown cookie is ignored.
            m_sinks.Remove(cookie);
        }
    }
}
