/*
 * Holds one manager per connection id, created on first request by GetManager and kept in a static
 * dictionary. Each manager owns two maps. Parameters are keyed by source address and then by
 * parameter id; groups are keyed by source address and then by group id. AddParameter, AddGroup,
 * the Remove methods and ForceFireDataChangedEvent run under one lock. Broadcast clients are
 * attached to parameters that already exist under any source address. A client's value is
 * replayed, polled, or its id is queued until the upper layer reports an established connection.
 * The constructor registers the performance-test provider, poller, broadcast listener and
 * connection-status handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.Kernel.EvaluatorServices;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    class MonitoredParameterManager
    {
        #region Private Members

        /// <summary>
        /// Registry of managers keyed by connection id; an entry is added once and never removed
        /// here.
        /// </summary>
        private static Dictionary<int, MonitoredParameterManager> MonitoredParameterManagers = new Dictionary<int, MonitoredParameterManager>();       
        private int m_connectionId;
        private ParameterPoller m_parameterPoller;

        /// <summary>
        /// Source address, then parameter id, to the monitored parameter. Standard parameters added
        /// by AddParameter all sit under the DefaultPGN key.
        /// </summary>
        private Dictionary<int, Dictionary<int, MonitoredParameter>> m_parameters;
        /// <summary>
        /// Ids whose conversion was not supported when a broadcast client asked for them; each id
        /// is listed once. They are replayed when the upper layer connects.
        /// </summary>
        private List<int> m_broadcastParametersToConvert;
        /// <summary>
        /// Source address, then group id, to the monitored groups; AddGroup puts one group per
        /// source address into each list.
        /// </summary>
        private Dictionary<int, Dictionary<int, List<MonitoredGroup>>> m_groups;

        /// <summary>
        /// Taken by AddParameter, AddGroup, RemoveParameter, RemoveGroup and
        /// ForceFireDataChangedEvent.
        /// </summary>
        private object m_monitoredParameterManagerLock;

        /// <summary>
        /// Last upper-layer status seen; each event is compared against it so that only real
        /// transitions act.
        /// </summary>
        private ConnectionStatus m_upperLayerStatus;

       
        #endregion

        #region Constructor
        /// <summary>
        /// Private so that managers come only from GetManager.
        /// </summary>
        private MonitoredParameterManager(int connectionId)
        {
            m_connectionId = connectionId;
            ParameterRead2PerfTestProvider.Add(m_connectionId, new InsitePerfTestValueProvider());

            MessageLog.WriteEntry(this, "MonitoredParameterManager ConnectionId: " + m_connectionId + " created.", MessageType.Info, Level2Setting.Verbose);

            m_monitoredParameterManagerLock = new object(); 

            m_parameters = new Dictionary<int, Dictionary<int, MonitoredParameter>>();
            m_broadcastParametersToConvert = new List<int>();
            m_groups = new Dictionary<int, Dictionary<int, List<MonitoredGroup>>>();
            ParameterPoller = new ParameterPoller(connectionId);
            BroadcastParameterMonitor = new BroadcastParameterListener(connectionId, Utilities.ParameterFactory);

            m_upperLayerStatus = DatalinkLayers.DatalinkLayerStatus(m_connectionId, (uint)DataLinkKey.UpperLayer, DateTime.Now);
            // The handler receives status events for every connection; OnConnectionStatusChanged
            // keeps only its own connection id.
            EventRouter.Instance.AddEventHandler(this.GetType().Name, (uint)MonitorServiceEvents.ConnectionStatusChanged, new EventHandler((sender, e) => OnConnectionStatusChanged(sender, (ConnectionStatusEventArgs)e)));
        }

        private void OnConnectionStatusChanged(object sender, ConnectionStatusEventArgs connectArgs)
        {
            if (connectArgs.ConnectionId == m_connectionId)
            {
                ConnectionStatus status = DatalinkLayers.DatalinkLayerStatus(m_connectionId, (uint)DataLinkKey.UpperLayer, DateTime.Now);
                if(!m_upperLayerStatus.Equals(status))
                {
                    m_upperLayerStatus = status;
                    // On a transition to ConnectionEstablished, every queued broadcast id under
                    // every source address is replayed with its stored value. When nothing is
                    // stored, the null result sends a null value to clients.
                    if( m_upperLayerStatus == ConnectionStatus.ConnectionEstablished )
                    {
                        MonitoredParameter parameter;
                        foreach (int sourceAddress in m_parameters.Keys)
                        {
                            foreach (int parameterID in m_broadcastParametersToConvert)
                            {
                                if (m_parameters[sourceAddress].TryGetValue(parameterID, out parameter))
                                {
                                    IParameterValue parameterValue = parameter.ParameterObject as IParameterValue;
                                    parameter.OnReadComplete(0, true, parameterValue);
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The first call for a connection id creates and registers the manager; later calls return
        /// that same instance.
        /// </summary>
        public static MonitoredParameterManager GetManager(int connectionId)
        {
            MonitoredParameterManager result;
            if (MonitoredParameterManager.MonitoredParameterManagers.TryGetValue(connectionId, out result))
            {
                return result;
            }
            result = new MonitoredParameterManager(connectionId);
            MonitoredParameterManager.MonitoredParameterManagers.Add(connectionId, result);
            return result;
        }

        /// <summary>
        /// Adds the monitored parameter.
        /// </summary>
        /// <param name="clientId">The client id.</param>
        /// <param name="ecuId">The ECU id.</param>
        /// <param name="parameterId">The parameter id.</param>
        /// <param name="valueUpdatedCallback">The value updated callback.</param>
        /// <param name="readCompleteCallback">The read complete callback.</param>
        public void AddParameter(int clientId, int ecuId, int parameterId, int samplingRate, 
            TriggerType triggerType, ValueUpdatedDelegate valueUpdatedCallback,
            ValueUpdatedDelegate nonStandardValueUpdatedCallback, ReadCompleteDelegate readCompleteCallback,
            CustomTriggerManager customTriggerManager = null)
        {
            // Standard parameters are looked up and stored under the DefaultPGN key, so only one
            // monitored item exists per parameter id.
            lock (m_monitoredParameterManagerLock)
            {
                //Check if a monitored param already exists for a particular parameter.
                MonitoredParameter monitoredParameter = FindMonitoredParameter(
                    parameterId, (int)ApiIds.DefaultPGN);

                if (monitoredParameter == null)
                {
                    monitoredParameter = new MonitoredParameter(m_connectionId, parameterId);

                    if (m_parameters.ContainsKey((int)ApiIds.DefaultPGN) == false)
                    {
                        m_parameters.Add((int)ApiIds.DefaultPGN, new Dictionary<int, MonitoredParameter>());
                    }

                    m_parameters[(int)ApiIds.DefaultPGN].Add(parameterId, monitoredParameter);
                }

                // A client that is already registered is removed first, then added back with the
                // new trigger type and sampling rate.
                monitoredParameter.RemoveClientFromMonitoring(clientId);
                monitoredParameter.ApplyTriggerType(triggerType);
                monitoredParameter.ApplySamplingRate(samplingRate);
                // Without a customTriggerManager the default trigger id and locale are used.
                monitoredParameter.AddClientForMonitoring(clientId, valueUpdatedCallback, customTriggerManager?.CustomTriggerId ?? default, customTriggerManager?.LocaleAbbreviation ?? default);

                if (readCompleteCallback != null)
                {
                    // The null result takes MonitoredParameter's null path and sends a null value
                    // to clients.
                    monitoredParameter.OnReadComplete(0, true, null);
                }
            }
        }

        /// <summary>
        /// Adds the monitored group.
        /// </summary>
        /// <param name="clientId">The client id.</param>
        /// <param name="ecuId">The ECU id.</param>
        /// <param name="group">The parameter group.</param>
        /// <param name="valueUpdatedCallback">The value updated callback.</param>
        /// <param name="readCompleteCallback">The read complete callback.</param>
        public void AddGroup(int clientId, int ecuId, IParameterGroup group, int samplingRate,
            TriggerType triggerType, ValueUpdatedDelegate valueUpdatedCallback,
            ValueUpdatedDelegate nonStandardValueUpdatedCallback, ReadCompleteDelegate readCompleteCallback,
            CustomTriggerManager customTriggerManager = null)
        {
            lock (m_monitoredParameterManagerLock)
            {
                //Check if a monitored group already exists for a particular parameter group.
                List<int> sourceAddresses;
                // If no group exists yet, one is created for each source address on the
                // upper-layer data link. An empty address list therefore creates no group and
                // registers no client.
                List<MonitoredGroup> monitoredGroups = FindMonitoredGroup(ecuId, group, out sourceAddresses);

                if (monitoredGroups == null)
                {
                    monitoredGroups = new List<MonitoredGroup>();

                    foreach (int sourceAddress in sourceAddresses)
                    {
                        // Standard groups are built from the group passed in; non-standard groups
                        // start empty and fill themselves once their read completes.
                        MonitoredGroup monitoredGroup = ConvertGrouptoMonitoredGroup(group);

                        monitoredGroups.Add(monitoredGroup);
                        
                        if (m_groups.ContainsKey(sourceAddress) == false)
                        {
                            m_groups.Add(sourceAddress, new Dictionary<int, List<MonitoredGroup>>());
                        }
                            
                        if (m_groups[sourceAddress].ContainsKey(group.Id) == false)
                        {
                            m_groups[sourceAddress].Add(group.Id, new List<MonitoredGroup>());
                        }

                        m_groups[sourceAddress][group.Id].Add(monitoredGroup);
                    }
                }

                foreach (MonitoredGroup monitoredGroup in monitoredGroups)
                {
                    monitoredGroup.RemoveClientFromMonitoring(clientId);
                    monitoredGroup.ApplyTriggerType(triggerType);
                    monitoredGroup.ApplySamplingRate(samplingRate);
                    // Every add initializes the group again with this connection, before the
                    // client is attached.
                    monitoredGroup.InitializeGroup(m_connectionId);
                    monitoredGroup.AddClientForMonitoring(clientId, valueUpdatedCallback, customTriggerManager?.CustomTriggerId ?? default, customTriggerManager?.LocaleAbbreviation ?? default);

                    if (readCompleteCallback != null)
                    {
                        // A non-standard group given a null result sends a null value to clients.
                        monitoredGroup.OnReadComplete(0, true, null);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the monitored standard Parameter.
        /// </summary>
        /// <param name="clientId">The client id.</param>
        /// <param name="ecuId">The ECU id.</param>
        /// <param name="parameterId">The parameter id.</param>
        public void RemoveParameter(int clientId, int ecuId, int parameterId)
        {
            lock (m_monitoredParameterManagerLock)
            {
                //Checks if a monitored param already exists for a particular parameter.
                MonitoredParameter monitoredParameter = FindMonitoredParameter(parameterId, (int)ApiIds.DefaultPGN);

                if (monitoredParameter != null)
                {
                    MessageLog.WriteEntry(monitoredParameter,
                               String.Concat("Remove Standard Parameter - ", " ECUID:", ecuId.ToString(), ", PID:", parameterId, ", SA:", ((uint)ApiIds.DefaultPGN).ToString()),
                               MessageType.Info, Level2Setting.Verbose);
                    monitoredParameter.RemoveClientFromMonitoring(clientId);
                }
            }
        }

        /// <summary>
        /// Removes the monitored group.
        /// </summary>
        /// <param name="clientId">The client id.</param>
        /// <param name="ecuId">The ECU id.</param>
        /// <param name="group">The parameter group.</param>
        public void RemoveGroup(int clientId, int ecuId, IParameterGroup group)   
        {
            lock (m_monitoredParameterManagerLock)
            {
                //Checks if a monitored group already exists for a particular parameter group.
                List<int>sourceAddresses; 
                // Nothing is removed when no source addresses exist or no group matches.
                List<MonitoredGroup> monitoredGroups = FindMonitoredGroup(ecuId, group, out sourceAddresses);

                if (monitoredGroups != null)
                {
                    foreach (MonitoredGroup monitoredGroup in monitoredGroups)
                    {
                        monitoredGroup.RemoveClientFromMonitoring(clientId);
                    }
                }
            }
        }

        /// <summary>
        /// Fires data changed event for the particular client.
        /// </summary>
        /// <param name="clientId">The client id.</param>
        public void ForceFireDataChangedEvent(int clientId)
        {
            lock (m_monitoredParameterManagerLock)
            {
                // Covers every stored parameter under every source address; groups are not
                // included.
                foreach (int sourceAddress in m_parameters.Keys)
                {
                    foreach (int parameterId in m_parameters[sourceAddress].Keys)
                    {
                        m_parameters[sourceAddress][parameterId].ForceFireDataChangedEvent(clientId);
                    }
                }
            }
        }

        public ParameterPoller ParameterPoller
        {
            get
            {
                return m_parameterPoller;
            }
            set
            {
                m_parameterPoller = value;
            }
        }

        public BroadcastParameterListener BroadcastParameterMonitor { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Converts the group.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <returns></returns>
        private MonitoredGroup ConvertGrouptoMonitoredGroup(IParameterGroup group)
        {
            // Group types other than standard and non-standard give null.
            if (group is IStandardGroup)
            {
                MonitoredGroup monitoredGroup = new MonitoredStandardGroup(group);

                return monitoredGroup;
            }

            if (group is INonStandardGroup)
            {
                MonitoredGroup monitoredGroup = new MonitoredNonStandardGroup();

                return monitoredGroup;
            }

            return null;
        }

        /// <summary>
        /// Finds the monitored parameter.
        /// </summary>
        /// <param name="parameterId">The parameter id.</param>
        /// <param name="sourceAddress">Messages with a particular source address</param>
        /// <returns>
        /// A monitored parameter
        /// </returns>
        internal MonitoredParameter FindMonitoredParameter(int parameterId, int sourceAddress)
        {
            // Returns null when either the source address or the parameter id is missing.
            if (m_parameters.ContainsKey(sourceAddress))
            {
                if (m_parameters[sourceAddress].ContainsKey(parameterId))
                {
                    return m_parameters[sourceAddress][parameterId];
                }
            }
            return null;
        }


        /// <summary>
        /// Finds the monitored group.
        /// </summary>
        /// <param name="ecuId">The ECU id.</param>
        /// <param name="group">The group.</param>
        /// <param name="sourceAddresses">Messages with a particular source address</param>
        /// <returns>the list of monitored groups</returns>
        private List<MonitoredGroup> FindMonitoredGroup(int ecuId, IParameterGroup group, out List<int> sourceAddresses)
        {
            // Source addresses come from the connection's upper-layer data link. The first
            // address, in list order, that has this group id decides the result.
            sourceAddresses = DataLinks.Instance.GetSourceAddressesForDataLink(m_connectionId, (uint)DataLinkKey.UpperLayer);
            
            if (sourceAddresses.Count == 0)
            {
                return null;
            }

            foreach (int sourceAddress in sourceAddresses)
            {
                if (m_groups.ContainsKey(sourceAddress))
                {
                    if (m_groups[sourceAddress].ContainsKey(group.Id))
                    {
                        return m_groups[sourceAddress][group.Id];
                    }
                }
            }

            return null;
        }

        #region Broadcast Monitoring

        /// <summary>
        /// Attaches the client to the parameter under every source address that has this id. A
        /// stored value is replayed; if there is none, the parameter is polled when conversion is
        /// supported, and otherwise the id is queued. Unlike AddParameter, this method does not
        /// take the manager lock.
        /// </summary>
        public void AddClientForBroadcastMonitoring(BroadcastMonitorClientInfo client)
        {
            foreach (int sourceAddress in m_parameters.Keys)
            {
                Dictionary<int, MonitoredParameter> sourceAddressParameters = m_parameters[sourceAddress];

                if (!sourceAddressParameters.ContainsKey(client.ParameterID))
                    continue;

                MonitoredParameter param = sourceAddressParameters[client.ParameterID];
                // The client is added before the sampling rate and trigger type are applied, the
                // reverse of the order used in AddParameter.
                param.AddClientForMonitoring(client.ClientID, client.MonitorCallback, client.CustomTriggerId, client.LocaleAbbreviation);
                param.ApplySamplingRate(client.SamplingRate);
                param.ApplyTriggerType(client.TriggerType);

                IParameterValue parameterValue = param.ParameterObject as IParameterValue;
                if (parameterValue != null)
                {
                    param.OnReadComplete(0, true, parameterValue);
                }
                else if (new EcmHelper().ParameterConversionIsSupported(m_connectionId, sourceAddress, client.ParameterID))
                {
                    // The source address is set before polling so that the item knows where its
                    // reads come from.
                    param.ECUId = sourceAddress;
                    ParameterPoller.AddParameter(sourceAddress, client.ParameterID, param.OnReadComplete);
                }
                else
                {
                    // The Contains check keeps the queue unique, so the message is logged only
                    // once per id, with the id in hex.
                    if (m_broadcastParametersToConvert.Contains(client.ParameterID) == false)
                    {
                        MessageLog.WriteEntry(this, "The conversion settings internal to the ECM Services or DDDL file does not yet have support for parameter(" + client.ParameterID.ToString("x") + ").", MessageType.Info, Level2Setting.Verbose);

                        m_broadcastParametersToConvert.Add(client.ParameterID);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the client from every parameter under every source address; groups are not
        /// touched.
        /// </summary>
        public void RemoveClientFromBroadcastMonitoring(int clientId)
        {
            foreach (int sourceAddress in m_parameters.Keys)
            {
                Dictionary<int, MonitoredParameter> sourceAddressParameters = m_parameters[sourceAddress];

                foreach (int parameterId in sourceAddressParameters.Keys)
                {
                    MonitoredParameter param = sourceAddressParameters[parameterId];
                    param.RemoveClientFromMonitoring(clientId);
                }
            }
        }

        #endregion

        #endregion
    }
}
