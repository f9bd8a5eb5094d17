using System.Runtime.Serialization;
using Torlalor.SecureCSSComponent.Helper;

namespace Torlalor.SecureCSSComponent.Serializers
{
    /// <summary>
    /// The acknowledgement of a CSS job order that the tool posts: which tool, which job order of
    /// which session, and whether it was taken up. Property names are the wire names.
    /// </summary>
    [DataContract]
    internal class CSSRequestAckData
    {
        [DataMember]
        public string SerialNumber { get; set; }

        [DataMember]
        public CSSRequestAcknowledgeCode CSSRequestAckCode { get; set; }

        [DataMember]
        public string CSSSessionId { get; set; }

        [DataMember]
        public string CSSJobOrderID { get; set; }
    }
}
