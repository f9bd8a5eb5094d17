using System;

namespace Torlalor.INSITE.DEFDoserSystemHeaterTest
{
    /// <summary>
    /// A new value of a monitored parameter (its token) while a TIS runs.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            ParameterId = parameterId;
            Value = value;
        }

        public string ParameterId { get; private set; }

        public string Value { get; private set; }
    }
}
