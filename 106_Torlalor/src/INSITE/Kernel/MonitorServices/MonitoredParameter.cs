/*
 * Tracks one standard parameter and decides for each client when to call back. OnReadComplete
 * stores the IParameterValue and its source address. FireEventToClient combines three inputs to
 * choose whether to fire: the value-changed trigger tested against m_cachedValue, the periodic
 * countdown in TimeToFire, and a separate countdown for performance-test evaluation. It then
 * evaluates the value and invokes the callback. m_cachedValue belongs to the item, so a change
 * seen while firing for one client also changes the comparison for the next client.
 */
using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.Kernel.EvaluatorServices;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    class MonitoredParameter : MonitoredItem
    {
        /// <summary>
        /// Another name for m_sourceAddress. The manager sets it before polling, and each
        /// successful OnReadComplete overwrites it.
        /// </summary>
        public int ECUId
        {
            get
            {
                return m_sourceAddress;
            }
            set
            {
                m_sourceAddress = value;
            }
        }

        /// <summary>
        /// The last IParameterValue read, or null; the manager passes it back to OnReadComplete to
        /// replay a value.
        /// </summary>
        public object ParameterObject
        {
            get
            {
                return m_parameterValue;
            }
        }

        #region Private Members

        private int m_parameterId;
        /// <summary>
        /// Last value that passed the value-changed test; it is updated only when that test passes.
        /// </summary>
        private object m_cachedValue;
        private IParameterValue m_parameterValue;
        private int m_sourceAddress;

        #endregion

        #region Constructor

        /// <summary>
        /// Keeps its own copy of the id in m_parameterId, which is the id every callback reports.
        /// </summary>
        public MonitoredParameter(int connectionId = 0, int parameterId = 0)
        {
            m_connectionId = connectionId;
            m_parameterId = parameterId;
            ParameterId = parameterId;
        }

        /// <summary>
        /// A null result, as passed by the manager's AddParameter, or any non-IParameterValue
        /// result sends a null value to clients and keeps the previous value.
        /// </summary>
        public override void OnReadComplete(int requestId, bool requestSuccessful, object result)
        {
            IParameterValue parameterValue = result as IParameterValue;
            if (parameterValue != null)
            {
                m_parameterValue = parameterValue;
                m_sourceAddress = m_parameterValue.SourceAddress;

                var messageLogger = parameterValue.Parameter as Torlalor.INSITE.Kernel.ECMServicesCommonTypes.IMessageSupport;
                if (messageLogger != null)
                {
                    messageLogger.LogMessage(parameterValue.Parameter.Description + ", Standard Parameter Added To Read - ID: " + parameterValue.Parameter.Id + ", SA:" + (uint)parameterValue.SourceAddress, Torlalor.INSITE.MessageLogger.MessageType.Info, Level1Setting.Normal);
                }
                MessageLog.WriteEntry(this, "Added Standard Parameter To Read - ID: " + parameterValue.Parameter.Id + ", SA:" + parameterValue.SourceAddress, MessageType.Info, Level1Setting.Normal);
            }
            else
            {
                SendNullValueToClients();
            }
        }
    
        #endregion

        #region Private Methods

        protected override void FireEventToClient(ClientInfo clientInfo)
        {
            DateTime timeStamp = DateTime.Now;
            bool isValid = m_isFunctional && CurrentValue != null;
            object currentValue = CurrentValue, convertedValue = CurrentValue;
            bool shouldFireCallback = false;

            // Fires in three cases. First, ValueChanged is set and the client has never fired.
            // Second, the trigger equals ValueChanged exactly and the value differs from the
            // cache. Third, ValueChanged is set, the value equals the cache, and the client does
            // not ignore identical values. Because the second case uses ==, it does not apply when
            // Periodic is set as well.
            if ((TriggerType.HasFlag(TriggerType.ValueChanged) && !clientInfo.HasFiredOnce)
                || (TriggerType == TriggerType.ValueChanged && !Equals(currentValue, m_cachedValue))
                || (TriggerType.HasFlag(TriggerType.ValueChanged) && Equals(currentValue, m_cachedValue) && clientInfo.IgnoreIdenticalValues == false))
            {
                m_cachedValue = currentValue;
                shouldFireCallback = true;
            }

            // Remembers whether the value-changed test passed, before the periodic and performance
            // checks can also set shouldFireCallback.
            bool shouldFireCallbackConditionally = shouldFireCallback;

            // Periodic firing happens once the client's countdown has reached zero or less.
            if (TriggerType.HasFlag(TriggerType.Periodic) && clientInfo.TimeToFire <= 0.0)
            {
                // The && binds tighter than ||. SamplingRateChanged is therefore cleared either on
                // a first fire with a new non-null value, or whenever the value equals either of
                // the not-supported codes.
                if (currentValue != null && !clientInfo.HasFiredOnce && !Equals(currentValue, m_cachedValue) || Equals(currentValue, ((long)parameterKeys.SpnNotSupported)) || Equals(currentValue, ((long)parameterKeys.SourceAddressNotSupported)))
                {
                    clientInfo.SamplingRateChanged = false;
                }
                // While SamplingRateChanged stays true, the periodic slot passes without firing,
                // but the countdown is still moved forward.
                if (clientInfo.SamplingRateChanged == false)
                {
                    shouldFireCallback = true;
                }
                if (clientInfo.Value.SamplingRate > 0)
                {
                    // SamplingRate is in milliseconds. For example, 250 becomes 250 × 10,000
                    // ticks, which is a TimeSpan of 250 ms, so TimeToFire grows by 250.
                    clientInfo.TimeToFire += new TimeSpan(clientInfo.Value.SamplingRate * TimeSpan.TicksPerMillisecond).TotalMilliseconds;
                }
                else
                {
                    // A rate of zero or less falls back to SAMPLING_RATE_INTERVAL.
                    clientInfo.TimeToFire += SAMPLING_RATE_INTERVAL;
                }
            }

            // With no performance parameter the active evaluator is used. With one, the active
            // evaluator is used until the client first fires, and the performance-test evaluator
            // after that.
            IEvaluator evaluator = null;
            IParameter performanceParam = clientInfo.Value.PerformanceTestParameter;
            if (performanceParam == null)
            {
                evaluator = clientInfo.ActiveEvaluator;
            }
            else
            {
                if (clientInfo.HasFiredOnce == false)
                {
                    evaluator = clientInfo.ActiveEvaluator;
                }
                else
                {
                    evaluator = clientInfo.PerfTestEvaluator;
                }

                // The performance countdown is a TimeSpan and follows the same reset and advance
                // rules as the periodic block above; it falls back to SampleRate when the rate is
                // zero or less.
                if (clientInfo.TimeToFirePerfEvaluator.TotalMilliseconds <= 0.0)
                {
                    if (currentValue != null && !clientInfo.HasFiredOnce && !Equals(currentValue, m_cachedValue) || Equals(currentValue, ((long)parameterKeys.SpnNotSupported)) || Equals(currentValue, ((long)parameterKeys.SourceAddressNotSupported)))
                    {
                        clientInfo.SamplingRateChanged = false;
                    }
                    if (clientInfo.SamplingRateChanged == false)
                    {
                        shouldFireCallback = true;
                    }
                    if (clientInfo.Value.SamplingRate > 0)
                    {
                        clientInfo.TimeToFirePerfEvaluator += new TimeSpan(clientInfo.Value.SamplingRate * TimeSpan.TicksPerMillisecond);
                    }
                    else
                    {
                        clientInfo.TimeToFirePerfEvaluator += SampleRate;
                    }
                }
            }

            if (shouldFireCallback)
            {
                if (performanceParam == null)
                {
                    if (currentValue != null)
                    {
                        // The evaluated result replaces currentValue, but the callback sends
                        // convertedValue, the raw value inside the IParameterValue. A value that
                        // is not an IParameterValue is sent as it is.
                        IParameterValue paramValue = currentValue as IParameterValue;
                        if (paramValue != null)
                        {
                            currentValue = EvaluateValue(clientInfo, paramValue.Parameter, paramValue.Value);
                            convertedValue = paramValue.Value;
                        }
                    }
                    // Status is updated only for a valid value with an evaluator, an update
                    // service and a non-zero source address.
                    if (isValid && clientInfo.ActiveEvaluator != null && clientInfo.ActiveEvaluator.UpdateStatusService != null && m_sourceAddress != 0)
                    {
                        clientInfo.ActiveEvaluator.UpdateStatusService.UpdateStatusData(m_sourceAddress);
                    }
                    if (performanceParam == null)
                    {
                        clientInfo.CallbackFunction(clientInfo.RequestId, m_connectionId, m_parameterId, convertedValue, timeStamp, isValid, null);
                    }
                    shouldFireCallbackConditionally = true;
                }
                else if (clientInfo.IsEvaluating)
                {
                    IParameterValue paramValue = currentValue as IParameterValue;
                    if (paramValue != null)
                    {
                        // Evaluated against the performance parameter's id.
                        currentValue = EvaluateValue(clientInfo, paramValue, performanceParam.Id);
                        convertedValue = paramValue.Value;
                    }
                    // Calls back here only when the value-changed test failed, so the block below
                    // cannot send a second callback for the same fire.
                    if (clientInfo.Value.EvaluateOverRead && !shouldFireCallbackConditionally)
                    {
                        clientInfo.CallbackFunction(clientInfo.RequestId, m_connectionId, m_parameterId, convertedValue, timeStamp, isValid, null);
                    }

                    clientInfo.HasFiredOnce = true;
                }
                else
                {
                    // Before evaluation starts, the fire only marks the client as fired and sends
                    // no callback.
                    clientInfo.HasFiredOnce = true;
                }
            }

            // With a performance parameter, a change that passed the value-changed test updates
            // status and calls back. Without EvaluateOverRead, the callback carries the chosen
            // evaluator's statistics.
            if (shouldFireCallbackConditionally && performanceParam != null)
            {
                //Evaluate over Reads
                if ((isValid && clientInfo.ActiveEvaluator != null && clientInfo.ActiveEvaluator.UpdateStatusService != null && m_sourceAddress != 0))
                {
                    clientInfo.ActiveEvaluator.UpdateStatusService.UpdateStatusData(m_sourceAddress);
                }

                if (clientInfo.Value.EvaluateOverRead)
                {
                    if (shouldFireCallback == true)
                    {
                        clientInfo.CallbackFunction(clientInfo.RequestId, m_connectionId, m_parameterId, convertedValue, timeStamp, isValid, null);
                    }
                }
                else
                {
                    clientInfo.CallbackFunction(clientInfo.RequestId, m_connectionId, m_parameterId, convertedValue, timeStamp, isValid, evaluator.Statistics);
                }
            }
        }

        #endregion
    }
}
