/*
 * Hands out one monitor per parameter token for a single ECU, creating it on first request and
 * reusing it after. Started monitors register their parameter with the shared monitor service, and
 * when the last running monitor stops the manager stops that service. Each raw value from the
 * service goes to a running monitor with a matching parameter id, which raises its own DataChanged
 * before the manager raises its event with that monitor as sender. The monitors dictionary is the
 * shared state and is guarded by locking on itself.
 */
namespace Torlalor.INSITE.CNL.Monitors
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Torlalor.INSITE.Kernel.ECMServicesAPI;

    /// <summary>
    /// The monitors of one ECU over the kernel's monitor service of its connection: a started
    /// monitor adds its parameter to the service (which then runs), a stopped one removes it (the
    /// service stops with the last one); the service's raw values are handed to the monitor of
    /// their parameter.
    /// </summary>
    public class MonitorManager : IMonitorManager
    {
        /// <summary>
        /// Keyed by the token exactly as given, so "7" and "07" parse to the same id yet make two
        /// separate monitors of parameter 7.
        /// </summary>
        private readonly Dictionary<string, ParameterMonitor> monitors = new Dictionary<string, ParameterMonitor>();

        public MonitorManager(IMonitorService monitorService, int ecuId)
        {
            if (monitorService == null)
            {
                throw new ArgumentNullException("monitorService");
            }

            this.MonitorService = monitorService;
            this.EcuId = ecuId;
            // The subscription made here lasts until Dispose removes it.
            this.MonitorService.RawValueUpdated += this.OnRawValueUpdated;
        }

        public event EventHandler<MonitorDataChangedEventArgs> DataChanged;

        internal IMonitorService MonitorService { get; private set; }

        internal int EcuId { get; private set; }

        public IMonitor GetMonitor(string parameterToken)
        {
            int parameterId;
            // NumberStyles.Integer accepts surrounding whitespace and a sign, so " 12" gives id
            // 12; a token like "abc" throws before any monitor is made.
            if (!int.TryParse(parameterToken, NumberStyles.Integer, CultureInfo.InvariantCulture, out parameterId))
            {
                throw new ArgumentException("A parameter token is the parameter's id as a number: " + parameterToken, "parameterToken");
            }

            // The lookup and the add run under one lock, so concurrent callers with the same token
            // get the same instance.
            lock (this.monitors)
            {
                ParameterMonitor monitor;
                if (!this.monitors.TryGetValue(parameterToken, out monitor))
                {
                    monitor = new ParameterMonitor(this, parameterToken, parameterId);
                    this.monitors.Add(parameterToken, monitor);
                }

                return monitor;
            }
        }

        public void Dispose()
        {
            List<ParameterMonitor> all;
            lock (this.monitors)
            {
                // Works on a copy, so Stop and its service calls run without holding the
                // dictionary lock.
                all = new List<ParameterMonitor>(this.monitors.Values);
            }

            foreach (ParameterMonitor monitor in all)
            {
                // Stop returns at once for a monitor that is not running; the last running one to
                // stop makes MonitorStopped end the service.
                monitor.Stop();
            }

            // Monitors stay in the dictionary after this, and no further raw values reach them.
            this.MonitorService.RawValueUpdated -= this.OnRawValueUpdated;
        }

        /// <summary>
        /// Stops the monitor service once no monitor of this manager runs.
        /// </summary>
        internal void MonitorStopped()
        {
            lock (this.monitors)
            {
                foreach (ParameterMonitor monitor in this.monitors.Values)
                {
                    if (monitor.IsRunning)
                    {
                        return;
                    }
                }
            }

            // StopMonitoring is called only while the service reports itself active.
            if (this.MonitorService.IsActive)
            {
                this.MonitorService.StopMonitoring();
            }
        }

        private void OnRawValueUpdated(object sender, RawValueUpdatedEventArgs e)
        {
            ParameterMonitor monitor = null;
            lock (this.monitors)
            {
                foreach (ParameterMonitor candidate in this.monitors.Values)
                {
                    // The IsRunning filter drops values that arrive for a monitor after its Stop.
                    if (candidate.ParameterId == e.ParameterID && candidate.IsRunning)
                    {
                        monitor = candidate;
                        break;
                    }
                }
            }

            if (monitor != null)
            {
                // The same args object, with the monitor's update count, goes to both the
                // monitor's handlers and the manager's.
                MonitorDataChangedEventArgs args = monitor.ValueRead(e.Value);
                this.DataChanged?.Invoke(monitor, args);
            }
        }
    }
}
