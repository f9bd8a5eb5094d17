/*
 * Holds a calibration revision's three string fields, which a data contract serializer fills by
 * matching member names.
 */
using System.Runtime.Serialization;

namespace Torlalor.INSITE.CNL.CalibrationProvider.JSONResponseSerializers
{
    [DataContractAttribute]
    class CalibrationRevisionInfo
    {
        /// <summary>
        /// With no Name given, the property name is the serialized key, so renaming it changes the
        /// data mapping.
        /// </summary>
        [DataMemberAttribute()]
        public string statusCode { get; set; }

        [DataMemberAttribute()]
        public string revisionNumber { get; set; }

        [DataMemberAttribute()]
        public string ecmCode { get; set; }
    }
}
