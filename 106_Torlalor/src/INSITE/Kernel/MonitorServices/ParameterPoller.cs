namespace Torlalor.INSITE.Kernel.MonitorServices
{
    using Torlalor.INSITE.Kernel.ECMServicesAPI;
    using Torlalor.INSITE.Kernel.ECMServicesAPI.Parameters;
    using Torlalor.INSITE.Kernel.MonitorServices.Parameters;
    using Torlalor.INSITE.Kernel.ECMServicesAPI.Diagnostics;
    using System.Collections.Generic;
    using System.Threading;
    using System.Reflection.Emit;
    using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

    /// <summary>Parameter poller for a connection.</summary>
    internal class ParameterPoller
    {
        /// <summary>
        /// Connection identifier
        /// </summary>
        private int _connectionId;

        /// <summary>
        /// Cache of cancellation token sources
        /// </summary>
        private Dictionary<int, CancellationTokenSource> _cancellationTokenCache;

        /// <summary>
        /// Create a parameter polling thread
        /// </summary>
        public ParameterPoller(int connectionId)
        {
        }

        /// <summary>
        /// Begin polling of a Parameter
        /// </summary>
        public void BeginParameterPolling(MonitoredParameter parameter)
        {
        }

        /// <summary>
        /// End polling of a Parameter
        /// </summary>
        /// <param name="parameter"></param>
        public void EndParameterPolling(MonitoredParameter parameter)
        {
        }

        /// <summary>
        /// Start polling of a polling group
        /// </summary>
        /// <param name="group"></param>
        public void BeginGroupPolling(MonitoredGroup group)
        {
        }

        /// <summary>
        /// End polling of a polling group
        /// </summary>
        /// <param name="group"></param>
        public void EndGroupPolling(MonitoredGroup group)
        {
        }
    }
}
