using System;

using Torlalor.INSITE.Kernel.EvaluatorServices;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
 
namespace Torlalor.INSITE.Kernel.MonitorServices
{
    /// <summary>
    /// A monitor service whose monitor takes the parameters' values from the broadcasts on its
    /// connection. Unlike BroadcastMonitor, its AddParameter takes no notifyClients flag.
    /// </summary>
    internal class BroadcastMonitorService : MonitorService
    {
        public BroadcastMonitorService(int connectionId, MonitoredParameterManager parameterManager)
        {
            _Id = System.Threading.Interlocked.Increment(ref _nextMonitorServiceId) - 1;
            _connectionId = connectionId;
            _monitor = new BroadcastMonitor(connectionId, parameterManager);
            _monitor.MonitorParameterReceived += (sender, e) => MonitorParameterReceived?.Invoke(this, e);
        }

        #region MonitorParameterReceived

        /// <inheritdoc/>
        public override event System.EventHandler<ECMServicesAPI.MonitorParameterReceivedEventArgs> MonitorParameterReceived;

        #endregion

        #region Public Methods

        /// <summary>
        ///     This method starts the Monitoring session.
        /// </summary>
        public override void StartMonitoring()
        {
            _monitor.StartMonitoring();
        }

        /// <summary>
        ///     This method stops the Monitoring session.
        /// </summary>
        public override void StopMonitoring()
        {
            _monitor.StopMonitoring();
        }

        /// <summary>
        ///     This method adds the Parameter for monitoring.
        /// </summary>
        /// <param name="parameterId">Parameter to be monitored</param>
        /// <param name="ECUId">ID of the ECU.</param>
        /// <param name="samplingRate">Sampling Rate</param>
        /// <param name="triggerType">The type of trigger to use.</param>
        public override void AddParameter(int parameterId, int ECUId, int samplingRate, TriggerType triggerType)
        {
            _monitor.AddParameter(parameterId, ECUId, samplingRate, triggerType, true);
        }

        #endregion
    }
}
