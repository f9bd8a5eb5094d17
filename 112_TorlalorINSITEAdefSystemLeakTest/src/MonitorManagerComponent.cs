/*
 * Watches registered tokens through the common layer's monitors of the helper's ECU, keeps the
 * latest value of each and passes each new value to DataChanged subscribers, queued to the
 * creating thread while UIEnabled is set. RegisteredToken(token) starts a monitor, and
 * OnMonitorDataChanged stores and raises what arrives; RequestMonitor answers from that store or
 * reads the ECM directly. SendCommand writes a command to each registered command token and checks
 * its response token. One lock guards the shared dictionaries and lists, while ECM calls and event
 * raising run outside it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using CnlMonitors = Torlalor.INSITE.CNL.Monitors;

namespace Torlalor.INSITE.AdefSystemLeakTest
{
    /// <summary>
    /// The monitor manager component over the helper's services: a registered token is monitored
    /// through the common layer's monitors of the helper's ECU, values are read and the commands
    /// written through the helper's ECU data service.
    /// </summary>
    internal sealed class MonitorManagerComponent : IMonitorManager
    {
        private readonly ECMTestHelper helper;
        private readonly Control uiThread;
        /// <summary>
        /// Guards latest, units, monitored and commands, which both callers and
        /// OnMonitorDataChanged reach.
        /// </summary>
        private readonly object sync = new object();
        private readonly Dictionary<string, Parameters> latest = new Dictionary<string, Parameters>();
        /// <summary>
        /// Unit short names per token, filled on first use and kept even after a token is
        /// unregistered.
        /// </summary>
        private readonly Dictionary<string, string> units = new Dictionary<string, string>();
        private readonly List<string> monitored = new List<string>();
        /// <summary>
        /// Command and response token pairs in registration order; a pair registered twice is kept
        /// twice and gets each command twice.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> commands = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// Null until the first RegisteredToken(token) call.
        /// </summary>
        private CnlMonitors.IMonitorManager monitors;

        internal MonitorManagerComponent(ECMTestHelper helper)
        {
            this.helper = helper;
            // A window handle of the creating thread (the page's), to hand values on to it.
            uiThread = new Control();
            // Reading Handle creates the handle now, on this thread; BeginInvoke needs one and
            // runs its delegate on the thread that created it.
            IntPtr handle = uiThread.Handle;
        }

        public event EventHandler<MonitorDataChangedEventArgs> DataChanged;

        public string ComponentName { get; set; }

        public int SetPollRate { get; set; }

        public int UpdateInerval { get; set; }

        public bool UIEnabled { get; set; }

        public bool IsSimulatorStarTConnection
        {
            get
            {
                IConnection connection = helper.ECMServices.Connections.Get(helper.ConnectionId);
                // A connection id with no connection counts as not a simulator.
                return connection != null && connection.ConnectionType == ConnectionType.Simulator;
            }
        }

        public MonitorDataChangedEventArgs RequestMonitor(string token)
        {
            Parameters parameters;
            lock (sync)
            {
                latest.TryGetValue(token, out parameters);
            }
            // A token with no stored value, whether never monitored or cleared by ResetValues, is
            // read from the ECM now, and that read is not stored.
            return new MonitorDataChangedEventArgs(parameters ?? Read(token));
        }

        public void RegisteredToken(string token)
        {
            lock (sync)
            {
                if (monitored.Contains(token))
                {
                    // A second registration starts no second monitor.
                    return;
                }
                monitored.Add(token);
            }
            // Only the first registration fetches the common layer's monitors and subscribes to
            // them.
            if (monitors == null)
            {
                monitors = helper.GetMonitors();
                monitors.DataChanged += OnMonitorDataChanged;
            }
            // The poll rate and interval in effect at this call are what the monitor gets, so set
            // them before registering.
            monitors.GetMonitor(token).Start(SetPollRate, UpdateInerval);
        }

        public void RegisteredToken(string commandToken, string responseToken)
        {
            lock (sync)
            {
                commands.Add(new KeyValuePair<string, string>(commandToken, responseToken));
            }
        }

        public void UnregisteredToken(string token)
        {
            lock (sync)
            {
                if (!monitored.Remove(token))
                {
                    // Unknown tokens return here, before monitors, which may still be null, is
                    // used.
                    return;
                }
                latest.Remove(token);
            }
            monitors.GetMonitor(token).Stop();
        }

        public void UnregisteredRegisteredTokens()
        {
            List<string> tokens;
            lock (sync)
            {
                // A copy, because UnregisteredToken removes from monitored, which would break a
                // loop over the list itself.
                tokens = new List<string>(monitored);
                commands.Clear();
            }
            foreach (string token in tokens)
            {
                UnregisteredToken(token);
            }
        }

        public void Dispose()
        {
            UnregisteredRegisteredTokens();
            if (monitors != null)
            {
                monitors.DataChanged -= OnMonitorDataChanged;
                monitors = null;
            }
            // After this, BeginInvoke throws InvalidOperationException, which OnMonitorDataChanged
            // catches.
            uiThread.Dispose();
        }

        /// <summary>
        /// Writes the command to each registered command token and reads its response token; a
        /// response other than success is the ECM's refusal.
        /// </summary>
        internal void SendCommand(AdefTestCommand command)
        {
            List<KeyValuePair<string, string>> registered;
            lock (sync)
            {
                // Copied so that the lock is not held during the ECM writes and reads.
                registered = new List<KeyValuePair<string, string>>(commands);
            }
            foreach (KeyValuePair<string, string> pair in registered)
            {
                // The command goes as its enum number: Start writes 0, Stop writes 1.
                helper.Services.WriteParameter(ToId(pair.Key), (object)(int)command, false, false);
                string response = Read(pair.Value).Value;
                // An unread response (null) fails as well; the first failing pair throws, so later
                // pairs never get the command.
                if (response != AdefSystemLeakTestConstant.OperationSuccess.ToString(CultureInfo.InvariantCulture))
                {
                    throw new ExternalException(string.Format(CultureInfo.InvariantCulture,
                        "The ECM answered the {0} command ({1}) with {2}.", command, pair.Key, response ?? "no response"));
                }
            }
        }

        /// <summary>
        /// Forgets the latest values, so that the next request reads each token again.
        /// </summary>
        internal void ResetValues()
        {
            lock (sync)
            {
                latest.Clear();
            }
        }

        private Parameters Read(string token)
        {
            IParameter parameter = helper.Services.ReadParameter(ToId(token));
            // A failed read gives a null value, not the stale raw value.
            string value = parameter.LastReadStatus == ECMServicesErrorCodes.NoError ? Text(parameter.RawValue) : null;
            return new Parameters(token, value, UnitsOf(token, parameter.UnitId));
        }

        private string UnitsOf(string token, int unitId)
        {
            lock (sync)
            {
                string unit;
                if (!units.TryGetValue(token, out unit))
                {
                    // A null short name is stored as empty, so the metadata is asked at most once
                    // per token.
                    unit = helper.ECMServices.MetadataServices.GetUnitShortNameInEnglish(unitId) ?? string.Empty;
                    units[token] = unit;
                }
                return unit;
            }
        }

        private void OnMonitorDataChanged(object sender, CnlMonitors.MonitorDataChangedEventArgs e)
        {
            string unit;
            lock (sync)
            {
                if (!monitored.Contains(e.ParameterToken))
                {
                    // Values of tokens unregistered in the meantime are dropped.
                    return;
                }
                units.TryGetValue(e.ParameterToken, out unit);
            }
            // Without a stored unit, a full read of the token supplies it and, through UnitsOf,
            // stores it.
            var parameters = new Parameters(e.ParameterToken, Text(e.Value), unit ?? Read(e.ParameterToken).Units);
            lock (sync)
            {
                // Stored before raising, so a handler calling RequestMonitor sees this value.
                latest[e.ParameterToken] = parameters;
            }
            if (UIEnabled)
            {
                try
                {
                    uiThread.BeginInvoke(new Action(() => Raise(parameters)));
                }
                catch (InvalidOperationException)
                {
                    // The component was disposed (the page closed) while the value was read.
                }
            }
            else
            {
                Raise(parameters);
            }
        }

        /// <summary>
        /// Hands a value on, unless its token was unregistered since it was read.
        /// </summary>
        private void Raise(Parameters parameters)
        {
            lock (sync)
            {
                // Checked again because a queued value may arrive after its token was
                // unregistered.
                if (!monitored.Contains(parameters.ParameterId))
                {
                    return;
                }
            }
            DataChanged?.Invoke(this, new MonitorDataChangedEventArgs(parameters));
        }

        private static int ToId(string token)
        {
            // Tokens must be decimal integer text; "1234" becomes 1234, and "abc" throws
            // FormatException.
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private static string Text(object value)
        {
            // Null stays null to mean unread; numbers use invariant culture, so 2.5 becomes "2.5".
            return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
