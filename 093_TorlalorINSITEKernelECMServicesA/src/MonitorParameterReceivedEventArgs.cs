/*
 * Immutable event data for a received monitored value. It holds the parameter as a string and its
 * value as an untyped object, and only the constructor sets them.
 */
using System;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>A parameter value received from the ECU's broadcast.</summary>
    public class MonitorParameterReceivedEventArgs : EventArgs
    {
        public MonitorParameterReceivedEventArgs(string parameter, object value)
        {
            Parameter = parameter;
            Value = value;
        }

        public string Parameter { get; private set; }

        public object Value { get; private set; }
    }
}
