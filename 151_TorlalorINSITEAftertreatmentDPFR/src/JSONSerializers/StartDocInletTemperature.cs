/*
 * Holds a single double, LowerSpec, serialized under that name; unlike the other spec types it has
 * no upper limit, units or deviation.
 */
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers
{
    [DataContract]
    public class StartDocInletTemperature
    {
        private double lowerSpec;

        [DataMember]
        public double LowerSpec { get { return lowerSpec; } set { lowerSpec = value; } }
    }
}
