using System.Runtime.Serialization;

namespace Torlalor.INSITE.AddIns.FAT.ConfigFileSerializers
{
    /// <summary>
    /// A stage's condition: the parameter named must read the value given.
    /// </summary>
    [DataContract]
    internal class Condition
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
