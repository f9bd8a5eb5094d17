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
                return null;
            }

            set
            {
            }
        }

        public string ParameterId
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// The parameter id comes first and the value second, the reverse of the property order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
        }
    }
}
