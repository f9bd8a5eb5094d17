// Temporary: types the pre-GTIS4.5 data services (143) use whose owners write them in this issue
// (IParameterDefinition: META, after 123's ParameterDefinition; IStructure: DATA). Only the
// members 143 calls. The lead replaces them with the owners' versions at merge.
namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    public interface IParameterDefinition
    {
        int Id { get; }

        string Name { get; }

        int Precision { get; }

        int UnitFamilyId { get; }

        int UnitId { get; }

        ParameterValueType ValueType { get; }
    }

    public interface IStructure
    {
    }
}
