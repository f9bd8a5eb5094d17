/*
 * Tracks one non-standard parameter for its clients. OnReadComplete stores the parameter that was
 * read, along with its id and description, and logs it. Until a read succeeds, m_parameter is null
 * and ParameterId is 0, so FireEventToClient only forwards the raw current value. After a read, a
 * client with a performance-test parameter has its monitoring moved onto that parameter and onto
 * each evaluator input. Other clients get the value evaluated when they asked for a specific
 * parameter id. Every path ends in exactly one callback to the client.
 */
using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.Kernel.EvaluatorServices;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    class MonitoredNonStandardParameter : MonitoredParameter
    {
        /// <summary>
        /// Zero until OnReadComplete receives an IParameter; it is the id sent in every callback.
        /// </summary>
        public int ParameterId { get; private set; }

        #region Private Members

        private string m_description;
        /// <summary>
        /// Null until a successful read; FireEventToClient skips all evaluation while it is null.
        /// </summary>
        private IParameter m_parameter;

        #endregion

        /// <summary>
        /// A result that is not an IParameter sends a null value to clients and keeps any parameter
        /// stored by an earlier read.
        /// </summary>
        public override void OnReadComplete(int requestId, bool requestSuccessful, object result)
        {
            IParameter readParameter = result as IParameter;
            if (readParameter == null)
            {
                SendNullValueToClients();
                return;
            }

            m_parameter = readParameter;
            ParameterId = m_parameter.Id;
            m_description = m_parameter.Description;

            // Parameters that support messaging also log through themselves, with the source
            // address cast to uint.
            var messageLogger = m_parameter as Torlalor.INSITE.Kernel.ECMServicesCommonTypes.IMessageSupport;
            if (messageLogger != null)
            {
                messageLogger.LogMessage(m_parameter.Description + ", NonStandard Parameter Added To Read - ID: " + m_parameter.Id + ", SA:" + (uint)m_parameter.LastSourceAddress, Torlalor.INSITE.MessageLogger.MessageType.Info, Level1Setting.Normal);
            }
            MessageLog.WriteEntry(this, "Added NonStandard Parameter To Read - ID: " + m_parameter.Id + ", SA:" + m_parameter.LastSourceAddress, MessageType.Info, Level1Setting.Normal);
        }
     
        protected override void FireEventToClient(ClientInfo clientInfo)
        {
            object currentValue = CurrentValue;
            DateTime currentTime = DateTime.Now;
            // Unlike the group version, no selected-parameter count is involved; validity needs
            // only a functional item and a non-null value.
            bool isValid = m_isFunctional && currentValue != null;

            if (m_parameter != null)
            {
                IParameter performanceParam = clientInfo.Value.PerformanceTestParameter;
                if (performanceParam != null)
                {
                    if (m_isFunctional)
                    {
                        // The performance parameter is looked up at this parameter's last source
                        // address, not at its own.
                        MonitoredParameter monitoredParameter = FindMonitoredParameter(performanceParam.Id, m_parameter.LastSourceAddress);
                        if (monitoredParameter != null && clientInfo.PerfTestEvaluator != null)
                        {
                            monitoredParameter.RemoveClientFromMonitoring(clientInfo.Key);
                            monitoredParameter.ApplyTriggerType(clientInfo.Value.TriggerType);
                            monitoredParameter.ApplySamplingRate(clientInfo.Value.SamplingRate);
                            monitoredParameter.AddClientForMonitoring(clientInfo.Key, clientInfo.CallbackFunction, clientInfo.PerfTestEvaluator.CustomTriggerId, clientInfo.LocaleAbbreviation);

                            // Clears the evaluator's stored values before each input parameter is
                            // registered again under the evaluator's key.
                            clientInfo.PerfTestEvaluator.ClearParameterValueForNonStandardEvaluation();
                            var perfTestKeys = clientInfo.PerfTestEvaluator.GetParameterKeys();

                            if (perfTestKeys != null)
                            {
                                foreach (var parameterKey in perfTestKeys)
                                {
                                    IParameter parameter = (IParameter)clientInfo.PerfTestEvaluator.GetParameter(parameterKey);
                                    // Each evaluator input is looked up at its own last source
                                    // address.
                                    MonitoredParameter monitoredParameterForEval = FindMonitoredParameter(parameter.Id, parameter.LastSourceAddress);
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
                        MonitoredParameter monitoredParameter = FindMonitoredParameter(performanceParam.Id, m_parameter.LastSourceAddress);
                        if (monitoredParameter != null && clientInfo.PerfTestEvaluator != null)
                        {
                            monitoredParameter.RemoveClientFromMonitoring(clientInfo.Key);
                        }
                    }
                    // Set whenever a performance parameter exists, functional or not.
                    clientInfo.IsEvaluating = true;
                }
                else
                {
                    // Evaluated only when the client asked for a non-zero parameter id and a value
                    // exists; otherwise the raw value is sent.
                    if (clientInfo.Value.ParameterId != 0)
                        if (currentValue != null)
                        {
                            currentValue = EvaluateValue(clientInfo, m_parameter, currentValue);
                        }
                }
            }

            // Sends this item's ParameterId, not the client's requested id.
            clientInfo.CallbackFunction(clientInfo.RequestId, m_connectionId, ParameterId, currentValue, currentTime, isValid, null);
        }

    }
}
