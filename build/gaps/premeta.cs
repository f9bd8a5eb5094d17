// Temporary (helper PREMETA): metadata types of 093 that helper META owns, with only the members
// the pre-GTIS4.5 metadata (044) implements and its callers read; the lead replaces them with
// META's at merge.
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    public interface ISystemInformation
    {
        int SystemType { get; }

        string PrimaryProductId { get; }

        string PrimaryECUId { get; }

        IList<string> SecondaryProductIds { get; }

        IList<string> SecondaryECUIds { get; }
    }

    public interface IArrayDefinition
    {
        int DetectType { get; }

        int Id { get; }

        string Name { get; }

        IParameterGroup Parameters { get; }
    }

    public interface IParameterDefinition
    {
        ParameterDefinitionType DefinitionType { get; }

        int Decimal { get; }

        int EnumerationId { get; }

        int Id { get; }

        string Name { get; }

        int Precision { get; }

        int UnitFamilyId { get; }

        int UnitId { get; }

        ParameterValueType ValueType { get; }
    }
}
