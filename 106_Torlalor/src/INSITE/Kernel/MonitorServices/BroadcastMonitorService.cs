using System;

using Torlalor.INSITE.Kernel.EvaluatorServices;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
 
namespace Torlalor.INSITE.Kernel.MonitorServices
{
    /// <summary>
    /// Every override below has an empty body and the event is never raised. A service of this type
    /// accepts calls but starts nothing, stops nothing and records no parameter. Unlike
    /// BroadcastMonitor, its AddParameter takes no notifyClients flag.
    /// </summary>
    internal class BroadcastMonitorService : MonitorService
    {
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
        }

        /// <summary>
        ///     This method stops the Monitoring session.
        /// </summary>
        public override void StopMonitoring()
        {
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
        }

        #endregion
    }
}
