/*
 * Describes the shape of a configuration document for DataContract serialization. The root holds
 * header field/value pairs, products and numbered log messages. Each product holds test stages,
 * software phase/config pairs, pass/fail threshold records and fault numbers. Members map by
 * property name because no DataMember sets a Name, so renaming a property changes the stored key.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;

namespace Torlalor.INSITE.AddIns.FAT.ConfigFileSerializers
{
    /// <summary>
    /// Root of the object graph that is read or written as a whole.
    /// </summary>
    [DataContract()]
    class ConfigurationData
    {
        /// <summary>
        /// Kept as a list of pairs rather than a dictionary, so entries serialize as an array in
        /// list order.
        /// </summary>
        [DataMember()]
        public List<Details> Header { get; set; }
        [DataMember()]
        public List<Product> Products { get; set; }
        [DataMember()]
        public List<LogMessages> Messages{get; set;}
    }


    [DataContract()]
    class Details
    {
        [DataMember()]
        public string Field { get; set; }
        [DataMember()]
        public string Value { get; set; }
    }


    [DataContract()]
    class LogMessages
    {
        [DataMember()]
        public int Number { get; set; }
        [DataMember()]
        public string LogMessage { get; set; }
    }

    [DataContract()]
    class Parameter
    {
        [DataMember()]
        public string Name { get; set; }
        [DataMember()]
        public string Value { get; set; }
    }

    [DataContract()]
    class PassFail
    {
        /// <summary>
        /// IsRequired is left at false, so a threshold missing from the input deserializes as 0.
        /// </summary>
        [DataMember()]
        public string ECM_Code { get; set; }
        [DataMember()]
        public int T_Low_L { get; set; }
        [DataMember()]
        public int T_Low_H { get; set; }
        [DataMember()]
        public int T_High_L { get; set; }
        [DataMember()]
        public int T_High_H { get; set; }
        [DataMember()]
        public int T_Low_CE { get; set; }
        [DataMember()]
        public int T_High_CE { get; set; }
    }

    [DataContract()]
    class Product
    {
        [DataMember()]
        public string ID { get; set; }
        [DataMember()]
        public List<TestStage> TestStage { get; set; }
        [DataMember()]
        public List<Software> Software { get; set; }
        [DataMember()]
        public List<PassFail> PassFail { get; set; }
        [DataMember()]
        public List<int> Faults { get; set; }

    }

    [DataContract()]
    class Setting
    {
        [DataMember()]
        public string Name { get; set; }
        /// <summary>
        /// Typed as object, so values of non-primitive types must be known to the serializer to
        /// round-trip.
        /// </summary>
        [DataMember()]
        public object Value { get; set; }
    }

    [DataContract()]
    class Software
    {
        [DataMember()]
        public string Phase { get; set; }
        [DataMember()]
        public string Config { get; set; }

    }
}
