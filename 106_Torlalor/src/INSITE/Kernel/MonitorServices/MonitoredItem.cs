using System;
using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    /// <summary>
    /// A parameter or group monitored on a connection for one or more clients. It is polled while
    /// it has clients; each value read is kept as its current value and handed to the clients
    /// whose trigger is due.
    /// </summary>
    abstract class MonitoredItem
    {
        /// <summary>Milliseconds between values for a client that asked for no sampling rate.</summary>
        protected const double SAMPLING_RATE_INTERVAL = 1000;

        protected int m_connectionId;
        protected bool m_isFunctional;
        protected bool m_isInError;

        private readonly Dictionary<int, ClientInfo> m_clients = new Dictionary<int, ClientInfo>();
        private int m_samplingRate;
        private DateTime m_lastFired = DateTime.MinValue;

        /// <summary>The parameter the item reads (0 for a group).</summary>
        public int ParameterId { get; protected set; }

        /// <summary>The trigger type the next client is added with.</summary>
        public TriggerType TriggerType { get; private set; }

        /// <summary>How often the item is read: the shortest sampling rate of its clients.</summary>
        public TimeSpan SampleRate
        {
            get
            {
                lock (m_clients)
                {
                    int rate = m_clients.Values.Select(client => client.SamplingRate).Where(r => r > 0).DefaultIfEmpty((int)SAMPLING_RATE_INTERVAL).Min();
                    return TimeSpan.FromMilliseconds(rate);
                }
            }
        }

        /// <summary>The last value read.</summary>
        protected object CurrentValue { get; private set; }

        /// <summary>Takes what a read gave; a null result tells the clients there is no value.</summary>
        public abstract void OnReadComplete(int requestId, bool requestSuccessful, object result);

        /// <summary>Hands the current value to the client when its trigger is due.</summary>
        protected abstract void FireEventToClient(ClientInfo clientInfo);

        public void ApplyTriggerType(TriggerType triggerType)
        {
            TriggerType = triggerType;
        }

        public void ApplySamplingRate(int samplingRate)
        {
            m_samplingRate = samplingRate;
        }

        /// <summary>Adds a client with the trigger type and sampling rate applied last; the first client starts the polling.</summary>
        public void AddClientForMonitoring(int clientId, ValueUpdatedDelegate callback, int customTriggerId, string localeAbbreviation)
        {
            var client = new ClientInfo(clientId, TriggerType, m_samplingRate, callback, null, null, null);
            client.Value = new ParameterInfo(0, 0, m_samplingRate, TriggerType);
            client.CustomTriggerId = customTriggerId;
            client.LocaleAbbreviation = localeAbbreviation;
            bool first;
            lock (m_clients)
            {
                first = m_clients.Count == 0;
                m_clients[clientId] = client;
            }
            if (first)
            {
                Poll(true);
            }
        }

        /// <summary>Removes the client; the last one stops the polling.</summary>
        public void RemoveClientFromMonitoring(int clientId)
        {
            bool last;
            lock (m_clients)
            {
                last = m_clients.Remove(clientId) && m_clients.Count == 0;
            }
            if (last)
            {
                Poll(false);
            }
        }

        /// <summary>Hands the current value to the client now, whatever its trigger.</summary>
        public void ForceFireDataChangedEvent(int clientId)
        {
            ClientInfo client;
            lock (m_clients)
            {
                if (!m_clients.TryGetValue(clientId, out client))
                {
                    return;
                }
                client.TimeToFire = 0;
                client.HasFiredOnce = false;
            }
            FireEventToClient(client);
        }

        /// <summary>
        /// Takes a value read: the item keeps what it needs of it, then each client's time to fire
        /// counts down by the time since the last value and the clients whose trigger is due get it.
        /// </summary>
        public void OnValueRead(int requestId, bool requestSuccessful, object result)
        {
            OnReadComplete(requestId, requestSuccessful, result);
            if (result == null)
            {
                return;
            }
            CurrentValue = result;
            m_isFunctional = requestSuccessful;
            DateTime now = DateTime.Now;
            double elapsed = m_lastFired == DateTime.MinValue ? 0 : (now - m_lastFired).TotalMilliseconds;
            m_lastFired = now;
            foreach (ClientInfo client in Clients())
            {
                client.TimeToFire -= elapsed;
                client.TimeToFirePerfEvaluator -= TimeSpan.FromMilliseconds(elapsed);
                FireEventToClient(client);
            }
        }

        /// <summary>Tells every client that there is no value.</summary>
        protected void SendNullValueToClients()
        {
            CurrentValue = null;
            DateTime now = DateTime.Now;
            foreach (ClientInfo client in Clients())
            {
                client.CallbackFunction(client.RequestId, m_connectionId, ParameterId, null, now, false, null);
            }
        }

        /// <summary>The value as the client's active evaluator gives it (the value itself when it has none).</summary>
        protected object EvaluateValue(ClientInfo clientInfo, IParameter parameter, object value)
        {
            return EvaluateValue(clientInfo, parameter.Id, value);
        }

        /// <summary>The value as the client's performance-test evaluator gives it for the test's parameter.</summary>
        protected object EvaluateValue(ClientInfo clientInfo, IParameterValue value, int performanceParameterId)
        {
            return clientInfo.PerfTestEvaluator == null ? value.Value : clientInfo.PerfTestEvaluator.Evaluate(performanceParameterId, value.Value);
        }

        protected object EvaluateValue(ClientInfo clientInfo, int parameterId, object value)
        {
            return clientInfo.ActiveEvaluator == null ? value : clientInfo.ActiveEvaluator.Evaluate(parameterId, value);
        }

        /// <summary>A parameter monitored on the same connection.</summary>
        protected MonitoredParameter FindMonitoredParameter(int parameterId, int sourceAddress)
        {
            return MonitoredParameterManager.GetManager(m_connectionId).FindMonitoredParameter(parameterId, sourceAddress);
        }

        private List<ClientInfo> Clients()
        {
            lock (m_clients)
            {
                return m_clients.Values.ToList();
            }
        }

        private void Poll(bool begin)
        {
            ParameterPoller poller = MonitoredParameterManager.GetManager(m_connectionId).ParameterPoller;
            MonitoredGroup group = this as MonitoredGroup;
            if (group != null)
            {
                if (begin) poller.BeginGroupPolling(group); else poller.EndGroupPolling(group);
            }
            else
            {
                if (begin) poller.BeginParameterPolling((MonitoredParameter)this); else poller.EndParameterPolling((MonitoredParameter)this);
            }
        }
    }
}
