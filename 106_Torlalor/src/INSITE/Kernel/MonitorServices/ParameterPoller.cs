namespace Torlalor.INSITE.Kernel.MonitorServices
{
    using Torlalor.INSITE.Kernel.ECMServicesAPI;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Reflection.Emit;
    using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
    using Torlalor.INSITE.MessageLogger;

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
        /// Cache of cancellation token sources of the polled groups
        /// </summary>
        private Dictionary<MonitoredGroup, CancellationTokenSource> _groupCancellationTokenCache;

        /// <summary>
        /// The id of the last read, handed to the read's callback
        /// </summary>
        private static int _lastRequestId;

        /// <summary>
        /// Create a parameter polling thread
        /// </summary>
        public ParameterPoller(int connectionId)
        {
            _connectionId = connectionId;
            _cancellationTokenCache = new Dictionary<int, CancellationTokenSource>();
            _groupCancellationTokenCache = new Dictionary<MonitoredGroup, CancellationTokenSource>();
        }

        /// <summary>
        /// Begin polling of a Parameter: it is read at its sample rate and each value is handed to it
        /// </summary>
        public void BeginParameterPolling(MonitoredParameter parameter)
        {
            Begin(_cancellationTokenCache, parameter.ParameterId, () => parameter.SampleRate,
                requestId => ReadParameter(parameter.ECUId, parameter.ParameterId, requestId, parameter.OnValueRead));
        }

        /// <summary>
        /// End polling of a Parameter
        /// </summary>
        /// <param name="parameter"></param>
        public void EndParameterPolling(MonitoredParameter parameter)
        {
            End(_cancellationTokenCache, parameter.ParameterId);
        }

        /// <summary>
        /// Polls a parameter of an ECU for a callback, at the default sampling rate
        /// </summary>
        public void AddParameter(int sourceAddress, int parameterId, ReadCompleteDelegate callback)
        {
            Begin(_cancellationTokenCache, parameterId, () => TimeSpan.FromMilliseconds(1000),
                requestId => ReadParameter(sourceAddress, parameterId, requestId, callback));
        }

        /// <summary>
        /// Start polling of a polling group
        /// </summary>
        /// <param name="group"></param>
        public void BeginGroupPolling(MonitoredGroup group)
        {
            Begin(_groupCancellationTokenCache, group, () => group.SampleRate, requestId =>
            {
                IParameterValues values = null;
                try
                {
                    object parameterObject;
                    Protocol protocol = Utilities.GetProtocolForParameter(_connectionId, group.SelectedParameters.FirstOrDefault(), out parameterObject);
                    IEnumerable<object> unread;
                    values = Utilities.Connector.GetReader(_connectionId).GetParameterValues(group.SelectedParameters.Cast<object>().ToList(), 0, protocol, out unread);
                }
                catch (Exception ex)
                {
                    MessageLog.WriteEntry(this, "Group read failed: " + ex.Message, MessageType.Error, Level2Setting.Normal);
                }
                group.OnValueRead(requestId, values != null, values);
            });
        }

        /// <summary>
        /// End polling of a polling group
        /// </summary>
        /// <param name="group"></param>
        public void EndGroupPolling(MonitoredGroup group)
        {
            End(_groupCancellationTokenCache, group);
        }

        /// <summary>
        /// Reads a parameter through the connection's reader, makes it with the parameter factory and
        /// hands its value (or null when it could not be read) to the callback.
        /// </summary>
        private void ReadParameter(int sourceAddress, int parameterId, int requestId, ReadCompleteDelegate callback)
        {
            ParameterValue value = null;
            try
            {
                object parameterObject;
                Protocol protocol = Utilities.GetProtocolForParameter(_connectionId, parameterId, out parameterObject);
                IParameterValue read = Utilities.Connector.GetReader(_connectionId).GetParameterValue(parameterObject, sourceAddress, protocol);
                IParameter parameter = Utilities.ParameterFactory.UpdateParameter(_connectionId, sourceAddress, parameterId, read);
                InsitePerfTestValueProvider perfTestValues = ParameterRead2PerfTestProvider.Get(_connectionId);
                if (perfTestValues != null)
                {
                    perfTestValues.SetValue(parameterId, read);
                }
                value = new ParameterValue(parameter, read.ValueAs<object>(), read.ValueType, read.ReadStatus) { SourceAddress = sourceAddress };
            }
            catch (Exception ex)
            {
                MessageLog.WriteEntry(this, "Read of parameter " + parameterId + " failed: " + ex.Message, MessageType.Error, Level2Setting.Normal);
            }
            callback(requestId, value != null && value.ReadStatus == ECMServicesErrorCodes.NoError, value);
        }

        /// <summary>
        /// Starts a polling task for the key unless one runs: it reads, then waits for the rest of
        /// the period, until it is cancelled.
        /// </summary>
        private void Begin<TKey>(Dictionary<TKey, CancellationTokenSource> cache, TKey key, Func<TimeSpan> period, Action<int> read)
        {
            var cancellation = new CancellationTokenSource();
            lock (cache)
            {
                if (cache.ContainsKey(key))
                {
                    return;
                }
                cache.Add(key, cancellation);
            }
            CancellationToken token = cancellation.Token;
            Task.Run(async () =>
            {
                while (!token.IsCancellationRequested)
                {
                    DateTime start = DateTime.Now;
                    try
                    {
                        read(Interlocked.Increment(ref _lastRequestId));
                    }
                    catch (Exception ex)
                    {
                        // A value a client could not take must not end the polling.
                        MessageLog.WriteEntry(this, "Polling: " + ex.Message, MessageType.Error, Level2Setting.Normal);
                    }
                    TimeSpan wait = period() - (DateTime.Now - start);
                    try
                    {
                        await Task.Delay(wait > TimeSpan.Zero ? wait : TimeSpan.Zero, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                }
            });
        }

        private static void End<TKey>(Dictionary<TKey, CancellationTokenSource> cache, TKey key)
        {
            CancellationTokenSource cancellation;
            lock (cache)
            {
                if (!cache.TryGetValue(key, out cancellation))
                {
                    return;
                }
                cache.Remove(key);
            }
            cancellation.Cancel();
        }
    }
}
