/*
 * Keeps the parameters and groups to monitor on one connection, each with an ECU id, sampling rate
 * and trigger type. StartMonitoring subscribes each of them with the connection's
 * MonitoredParameterManager under the monitor's client id, with OnValueUpdated as the callback.
 * While the monitor is active, adds and removes go straight to the manager; while it is inactive,
 * they only change the local lists. Each value received is stored as the last value and, as text
 * with its source address, in the MonitorDatabase. It is then raised as a raw event and as a
 * display event. The logging members hand that same database to the logger and give each logged
 * item a column.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    /// <summary>
    /// A monitoring session on a connection: the parameters and groups to monitor with their
    /// sampling rates and triggers. While it runs, it is a client of the connection's monitored
    /// parameter manager and raises each value it gets.
    /// </summary>
    internal class Monitor
    {
        /// <summary>
        /// Shared by every monitor and incremented with Interlocked, so each instance gets its own
        /// client id, even when created on several threads; the first id is 1.
        /// </summary>
        private static int s_lastClientId;

        protected readonly int m_connectionId;
        /// <summary>The monitor's client id with the monitored parameter manager.</summary>
        protected readonly int m_clientId;
        private readonly MonitoredParameterManager m_parameterManager;
        /// <summary>
        /// Keyed by parameter id alone, so adding the same id for another ECU replaces the earlier
        /// entry.
        /// </summary>
        private readonly Dictionary<int, ParameterInfo> m_parameters = new Dictionary<int, ParameterInfo>();
        private readonly List<GroupInfo> m_groups = new List<GroupInfo>();
        /// <summary>
        /// Filled by OnValueUpdated with the values as received, for parameters added alone and for
        /// those of groups.
        /// </summary>
        private readonly Dictionary<int, object> m_lastValues = new Dictionary<int, object>();
        /// <summary>
        /// Pairs of item id and source address; an item's index in this list is its log column.
        /// Entries are never removed, so the columns stay stable.
        /// </summary>
        private readonly List<KeyValuePair<int, int>> m_loggedItems = new List<KeyValuePair<int, int>>();
        /// <summary>
        /// One object serves as every database view the logger asks for, through several
        /// interfaces.
        /// </summary>
        private readonly MonitorDatabase m_database;
        private bool m_isActive;

        /// <summary>
        /// Gives the instance its client id; the connection id stays 0 and the parameter manager
        /// stays null unless the public constructor sets them.
        /// </summary>
        protected Monitor()
        {
            m_clientId = System.Threading.Interlocked.Increment(ref s_lastClientId);
            m_database = new MonitorDatabase(this);
        }

        public Monitor(int connectionId, MonitoredParameterManager parameterManager) : this()
        {
            m_connectionId = connectionId;
            m_parameterManager = parameterManager;
        }

        /// <summary>The trigger manager whose trigger the monitor's values are read with.</summary>
        public CustomTriggerManager CustomTriggerManager { get; set; }

        /// <summary>The logger of the monitor's values.</summary>
        public Logger Logger { get; set; }

        public int ConnectionId
        {
            get { return m_connectionId; }
        }

        public bool IsActive
        {
            get { return m_isActive; }
        }

        public virtual event EventHandler<MonitorParameterReceivedEventArgs> MonitorParameterReceived;

        /// <summary>A value was read (its value object, as text).</summary>
        public event EventHandler<RawValueUpdatedEventArgs> RawValueUpdated;

        public event EventHandler<DisplayValueUpdatedEventArgs> DisplayValueUpdated;

        /// <summary>The ECU restarted.</summary>
        public event EventHandler WarmStartOccurred;

        /// <summary>The logger wrote out its data.</summary>
        public event EventHandler LoggingEnded;

        /// <summary>Adds a parameter; while the monitor runs it is monitored at once.</summary>
        public virtual void AddParameter(int parameterId, int ECUId, int samplingRate, TriggerType triggerType, bool notifyClients)
        {
            var parameter = new ParameterInfo(parameterId, ECUId, samplingRate, triggerType);
            lock (m_parameters)
            {
                // A second add of the same id overwrites the first entry; when inactive,
                // StartMonitoring subscribes it later.
                m_parameters[parameterId] = parameter;
            }
            if (m_isActive)
            {
                Subscribe(parameter);
            }
        }

        /// <summary>
        /// The local entry is found by parameter id only; the ECU id is used just to tell the
        /// manager which subscription to drop.
        /// </summary>
        public void RemoveParameter(int parameterId, int ECUId)
        {
            lock (m_parameters)
            {
                m_parameters.Remove(parameterId);
            }
            if (m_isActive)
            {
                m_parameterManager.RemoveParameter(m_clientId, ECUId, parameterId);
            }
        }

        /// <summary>Adds a group; returns the ids of its parameters.</summary>
        public IList<int> AddGroup(IParameterGroup group, int ECUId, int samplingRate, TriggerType triggerType)
        {
            var groupInfo = new GroupInfo(group, ECUId, samplingRate, triggerType);
            lock (m_groups)
            {
                // The list allows duplicates, so the same group added twice is also subscribed
                // twice.
                m_groups.Add(groupInfo);
            }
            if (m_isActive)
            {
                Subscribe(groupInfo);
            }
            // The ids as the group enumerates them, which is also the order a standard group hands
            // out its values.
            return group.ToList();
        }

        public void RemoveGroup(IParameterGroup group, int ECUId)
        {
            // == on an interface type compares references, so only the same group object matches,
            // not an equal one.
            RemoveGroups(groupInfo => groupInfo.ParameterGroup == group && groupInfo.ECUId == ECUId);
        }

        public void RemoveGroupForModule(int ECUId)
        {
            RemoveGroups(groupInfo => groupInfo.ECUId == ECUId);
        }

        /// <summary>Sets the sampling rate of every parameter and group.</summary>
        public void SetSamplingRate(int samplingRate)
        {
            List<ParameterInfo> parameters;
            List<GroupInfo> groups;
            // Each entry's rate is changed and snapshots are taken under the locks; the manager is
            // called after the locks are released. While active, every entry is passed to the
            // manager again with the new rate.
            lock (m_parameters)
            {
                foreach (int parameterId in m_parameters.Keys.ToList())
                {
                    ParameterInfo parameter = m_parameters[parameterId];
                    parameter.SamplingRate = samplingRate;
                    m_parameters[parameterId] = parameter;
                }
                parameters = m_parameters.Values.ToList();
            }
            lock (m_groups)
            {
                for (int i = 0; i < m_groups.Count; i++)
                {
                    GroupInfo group = m_groups[i];
                    group.SamplingRate = samplingRate;
                    m_groups[i] = group;
                }
                groups = m_groups.ToList();
            }
            if (m_isActive)
            {
                parameters.ForEach(Subscribe);
                groups.ForEach(Subscribe);
            }
        }

        public virtual void StartMonitoring()
        {
            // A second start does nothing, so subscriptions are not repeated.
            if (m_isActive)
            {
                return;
            }
            m_isActive = true;
            lock (m_parameters)
            {
                m_parameters.Values.ToList().ForEach(Subscribe);
            }
            lock (m_groups)
            {
                m_groups.ForEach(Subscribe);
            }
        }

        /// <summary>
        /// Unsubscribes everything but keeps both lists, so a later StartMonitoring subscribes the
        /// same entries with the same settings.
        /// </summary>
        public virtual void StopMonitoring()
        {
            if (!m_isActive)
            {
                return;
            }
            m_isActive = false;
            lock (m_parameters)
            {
                foreach (ParameterInfo parameter in m_parameters.Values)
                {
                    m_parameterManager.RemoveParameter(m_clientId, parameter.ECUId, parameter.ParameterId);
                }
            }
            lock (m_groups)
            {
                foreach (GroupInfo group in m_groups)
                {
                    m_parameterManager.RemoveGroup(m_clientId, group.ECUId, group.ParameterGroup);
                }
            }
        }

        /// <summary>The last value read of the parameter (null when none).</summary>
        public object GetLastValue(int parameterId)
        {
            lock (m_lastValues)
            {
                object value;
                // Gives null both when no value has arrived and when the value that arrived was
                // null.
                m_lastValues.TryGetValue(parameterId, out value);
                return value;
            }
        }

        #region Logging

        public DateTime GetTimestamp()
        {
            // Local time, not UTC.
            return DateTime.Now;
        }

        /// <summary>The monitor's values as the logger reads them.</summary>
        public object ECMDatabaseView
        {
            get { return m_database; }
        }

        /// <summary>The store of the monitor's last values.</summary>
        public MonitorDatabase ECMStorageDatabase
        {
            get { return m_database; }
        }

        /// <summary>The monitor's parameter databases (one: its values).</summary>
        public IECUParameters ECUParameters
        {
            get { return m_database; }
        }

        /// <summary>
        /// The argument is not used; the cache is always the monitor's own database.
        /// </summary>
        public IDefaultCommunicationAddressCache GetDefaultCommAddressCache(IECMDatabaseReadOnly database)
        {
            return m_database;
        }

        /// <summary>
        /// Logs an item (a parameter or an event) of the ECU at the source address: gives its column
        /// in the log, a new one the first time.
        /// </summary>
        public bool AddLoggedItem(object database, int itemId, object owner, int sourceAddress, out int column)
        {
            // Column lookup uses the pair's equality, for example (5, 0) gets column 0, (7, 0)
            // gets 1, (5, 0) again gets 0 and (5, 1) gets 2. The database and owner arguments are
            // not used, and the result is always true.
            lock (m_loggedItems)
            {
                var item = new KeyValuePair<int, int>(itemId, sourceAddress);
                column = m_loggedItems.IndexOf(item);
                if (column < 0)
                {
                    m_loggedItems.Add(item);
                    column = m_loggedItems.Count - 1;
                }
                return true;
            }
        }

        /// <summary>The engine runs while the monitor reads its ECM.</summary>
        public bool IsEngineRunning()
        {
            // The answer is simply whether monitoring is active.
            return m_isActive;
        }

        /// <summary>Gives the logger a log file in the temporary folder when it has none.</summary>
        public void SetActiveLogFileName()
        {
            if (Logger != null && string.IsNullOrEmpty(Logger.LogFilePath))
            {
                // For client 3 this gives a name such as Monitor3_ followed by the date and time,
                // in the temporary folder. It is set only when a logger exists and has no path
                // yet.
                Logger.LogFilePath = Path.Combine(Path.GetTempPath(), string.Format(CultureInfo.InvariantCulture, "Monitor{0}_{1:yyyyMMdd_HHmmss}.log", m_clientId, DateTime.Now));
            }
        }

        public void LoggingHasEnded()
        {
            // Copying the handler first keeps it from turning null between the check and the call.
            EventHandler handler = LoggingEnded;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void RaiseApplicationMessage(DateTime timestamp, MessageType type, string message)
        {
            // Prefixes the message with the time of day to the millisecond, formatted the same on
            // every culture.
            Torlalor.INSITE.MessageLogger.MessageLog.Instance.WriteMessage(timestamp.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture) + " " + message, type);
        }

        #endregion

        /// <summary>Takes a value of a monitored parameter and raises it, raw and for display.</summary>
        private void OnValueUpdated(int requestId, int connectionId, int parameterId, object value, DateTime timestamp, bool isValid, object statistics)
        {
            // Called by the manager for each value of a subscribed parameter or group. The last
            // value is recorded first, then the database, then the events, so a handler already
            // sees the new value through GetLastValue and the database.
            ParameterInfo parameter;
            lock (m_parameters)
            {
                m_parameters.TryGetValue(parameterId, out parameter);
            }
            lock (m_lastValues)
            {
                m_lastValues[parameterId] = value;
            }
            // The source address comes from the connection id and the ECU id of the stored entry.
            int sourceAddress = Utilities.GetSourceAddress(connectionId, parameter.ECUId);
            var rawValue = new SimpleParameterValue(Convert.ToString(value, CultureInfo.InvariantCulture)) { SourceAddress = sourceAddress, TimeStamp = timestamp };
            m_database.Store(parameterId, rawValue);

            EventHandler<RawValueUpdatedEventArgs> raw = RawValueUpdated;
            if (raw != null)
            {
                // The raw event gets the text value whether or not it is valid.
                raw(this, new RawValueUpdatedEventArgs(timestamp, connectionId, parameterId, rawValue, this, MonitorReadTiming.Asynchronous, ValueCachingFlags.NoForce, sourceAddress));
            }
            EventHandler<DisplayValueUpdatedEventArgs> display = DisplayValueUpdated;
            if (display != null)
            {
                // The display event gets the text only when the value is valid, and null
                // otherwise.
                display(this, new DisplayValueUpdatedEventArgs(parameterId, parameter.ECUId, isValid ? rawValue.Value : null, timestamp));
            }
        }

        /// <summary>
        /// The CustomTriggerManager is read when subscribing, so a later change to it takes effect
        /// only on the next subscription.
        /// </summary>
        private void Subscribe(ParameterInfo parameter)
        {
            m_parameterManager.AddParameter(m_clientId, parameter.ECUId, parameter.ParameterId, parameter.SamplingRate,
                parameter.TriggerType, OnValueUpdated, null, null, CustomTriggerManager);
        }

        private void Subscribe(GroupInfo group)
        {
            m_parameterManager.AddGroup(m_clientId, group.ECUId, group.ParameterGroup, group.SamplingRate,
                group.TriggerType, OnValueUpdated, null, null, CustomTriggerManager);
        }

        private void RemoveGroups(Predicate<GroupInfo> match)
        {
            List<GroupInfo> removed;
            lock (m_groups)
            {
                // Matches are collected before they are removed, so that after the lock is
                // released the manager can be told about each one.
                removed = m_groups.FindAll(match);
                m_groups.RemoveAll(match);
            }
            if (m_isActive)
            {
                removed.ForEach(group => m_parameterManager.RemoveGroup(m_clientId, group.ECUId, group.ParameterGroup));
            }
        }
    }
}
