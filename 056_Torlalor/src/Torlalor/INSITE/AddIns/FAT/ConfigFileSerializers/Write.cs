/*
 * Holds one name and value string pair, both serialized by the data contract serializer.
 */
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AddIns.FAT.ConfigFileSerializers
{
    [DataContract]
    internal class Write
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Value { get; set; }
    }
}
