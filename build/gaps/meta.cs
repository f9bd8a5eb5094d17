// Temporary copies of types other helpers own, with only the members META's parts call; the lead
// replaces them with the owners' versions at merge.
using System.Collections.Generic;

namespace Torlalor.INSITE.CCL.UnitOfMeasure
{
    // Owner: DATA (part 139, IUOMGTIS4.cs).
    public interface IUOMGTIS4
    {
        int GetCurrentUnitId(int familyId, int sourceUnitId);
    }
}

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    // Owner: the helper of the lowest-numbered part that creates it (044, PREMETA); 123's
    // ArrayDefinition creates it as ParameterGroup(id, parameterIds).
    public class ParameterGroup : List<int>, IParameterGroup
    {
        public ParameterGroup() { }

        public ParameterGroup(int id, IEnumerable<int> parameterIds) : base(parameterIds) { Id = id; }

        public int Id { get; private set; }

        public void Add(IList<int> parameterIds) { AddRange(parameterIds); }
    }
}

namespace COLLECTIONLib
{
    // Belongs with the COLLECTIONLib stand-in (stubs/COLLECTIONLib): the COM interface of its
    // string collection, which 123's StringCollection implements.
    public interface IBSTRCollection
    {
        string get_Item(int Item);
    }
}
