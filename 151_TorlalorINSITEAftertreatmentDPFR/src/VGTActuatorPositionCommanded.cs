/*
 * Has the same LowerSpec, UpperSpec and Units members as VGTActuatorPosition but no StdDevSpec, so
 * a StdDevSpec key is dropped when this type is read.
 */
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    namespace JSONSerializers
    {
        [DataContract]
        public class VGTActuatorPositionCommanded
        {
            #region Members
            private int lowerSpec;
            private int upperSpec;
            private string units;
            #endregion Members

            [DataMember]
            public int LowerSpec { get { return lowerSpec; } set { lowerSpec = value; } }
            /// <summary>
            /// UpperSpec is an int, and nothing here checks it against LowerSpec.
            /// </summary>
            [DataMember]
            public int UpperSpec { get { return upperSpec; } set { upperSpec = value; } }
            [DataMember]
            public string Units { get { return units; } set { units = value; } }
        }
    }
}
