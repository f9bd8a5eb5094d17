/*
 * Stands for one parameter id of a MonitorManager's ECU. Start adds the parameter to the manager's
 * monitor service at a sampling rate and starts the service if it is idle. Stop removes the
 * parameter and lets the manager stop the service once nothing runs. The manager feeds values in
 * through ValueRead, which numbers each one and raises DataChanged.
 */
namespace Torlalor.INSITE.CNL.Monitors
{
    using System;
    using System.Threading;
    using Torlalor.INSITE.Kernel.ECMServicesAPI;

    /// <summary>
    /// The monitor of one parameter, handed out by a MonitorManager.
    /// </summary>
    internal sealed class ParameterMonitor : IMonitor
    {
        private readonly MonitorManager manager;

        /// <summary>
        /// Values received since the last Start: reset there and raised atomically in ValueRead, so
        /// the first value after a Start carries 1.
        /// </summary>
        private int updateCount;

        internal ParameterMonitor(MonitorManager manager, string parameterToken, int parameterId)
        {
            this.manager = manager;
            this.ParameterToken = parameterToken;
            this.ParameterId = parameterId;
        }

        public event EventHandler<MonitorDataChangedEventArgs> DataChanged;

        internal string ParameterToken { get; private set; }

        internal int ParameterId { get; private set; }

        internal bool IsRunning { get; private set; }

        public void Start(int pollingRate, int updateRate)
        {
            // A repeated Start is ignored, so the parameter is not added twice and the count is
            // not reset.
            if (this.IsRunning)
            {
                return;
            }

            // A positive polling rate wins: (200, 500) gives 200, while (0, 500) or (-1, 500)
            // gives 500.
            int samplingRate = pollingRate > 0 ? pollingRate : updateRate;
            this.updateCount = 0;
            this.manager.MonitorService.AddParameter(this.ParameterId, this.manager.EcuId, samplingRate, TriggerType.Periodic);
            // Set only after AddParameter succeeds, so a throwing add leaves the monitor stopped.
            this.IsRunning = true;
            if (!this.manager.MonitorService.IsActive)
            {
                this.manager.MonitorService.StartMonitoring();
            }
        }

        public void Stop()
        {
            if (!this.IsRunning)
            {
                return;
            }

            // Cleared first, so MonitorStopped counts this monitor as stopped and the manager
            // drops any value that arrives meanwhile.
            this.IsRunning = false;
            this.manager.MonitorService.RemoveParameter(this.ParameterId, this.manager.EcuId);
            this.manager.MonitorStopped();
        }

        internal MonitorDataChangedEventArgs ValueRead(object value)
        {
            MonitorDataChangedEventArgs args = new MonitorDataChangedEventArgs(this.ParameterToken, value, Interlocked.Increment(ref this.updateCount));
            this.DataChanged?.Invoke(this, args);
            return args;
        }
    }
}
