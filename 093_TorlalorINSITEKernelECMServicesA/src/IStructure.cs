using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>A parameter made of field parameters (a PGN), each known by its id.</summary>
    [ComVisible(true)]
    public interface IStructure : IParameter
    {
        int FieldCount { get; }

        IEnumerable<int> ParameterIds { get; }

        /// <summary>The field with the id given as decimal text.</summary>
        IParameter this[string parameterId] { get; }

        IParameter this[int index] { get; }
    }
}
