using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Torlalor.INSITE.CNL.Monitors;

namespace Torlalor.INSITE.AftertreatmentDPFRestrictionTest
{
    /// <summary>
    /// Monitors the test's parameters, named as the model lists them, over the helper's monitor
    /// manager. A packet is one value of each monitored parameter: PacketNumber counts the packets
    /// complete since the parameters were set. Each value is raised under the parameter's name.
    /// </summary>
    internal class PacketsMonitor
    {
        private readonly IMonitorManager monitorManager;

        private readonly AftertreatmentDPFRestrictionTestParameters parameters;

        private readonly object packetsLock = new object();

        /// <summary>
        /// The monitored parameters' names by their tokens, and the values each has reported.
        /// </summary>
        private readonly Dictionary<string, string> names = new Dictionary<string, string>();

        private readonly Dictionary<string, int> updates = new Dictionary<string, int>();

        public PacketsMonitor(IMonitorManager monitorManager, AftertreatmentDPFRestrictionTestParameters parameters)
        {
            this.monitorManager = monitorManager;
            this.parameters = parameters;
        }

        /// <summary>
        /// Raised on the monitor's thread with each value, its token the parameter's name.
        /// </summary>
        public event EventHandler<MonitorDataChangedEventArgs> MonitorDataChanged;

        public int PacketNumber
        {
            get
            {
                lock (packetsLock)
                {
                    return updates.Count == 0 ? 0 : updates.Values.Min();
                }
            }
        }

        public ParameterDisplayInfo GetParameterDisplayInfo(string parameterId)
        {
            return parameters.GetParameterDisplayInfo(parameterId);
        }

        /// <summary>
        /// Monitors these parameters in place of those before; one the metadata does not know is
        /// left out.
        /// </summary>
        public void ChangeParameters(List<string> parameterNames)
        {
            Stop();
            lock (packetsLock)
            {
                foreach (string name in parameterNames.Distinct())
                {
                    int id = parameters.GetParameterId(name);
                    if (id != 0)
                    {
                        names[id.ToString(CultureInfo.InvariantCulture)] = name;
                        updates[name] = 0;
                    }
                }
            }
            foreach (string token in names.Keys.ToList())
            {
                IMonitor monitor = monitorManager.GetMonitor(token);
                monitor.DataChanged += OnDataChanged;
                monitor.Start(AftertreatmentDPFRestrictionTestConstants.MonitorPollingRate, AftertreatmentDPFRestrictionTestConstants.MonitorUpdateRate);
            }
        }

        public void Stop()
        {
            List<string> tokens;
            lock (packetsLock)
            {
                tokens = names.Keys.ToList();
                names.Clear();
                updates.Clear();
            }
            foreach (string token in tokens)
            {
                IMonitor monitor = monitorManager.GetMonitor(token);
                monitor.Stop();
                monitor.DataChanged -= OnDataChanged;
            }
        }

        private void OnDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            string name;
            lock (packetsLock)
            {
                if (!names.TryGetValue(e.ParameterToken, out name))
                {
                    return;
                }
                updates[name] = updates[name] + 1;
            }
            MonitorDataChanged?.Invoke(this, new MonitorDataChangedEventArgs(name, e.Value, e.UpdateCount));
        }
    }
}
