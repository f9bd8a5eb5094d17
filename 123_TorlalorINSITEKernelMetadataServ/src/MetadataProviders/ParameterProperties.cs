/*
 * Holds a parameter's metadata as plain settable values behind IParameterProperties, with no
 * checks and no derived values: each property keeps whatever its setter last stored, and one never
 * set keeps its type's default (zero, false or null).
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.MetadataServices.MetadataProviders
{
    /// <summary>
    /// The properties of a parameter that the metadata database defines, as a ParameterDefinition
    /// wraps them.
    /// </summary>
    internal class ParameterProperties : IParameterProperties
    {
        public int ParameterId { get; set; }

        public ParameterValueType DataType { get; set; }

        public int Decimal { get; set; }

        public int EnumerationId { get; set; }

        public int DetectType { get; set; }

        public int Precision { get; set; }

        public int Size { get; set; }

        public ParameterDefinitionType DefinitionType { get; set; }

        public int UnitFamilyId { get; set; }

        public int UnitId { get; set; }

        public bool IsWritable { get; set; }

        public string DisplayFormat { get; set; }
    }
}
