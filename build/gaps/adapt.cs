// Temporary (ADAPT): kernel types that other helpers write, with only the members the legacy
// adapters (079) call, named and typed after the implementing classes. The lead replaces them with
// the owners' versions at merge.

// META: shaped after 123's ParameterDefinition.
namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    public interface IParameterDefinition
    {
        int Decimal { get; }

        int EnumerationId { get; }

        int Id { get; }

        string Name { get; }

        int Precision { get; }

        int UnitFamilyId { get; }

        int UnitId { get; }

        int CurrentUnitId { get; }

        ParameterValueType ValueType { get; }

        string DisplayFormat { get; }
    }

    // META: shaped after 123's ArrayDefinition.
    public interface IArrayDefinition
    {
        int DetectType { get; }

        int Id { get; }

        string Name { get; }

        IParameterGroup Parameters { get; }
    }
}

// PREDATA: 143's namespace, which FeatureDefinitionsAdapter imports.
namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45 { }
