using System;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>When a monitor read a value: now, or answering an earlier request.</summary>
    public enum MonitorReadTiming
    {
        Synchronous,
        Asynchronous
    }

    /// <summary>Whether a value passes the monitor's cache even when it did not change.</summary>
    public enum ValueCachingFlags
    {
        NoForce,
        Force
    }

    /// <summary>
    /// A new value of a monitored parameter: the value object read, and what it came from (the
    /// parameter, or the logger for an event marker).
    /// </summary>
    public class RawValueUpdatedEventArgs : EventArgs
    {
        public RawValueUpdatedEventArgs(DateTime timestamp, int connectionId, int parameterId, object value, object source,
            MonitorReadTiming readTiming, ValueCachingFlags cachingFlags, int sourceAddress)
        {
            Timestamp = timestamp;
            ConnectionID = connectionId;
            ParameterID = parameterId;
            Value = value;
            Source = source;
            ReadTiming = readTiming;
            CachingFlags = cachingFlags;
            SourceAddress = sourceAddress;
        }

        public DateTime Timestamp { get; private set; }

        public int ConnectionID { get; private set; }

        public int ParameterID { get; private set; }

        public object Value { get; private set; }

        public object Source { get; private set; }

        /// <summary>The parameter the value was read from; null when the source is no parameter.</summary>
        public IParameter Parameter
        {
            get { return Source as IParameter; }
        }

        public MonitorReadTiming ReadTiming { get; private set; }

        public ValueCachingFlags CachingFlags { get; private set; }

        public int SourceAddress { get; private set; }
    }
}
