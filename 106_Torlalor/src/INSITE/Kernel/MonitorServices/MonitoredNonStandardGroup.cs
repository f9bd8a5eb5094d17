/*
 * Builds and reports a non-standard parameter group. When the group read completes, it looks up
 * the group names and asks for the properties of the start node. Each node that comes back is
 * walked by PopulateGroup. Child nodes that have keys are requested in turn and come back through
 * OnParameterRead, so the tree is read one node at a time. Leaf nodes and plain parameters are
 * registered once each in the shared m_monitoredParameters. m_parameters and m_parameterGroupNames
 * are rebuilt on every OnReadComplete and are then used by the callbacks that follow it.
 * FireEventToClient sends one callback per selected parameter id.
 */
using System;
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.EvaluatorServices;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    /// <summary>
    /// Group item whose members are found from the start node and its children after the group read
    /// completes, not when the object is created.
    /// </summary>
    class MonitoredNonStandardGroup : MonitoredGroup
    {
        public IParameterGroup ParametersToRead { get; private set; }

        #region Private Members

        /// <summary>
        /// Ids already registered, either leaf nodes or plain parameters, so a repeated id is
        /// skipped. Recreated on every group read.
        /// </summary>
        private Dictionary<int, IParameter> m_parameters;
        /// <summary>
        /// Display name path per node id. GetGroupNames seeds it, and PopulateGroup extends it with
        /// "parent, child" entries.
        /// </summary>
        private Dictionary<int, string> m_parameterGroupNames;

        #endregion

        #region Constructor

        /// <summary>
        /// A result that is not an INonStandardGroup, including the null passed by the manager,
        /// sends a null value to clients and leaves the previous dictionaries in place.
        /// </summary>
        public override void OnReadComplete(int requestId, bool requestSuccessful, object result)
        {
            INonStandardGroup group = result as INonStandardGroup;
            if (group == null)
            {
                SendNullValueToClients();
                return;
            };

            m_parameters = new Dictionary<int, IParameter>();
            m_parameterGroupNames = new Dictionary<int, string>();
            // Continues only when GetGroupNames reports at least one name; a count of zero falls
            // through to the null value at the end.
            if (ParameterDatabase.GetGroupNames(group, m_parameterGroupNames) > 0)
            {
                // Marked in error until a start node is found and its properties are requested; a
                // group with no start node stays in error and reports a null value to clients.
                m_isInError = true;
                bool startNodeFound = false;
                foreach (IParameter parameter in group.Parameters)
                {
                    // Only the first parameter whose id equals NODESTART is used; the loop breaks
                    // after it.
                    if (parameter.Id != (int)OdxXmlNonStandardGroupItems.NODESTART) continue;
                    startNodeFound = true;
                    // The return value says whether the properties request was made. The node
                    // itself arrives later in OnParameterRead, so m_isInError stays false while
                    // that reply is pending.
                    m_isInError = !MultiReadHelper.GetParameterProperties(m_connectionId, parameter, OnParameterRead);
                    if (m_isInError)
                    {
                        SendNullValueToClients();
                    }

                    break;
                }

                if (!startNodeFound)
                {
                    SendNullValueToClients();
                }

                return;
            }

            SendNullValueToClients();
        }

        /// <summary>
        /// Callback for every node properties request, the start node and each keyed child. The
        /// type test is exact, so a subclass of NonStandardNode is refused and sends a null value.
        /// </summary>
        void OnParameterRead(int requestId, bool requestSuccessful, object result)
        {
            IParameter parameter = result as IParameter;
            if (parameter == null || parameter.GetType() != typeof(NonStandardNode))
            {
                SendNullValueToClients();
                return;
            }

            PopulateGroup((NonStandardNode)parameter);
        }
        #endregion

        #region Helpers

        private void PopulateGroup(NonStandardNode group)
        {
            // The node id must already have a name here, from GetGroupNames for the start node or
            // from the Add below for a child; otherwise the indexer throws KeyNotFoundException.
            string groupName = m_parameterGroupNames[group.Id];
            foreach (IParameter parameter in group.Parameters)
            {
                NonStandardNode node = parameter as NonStandardNode;
                if (node != null)
                { //Node Type
                    // Name path for the child. For example, a parent named "A" and a child named
                    // "B" give "A, B". It is stored before the child is requested so that its own
                    // PopulateGroup call can find it.
                    m_parameterGroupNames.Add(node.Id, groupName + ", " + parameter.Name);
                    // A node with keys has members of its own, so its properties are requested and
                    // the walk continues through OnParameterRead. A node with no keys is treated
                    // as a leaf and registered here.
                    if (node.Keys.Count != 0 && !m_parameters.ContainsKey(node.Id))
                    {
                        MultiReadHelper.GetParameterProperties(m_connectionId, parameter, OnParameterRead);
                    }
                    else if (!m_parameters.ContainsKey(node.Id))
                    {
                        m_parameters.Add(node.Id, parameter);
                        MonitoredParameter monitoredParameter = new MonitoredNonStandardParameter();
                        // m_monitoredParameters is shared outside this method, so the check and
                        // the add run under its SyncRoot. An id already present keeps its existing
                        // entry.
                        lock (m_monitoredParameters.SyncRoot)
                        {
                            if (!m_monitoredParameters.ContainsKey(node.Id))
                            {
                                m_monitoredParameters.Add(node.Id, monitoredParameter);
                            }
                        }
                    }

                    continue;
                }

                //SPN and FMI types
                if (m_parameters.ContainsKey(parameter.Id)) continue;
                m_parameters.Add(parameter.Id, parameter);
                MonitoredParameter monitoredParam = new MonitoredNonStandardParameter();
                lock (m_monitoredParameters.SyncRoot)
                {
                    if (!m_monitoredParameters.ContainsKey(parameter.Id))
                    {
                        m_monitoredParameters.Add(parameter.Id, monitoredParam);
                    }
                }
                // Logged only for plain parameters; leaf nodes registered above are added without
                // a log entry.
                MessageLog.WriteEntry((MonitoredNonStandardParameter) monitoredParam, "Added NonStandard Parameter To Read - ID: " + parameter.Id + ", Name: " + groupName + ", " + parameter.Name + ".", MessageType.Info, Level1Setting.Normal);
            }
        }

        /// <summary>
        /// On a client's first fire it sets HasFiredOnce and evaluates the value. On later fires,
        /// if the client has a performance-test parameter, it moves the client's monitoring onto
        /// that parameter, and the evaluator's inputs, before each callback.
        /// </summary>
        protected override void FireEventToClient(ClientInfo clientInfo)
        {
            object currentValue = CurrentValue;
            bool hasFiredOnce = clientInfo.HasFiredOnce;
            DateTime currentTime = DateTime.Now;
            // Valid only when the group is functional, at least one parameter is selected and a
            // value exists. With no selected ids the loop does not run and no callback is made.
            bool isValid = m_isFunctional && m_selectedParameters.Count > 0 && currentValue != null;
            foreach (int parameterId in m_selectedParameters)
            {
                // Later fires send the raw current value; only the first fire replaces it with the
                // evaluated value.
                object parameterValue = currentValue;
                if (hasFiredOnce)
                {
                    IParameter performanceParam = clientInfo.Value.PerformanceTestParameter;
                    if (performanceParam != null)
                    {
                        if (m_isFunctional)
                        {
                            MonitoredParameter monitoredParameter = FindMonitoredParameter(performanceParam.Id);
                            if (monitoredParameter != null && clientInfo.PerfTestEvaluator != null)
                            {
                                // Removed and then added back so that the client's registration
                                // uses the trigger type and sampling rate applied just before it.
                                monitoredParameter.RemoveClientFromMonitoring(clientInfo.Key);
                                monitoredParameter.ApplyTriggerType(clientInfo.Value.TriggerType);
                                monitoredParameter.ApplySamplingRate(clientInfo.Value.SamplingRate);
                                monitoredParameter.AddClientForMonitoring(clientInfo.Key, clientInfo.CallbackFunction, clientInfo.PerfTestEvaluator.CustomTriggerId, clientInfo.LocaleAbbreviation);


                                // The evaluator's stored values are cleared before each of its
                                // input parameters is registered again under the evaluator's key.
                                clientInfo.PerfTestEvaluator.ClearParameterValueForNonStandardEvaluation();
                                var perfTestKeys = clientInfo.PerfTestEvaluator.GetParameterKeys();

                                if (perfTestKeys != null)
                                {
                                    foreach (var parameterKey in perfTestKeys)
                                    {
                                        // Assumes every key the evaluator returns maps to an
                                        // IParameter; keys with no monitored parameter of that id
                                        // are skipped.
                                        IParameter perfParameter = (IParameter)clientInfo.PerfTestEvaluator.GetParameter(parameterKey);
                                        MonitoredParameter monitoredParameterForEval = FindMonitoredParameter(perfParameter.Id);
                                        if (monitoredParameterForEval != null)
                                        {
                                            monitoredParameterForEval.RemoveClientFromMonitoring(clientInfo.PerfTestEvaluator.Key);
                                            monitoredParameterForEval.ApplyTriggerType(clientInfo.Value.TriggerType);
                                            monitoredParameterForEval.ApplySamplingRate(clientInfo.Value.SamplingRate);
                                            monitoredParameterForEval.AddClientForMonitoring(clientInfo.PerfTestEvaluator.Key, clientInfo.CallbackFunction, clientInfo.PerfTestEvaluator.CustomTriggerId, clientInfo.LocaleAbbreviation);
                                        }
                                    }

                                }
                            }
                        }
                        else
                        {
                            // When not functional the client is only removed from the performance
                            // parameter and is not added back.
                            MonitoredParameter monitoredParameter = FindMonitoredParameter(performanceParam.Id);
                            if (monitoredParameter != null && clientInfo.PerfTestEvaluator != null)
                            {
                                monitoredParameter.RemoveClientFromMonitoring(clientInfo.Key);
                            }
                        }
                        // Set whenever a performance parameter exists, functional or not.
                        clientInfo.IsEvaluating = true;
                    }
                }
                else
                {
                    clientInfo.HasFiredOnce = true;
                    if (currentValue != null)
                    {
                        // Evaluated only when a value exists; a null current value is sent as
                        // null.
                        parameterValue = EvaluateValue(clientInfo, parameterId, currentValue);
                    }
                }
                // One callback per selected id. All of them carry the same timestamp and validity
                // flag taken before the loop.
                clientInfo.CallbackFunction(clientInfo.RequestId, m_connectionId, parameterId, parameterValue, currentTime, isValid, null);
            }
        }
        #endregion
    }
}
