/*
 * Carries one monitored parameter's id and current value as strings; the presenter acts only when
 * the id matches the status token.
 */
using System;

namespace Torlalor.INSITE.FuelOrTimingSystemTableReset
{
    public class MonitorUpdatedEventArgs : EventArgs
    {
        public string ParamaterValue { get; private set; }
        public string ParameterId { get; private set; }

        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            ParameterId = parameterId;
            ParamaterValue = value;
        }
    }
}
