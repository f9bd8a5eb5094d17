/*
 * Carries a parameter identifier and its new value, both as plain strings, to handlers of a
 * monitor update. The constructor sets both, and both stay writable afterwards, so a change made
 * through one reference is seen through every other reference to the same instance.
 */
using System;
namespace Torlalor.INSITE.AftertreatmentDPFRestrictionTest
{

    public class MonitorUpdatedEventArgs : EventArgs
    {
        private string value = null;
        private string parameterId = null;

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

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            this.parameterId = parameterId;
            this.value = value;
        }
    }
}
