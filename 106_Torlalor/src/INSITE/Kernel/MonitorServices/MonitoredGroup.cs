/*
 * Monitored groups add to MonitoredItem a table of their monitored parameters and the list of
 * selected parameter ids whose values clients get. A standard group takes its selection from the
 * group in the group's order. It keeps each read result as a list of values and, when a client is
 * due, pairs the i-th value with the i-th selected id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    /// <summary>A group monitored on a connection: its parameters are read together.</summary>
    abstract class MonitoredGroup : MonitoredItem
    {
        /// <summary>The monitored parameters of the group, by parameter id.</summary>
        protected readonly Hashtable m_monitoredParameters = new Hashtable();

        /// <summary>The ids of the parameters whose values the clients get.</summary>
        protected readonly List<int> m_selectedParameters = new List<int>();

        /// <summary>
        /// Returns the list itself, so callers see later changes to it.
        /// </summary>
        public IList<int> SelectedParameters
        {
            get { return m_selectedParameters; }
        }

        /// <summary>
        /// Must come before a client is added, because polling finds the poller through the manager
        /// of this connection id.
        /// </summary>
        public void InitializeGroup(int connectionId)
        {
            m_connectionId = connectionId;
        }

        protected MonitoredParameter FindMonitoredParameter(int parameterId)
        {
            // Gives null when the id is absent or its entry is not a MonitoredParameter.
            lock (m_monitoredParameters.SyncRoot)
            {
                return m_monitoredParameters[parameterId] as MonitoredParameter;
            }
        }
    }

    /// <summary>A group of standard parameters: each value read goes to the clients under its id.</summary>
    class MonitoredStandardGroup : MonitoredGroup
    {
        private IParameterValues m_values;

        public MonitoredStandardGroup(IParameterGroup group)
        {
            m_selectedParameters.AddRange(group);
        }

        public override void OnReadComplete(int requestId, bool requestSuccessful, object result)
        {
            // Replaced on every read; any result that is not a list of values makes the clients
            // get null.
            m_values = result as IParameterValues;
            if (m_values == null)
            {
                SendNullValueToClients();
            }
        }

        protected override void FireEventToClient(ClientInfo clientInfo)
        {
            // TimeToFire counts down by the time between reads. For example, with a rate of 500
            // and TimeToFire at -20, the client fires and TimeToFire becomes 480. A rate of 0 or
            // less uses 1000.
            if (clientInfo.TimeToFire > 0.0)
            {
                return;
            }
            clientInfo.TimeToFire += clientInfo.Value.SamplingRate > 0 ? clientInfo.Value.SamplingRate : SAMPLING_RATE_INTERVAL;
            DateTime timeStamp = DateTime.Now;
            // Stops at the shorter of the two lists; with 5 selected ids and 3 values, only the
            // first 3 ids get values.
            for (int i = 0; i < m_selectedParameters.Count && i < m_values.Count; i++)
            {
                IParameterValue value = m_values[i];
                // A value is valid only when the last read succeeded and this value was read
                // without an error.
                bool isValid = m_isFunctional && value.ReadStatus == ECMServicesErrorCodes.NoError;
                clientInfo.CallbackFunction(clientInfo.RequestId, m_connectionId, m_selectedParameters[i], EvaluateValue(clientInfo, m_selectedParameters[i], value.Value), timeStamp, isValid, null);
            }
        }
    }
}
