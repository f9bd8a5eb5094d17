/*
 * Holds the limits for one quantity: LowerSpec and UpperSpec as whole numbers, a Units label and a
 * double StdDevSpec, each serialized under its property name.
 */
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers
{
    [DataContract]
    public class TurbochargerSpeed
    {
        #region Members
        private int lowerSpec;
        private int upperSpec;
        private string units;
        private double stdDevSpec;
        #endregion

        /// <summary>
        /// These limits are int, while StartDocInletTemperature stores its LowerSpec as a double.
        /// </summary>
        [DataMember]
        public int LowerSpec { get { return lowerSpec; } set { lowerSpec = value; } }
        [DataMember]
        public int UpperSpec { get { return upperSpec; } set { upperSpec = value; } }
        [DataMember]
        public string Units { get { return units; } set { units = value; } }
        [DataMember]
        public double StdDevSpec { get { return stdDevSpec; } set { stdDevSpec = value; } }
    }
}
