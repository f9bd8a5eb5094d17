/*
 * A static registry that holds one performance-test value provider per connection id. Each
 * provider keeps the last value set for each parameter id. The registry and every provider lock
 * their own dictionary, so calls from several threads do not corrupt them.
 */
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    /// <summary>The provider of performance-test values of each connection.</summary>
    internal static class ParameterRead2PerfTestProvider
    {
        private static readonly Dictionary<int, InsitePerfTestValueProvider> s_providers = new Dictionary<int, InsitePerfTestValueProvider>();

        public static void Add(int connectionId, InsitePerfTestValueProvider provider)
        {
            lock (s_providers)
            {
                // A second provider for the same connection replaces the first.
                s_providers[connectionId] = provider;
            }
        }

        /// <summary>
        /// Gives null when no provider was added for the connection.
        /// </summary>
        public static InsitePerfTestValueProvider Get(int connectionId)
        {
            lock (s_providers)
            {
                InsitePerfTestValueProvider provider;
                s_providers.TryGetValue(connectionId, out provider);
                return provider;
            }
        }
    }

    /// <summary>Keeps the last value read of each parameter of a connection for its performance tests.</summary>
    internal class InsitePerfTestValueProvider
    {
        private readonly Dictionary<int, object> m_values = new Dictionary<int, object>();

        /// <summary>
        /// Keeps only the latest value; an earlier value for the same parameter is overwritten.
        /// </summary>
        public void SetValue(int parameterId, object value)
        {
            lock (m_values)
            {
                m_values[parameterId] = value;
            }
        }

        /// <summary>
        /// Gives null both when no value was set and when null was set.
        /// </summary>
        public object GetValue(int parameterId)
        {
            lock (m_values)
            {
                object value;
                m_values.TryGetValue(parameterId, out value);
                return value;
            }
        }
    }
}
