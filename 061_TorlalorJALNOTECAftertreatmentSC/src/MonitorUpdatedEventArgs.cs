using System;

namespace Torlalor.JALNOTEC.AftertreatmentSCRAirSupplyValveClickTestRightBank
{
    /// <summary>
    /// A new display value of a monitored parameter (its token).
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
