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
        /// RemoveClientFromBroadcastMonitoring. It is never created, so it is null until something
        /// assigns it.
        /// </summary>
        Dictionary<int, BroadcastMonitorClientInfo> broadcastMonitorClientInfo;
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
        /// Delegate field that is never assigned here, so it is null.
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
        }

        /// <summary>
        /// Remove the client from broadcast monitor
        /// </summary>
        public void RemoveClientFromBroadcastMonitoring(int clientID)
        {
        }

        /// <summary>
        /// Begin the data monitoring
        /// </summary>
        public void BeginBroadcastMonitoring(List<string> parametersForMonitoring)
        {
        }

        /// <summary>
        /// Ends monitoring session by Clearing all required local cache and
        /// de-registering call back handlers with the ECP.
        /// </summary>
        public void EndBroadcastMonitoring()
        {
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
           
        }

        #endregion Private Methods

    }
}
