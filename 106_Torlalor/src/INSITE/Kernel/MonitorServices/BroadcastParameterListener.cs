using System.Linq;
using System.Collections.Generic;

using Torlalor.INSITE.Kernel.EvaluatorServices;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    /// <summary>
    /// Implementation of a parameter receiver for an OSDL Monitoring session.
    /// </summary>
    public class BroadcastParameterListener
    {
        #region Private Data Members

        /// <summary>
        /// The parameter factory the constructor receives.
        /// </summary>
        IParameterFactory parameterFactory;

        /// <summary>
        /// Keyed by an int, which matches the clientID taken by
        /// RemoveClientFromBroadcastMonitoring.
        /// </summary>
        Dictionary<int, BroadcastMonitorClientInfo> broadcastMonitorClientInfo = new Dictionary<int, BroadcastMonitorClientInfo>();
        /// <summary>
        /// Dedicated lock target. It is private and never handed out, so no outside code can take
        /// the same lock.
        /// </summary>
        private object lockObject = new object();

        /// <summary>
        /// ECP connection this listener belongs to. The received-value handler also gets a
        /// destinationConnectionId, which can be compared against this value.
        /// </summary>
        private int connectionID;
        /// <summary>
        /// The callback the connector hands the broadcast values to while monitoring runs; null
        /// otherwise.
        /// </summary>
        private ParameterValueReceived m_parameterValueReceived;

        #endregion Private Data Members

        #region Construction

        /// <summary>
        /// Constructs a parameter receiver
        /// </summary>
        /// <param name="connectionId">ECP connection id</param>
        public BroadcastParameterListener(int connectionId, IParameterFactory paramfactory)
        {
            this.connectionID = connectionId;
            this.parameterFactory = paramfactory;
        }

        #endregion Construction

        #region Public Methods

        /// <summary>
        /// Add a new client for broadcast monitoring
        /// </summary>
        public void AddClientForBroadcastMonitoring(BroadcastMonitorClientInfo clientInfo)
        {
            lock (lockObject)
            {
                broadcastMonitorClientInfo[clientInfo.ClientID] = clientInfo;
            }
        }

        /// <summary>
        /// Remove the client from broadcast monitor
        /// </summary>
        public void RemoveClientFromBroadcastMonitoring(int clientID)
        {
            lock (lockObject)
            {
                broadcastMonitorClientInfo.Remove(clientID);
            }
        }

        /// <summary>
        /// Begin the data monitoring: opens the connection's broadcast channel and monitors the
        /// parameters of every client (monitoring already running starts again with them).
        /// </summary>
        public void BeginBroadcastMonitoring(List<string> parametersForMonitoring)
        {
            List<string> parameters;
            lock (lockObject)
            {
                parameters = broadcastMonitorClientInfo.Values.SelectMany(client => client.MonitorParameters).Union(parametersForMonitoring).ToList();
                if (m_parameterValueReceived != null)
                {
                    Utilities.Connector.StopBroadcastMonitoring(connectionID);
                }
                m_parameterValueReceived = (parameter, value) => Monitor_MonitorParameterReceived(value, connectionID);
            }
            Utilities.Connector.OpenBroadcastChannel(connectionID);
            Utilities.Connector.StartBroadcastMonitoring(connectionID, parameters, m_parameterValueReceived);
        }

        /// <summary>
        /// Ends monitoring session by Clearing all required local cache and
        /// de-registering call back handlers with the ECP.
        /// </summary>
        public void EndBroadcastMonitoring()
        {
            lock (lockObject)
            {
                if (m_parameterValueReceived == null)
                {
                    return;
                }
                m_parameterValueReceived = null;
            }
            Utilities.Connector.StopBroadcastMonitoring(connectionID);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Sets the monitored Values to the provided ParameterValues.
        /// </summary>
        /// <param name="parameterValue">the ParameterValue to be set as monitored value.</param>
        /// <param name="destinationConnectionId">the connection the value is meant for.</param>
        private void Monitor_MonitorParameterReceived(IParameterValue parameterValue, int destinationConnectionId)
        {
            if (destinationConnectionId != connectionID)
            {
                return;
            }
            string parameter = parameterValue.ParameterAs<string>();
            List<BroadcastMonitorClientInfo> clients;
            lock (lockObject)
            {
                clients = broadcastMonitorClientInfo.Values.Where(client => client.MonitorParameters.Contains(parameter)).ToList();
            }
            foreach (BroadcastMonitorClientInfo client in clients)
            {
                client.BroadcastParameterValueReceived?.Invoke(this, new MonitorParameterReceivedEventArgs(parameter, parameterValue.ValueAs<object>()));
            }
        }

        #endregion Private Methods

    }
}
