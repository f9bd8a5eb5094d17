using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>What the metadata defines for one parameter: its name, value type and units.</summary>
    [ComVisible(true)]
    public interface IParameterDefinition
    {
        int Id { get; }

        string Name { get; }

        /// <summary>Where the definition comes from (data file, database, configuration).</summary>
        ParameterDefinitionType DefinitionType { get; }

        ParameterValueType ValueType { get; }

        int Decimal { get; }

        int Precision { get; }

        int EnumerationId { get; }

        int UnitFamilyId { get; }

        /// <summary>The unit the value is stored in.</summary>
        int UnitId { get; }

        /// <summary>The unit the value is shown in.</summary>
        int CurrentUnitId { get; }

        string DisplayFormat { get; }
    }
}
