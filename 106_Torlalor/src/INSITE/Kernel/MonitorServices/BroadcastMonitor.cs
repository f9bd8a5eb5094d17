using System.Collections.Generic;

using Torlalor.INSITE.Kernel.EvaluatorServices;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    /// <summary>
    /// The Monitor class represents a single monitoring session (tab) that user has created. A monitoring
    /// session has only one type of MonitorService (currently only OSDL monitoring is supported). User can create
    /// multiple monitor services of a certain type in an ITK session.
    /// </summary>
    internal class BroadcastMonitor : Monitor
    {
        /// <summary>
        /// Names (configuration names) of the parameters to monitor, kept as strings rather than
        /// the integer ids that AddParameter receives: the broadcasts name their parameters.
        /// </summary>
        private List<string> parametersForMonitoring = new List<string>();

        public BroadcastMonitor(int connectionId, MonitoredParameterManager parameterManager) : base(connectionId, parameterManager)
        {
        }

        #region Public Overridden Methods

        /// <summary>
        /// Raised with each broadcast value of a monitored parameter while the session runs.
        /// AddParameter ignores notifyClients.
        /// </summary>
        public override event System.EventHandler<ECMServicesAPI.MonitorParameterReceivedEventArgs> MonitorParameterReceived;

        /// <summary>
        /// Starts monitoring session: the monitor becomes a client of its connection's broadcast
        /// listener.
        /// </summary>
        public override void StartMonitoring()
        {
            BroadcastParameterListener listener = MonitoredParameterManager.GetManager(m_connectionId).BroadcastParameterMonitor;
            listener.AddClientForBroadcastMonitoring(new BroadcastMonitorClientInfo(m_clientId, parametersForMonitoring, (sender, e) => MonitorParameterReceived?.Invoke(this, e)));
            listener.BeginBroadcastMonitoring(parametersForMonitoring);
        }

        /// <summary>
        /// Stops monitoring session.
        /// </summary>
        public override void StopMonitoring()
        {
            BroadcastParameterListener listener = MonitoredParameterManager.GetManager(m_connectionId).BroadcastParameterMonitor;
            listener.RemoveClientFromBroadcastMonitoring(m_clientId);
            listener.EndBroadcastMonitoring();
        }

        /// <summary>
        /// Add a new parameter for monitoring
        /// </summary>
        /// <param name="parameterId">Id of the Parameter.</param>
        /// <param name="ECUId">Id of the ECU.</param>
        /// <param name="samplingRate">The Frequency with which the parameter has to be monitored.</param>
        /// <param name="triggerType">The trigger type to use.</param>
        /// <param name="notifyClients">Indicates whether to notify the socket-level clients
        /// of the events happened in this method (like value received).  Passing
        /// false means this object will NOT notify the client of any event arose
        /// in this method call.  Passing true means to notify the client.</param>
        public override void AddParameter(int parameterId, int ECUId, int samplingRate,
                                 ECMServicesAPI.TriggerType triggerType, bool notifyClients)
        {
            parametersForMonitoring.Add(Utilities.GetParameterConfigName(parameterId));
        }

        #endregion
    }
}
