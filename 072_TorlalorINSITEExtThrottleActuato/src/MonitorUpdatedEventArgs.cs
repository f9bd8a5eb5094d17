/*
 * Event data pairing a monitored parameter's id with its current value, both held as strings and
 * replaceable through their setters.
 */
namespace Torlalor.INSITE.ExtThrottleActuatorInstallCalibrateTest
{
    using System;

    public class MonitorUpdatedEventArgs : EventArgs
    {
        private string value;
        private string parameterId;

        public string Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }

        public string ParameterId
        {
            get
            {
                return this.parameterId;
            }
            set
            {
                this.parameterId = value;
            }
        }

        /// <summary>
        /// Takes the id first and the value second, the reverse of the property order.
        /// </summary>
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            this.parameterId = parameterId;
            this.value = value;
        }
    }
}
